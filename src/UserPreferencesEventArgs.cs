/*
 * Serializable event data that carries one enum value, set at construction and read-only
 * afterwards.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
  using System;
  /// <summary>
  /// Event args class. Provides a value and such.
  /// </summary>
  [Serializable]
  public class UserPreferencesEventArgs : EventArgs
  {
    private readonly Enum m_value;

    public UserPreferencesEventArgs(Enum value)
    {
      m_value = value;
    }

    public Enum Value
    {
      get { return m_value; }
    }
  }
}
