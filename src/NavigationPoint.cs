/*
 * Immutable record of one navigation step: the menu item reached, the wheel speed that moved there
 * and when it happened. The sign of the speed gives the scrolling direction.
 */
using System;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
  using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

  internal class NavigationPoint
  {
    /// <summary>
    /// The timestamp defaults to the local time at construction.
    /// </summary>
    public NavigationPoint(IMenuItem menuItem, int wheelSpeed)
      : this(menuItem, wheelSpeed, DateTime.Now)
    {
    }

    public NavigationPoint(IMenuItem menuItem, int wheelSpeed, DateTime timeStamp)
    {
      m_menuItem = menuItem;
      m_wheelSpeed = wheelSpeed;
      m_timeStamp = timeStamp;
    }

    private IMenuItem m_menuItem;
    public IMenuItem MenuItem
    {
      get { return m_menuItem; }
    }


    private int m_wheelSpeed;
    public int WheelSpeed
    {
      get { return m_wheelSpeed; }
    }

    private DateTime m_timeStamp;
    public DateTime TimeStamp
    {
      get { return m_timeStamp; }
    }

    public ScrollingDirection ScrollingDirection
    {
      get
      {
        if (m_wheelSpeed == 0)
        {
          return ScrollingDirection.None;
        }

        // A negative speed means Down and a positive one Up; for example -3 gives Down.
        return (Math.Sign(m_wheelSpeed) < 0) ? ScrollingDirection.Down : ScrollingDirection.Up;
      }
    }
  }
}
