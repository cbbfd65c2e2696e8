/*
 * Follows the user's path through the remote's menus from the navigation points passed to Add,
 * keeping only the current and previous point. From that pair it classifies the last move as
 * forward into a child, back to the parent, a jump elsewhere, or up or down among siblings. From
 * the wheel speeds it tracks a scrolling trend that starts at the first point of a run, along with
 * a signed counter of consecutive fast ticks. Add updates all of this, so the properties describe
 * the latest move.
 */
using System;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
  internal class NavigationManager
  {
    private NavigationPoint m_initialScrollingPoint;
    private NavigationPoint m_previousNavigationPoint;
    private NavigationPoint m_currentNavigationPoint;

    private int m_fastScrollingTickCounter;
    private Direction m_previousDirection;


    public NavigationManager()
    {
      m_previousDirection = Direction.None;
    }

    public void ResetScrolling()
    {
      m_initialScrollingPoint = null;
      m_fastScrollingTickCounter = 0;
    }

    public void Add(NavigationPoint navigationPoint)
    {
      // Saved before the points shift, so DirectionChanged compares this move with the one before
      // it.
      m_previousDirection = this.Direction;

      // On the first call previous and current both become the new point, so the first move
      // compares the point with itself.
      if (m_previousNavigationPoint == null)
      {
        m_currentNavigationPoint = navigationPoint;
      }

      // Update navigation points
      m_previousNavigationPoint = m_currentNavigationPoint;
      m_currentNavigationPoint = navigationPoint;

      UpdateScrollingInfo();
    }

    public Direction PreviousDirection
    {
      get { return m_previousDirection; }
    }

    public Direction Direction
    {
      get
      {
        if( m_previousNavigationPoint == null )
        {
          return Direction.None;
        }

        // The checks run in order: child of previous, parent of previous, different parents, then
        // sibling positions. For example, siblings at positions 2 and then 5 give Down.
        if( m_currentNavigationPoint.MenuItem.Parent == m_previousNavigationPoint.MenuItem )
        {
          return Direction.Forward;
        }
        else if( m_previousNavigationPoint.MenuItem.Parent == m_currentNavigationPoint.MenuItem ) 
        {
          return Direction.Back;
        }
        else if(m_previousNavigationPoint.MenuItem.Parent != m_currentNavigationPoint.MenuItem.Parent )
        {
          return Direction.Jump;
        }
        else if(m_currentNavigationPoint.MenuItem.ItemPosition > m_previousNavigationPoint.MenuItem.ItemPosition)
        {
          return Direction.Down;
        }
        else if (m_currentNavigationPoint.MenuItem.ItemPosition < m_previousNavigationPoint.MenuItem.ItemPosition)
        {
          return Direction.Up;
        }
        else
        {
          return Direction.None;
        }
      }
    }

    public ScrollingDirection ScrollingDirection
    {
      get
      {
        if (m_initialScrollingPoint == null)
        {
          return ScrollingDirection.None;
        }

        return m_initialScrollingPoint.ScrollingDirection;
      }
    }

    public bool DirectionChanged
    {
      get { return (this.Direction != PreviousDirection); }
    }

    public bool DirectionIsTransversal
    {
      get
      {
        Direction direction = this.Direction;
        return (direction == Direction.Back) ||
               (direction == Direction.Forward) ||
               (direction == Direction.Jump);
      }
    }

    public bool IsScrolling
    {
      get
      {
        return (m_initialScrollingPoint != null);
      }
    }
    public bool IsScrollingFast
    {
      get
      {
        return (Math.Abs(m_fastScrollingTickCounter) >= Configuration.MinFastScrollCount);
      }
    }
    public TimeSpan ScrollingDuration
    {
      get
      {
        if (m_initialScrollingPoint == null)
        {
          // TimeSpan.MinValue signals that no scroll is under way.
          return TimeSpan.MinValue;
        }

        return (m_currentNavigationPoint.TimeStamp.Subtract(m_initialScrollingPoint.TimeStamp));
      }
    }

    private void UpdateScrollingInfo()
    {
      // A zero wheel speed ends any trend and clears the fast counter.
      if (m_currentNavigationPoint.WheelSpeed == 0)
      {
        // empty move.
        ResetScrolling();
        return;
      }

      // A new trend starts on the first wheel move, on a move into another parent menu, or when
      // the wheel reverses; the counter then restarts from zero.
      if ((m_initialScrollingPoint == null) ||
          (m_previousNavigationPoint.MenuItem.Parent != m_currentNavigationPoint.MenuItem.Parent) ||
          (m_initialScrollingPoint.ScrollingDirection != m_currentNavigationPoint.ScrollingDirection))
      {
        // Start a new trend.
        ResetScrolling();
        m_initialScrollingPoint = m_currentNavigationPoint;
        UpdateFastScrollCounter();
      }
      else
      {
        // Continue with the trend.
        UpdateFastScrollCounter();
      }
    }

    private void UpdateFastScrollCounter()
    {
      // Example with a minimum fast speed of 5: speeds 6, 7, -8 give counts 1, 2 and then -1,
      // because the reversal restarts the trend; speeds 6, 3, 7 give 1, 0, 1.
      if (Math.Abs(m_currentNavigationPoint.WheelSpeed) < Configuration.MinFastWheelSpeed)
      {
        m_fastScrollingTickCounter = 0;
      }
      else
      {
        if ((m_fastScrollingTickCounter == 0) ||
            (Math.Sign(m_fastScrollingTickCounter) == Math.Sign(m_currentNavigationPoint.WheelSpeed)))
        {
          m_fastScrollingTickCounter += Math.Sign(m_currentNavigationPoint.WheelSpeed);
        }
        else
        {
          m_fastScrollingTickCounter = 0;
        }
      }
    }
  }
}
