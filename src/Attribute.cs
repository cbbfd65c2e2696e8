/*
 * Attribute that pairs a one-byte key with a value and an AttributeMemoryObject referring back to
 * it. The public constructor takes a string value and attaches a string resource memory object
 * built from it.
 */
using System;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
  using Calbelia.IO.Aftershock;
  using Calbelia.StreamPoint.IO.Atlanta;
  using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

  internal class Attribute : IAttribute
  {
    #region Constants

    // Request for number of items in database
    public const byte NumberOfItemsKey = 0x02;

    #endregion

    /// <summary>
    /// Derived types start with key 0 and a null value; only the string constructor sets a resource
    /// memory object.
    /// </summary>
    protected Attribute()
    {
      m_memoryObject = new AttributeMemoryObject(this);
    }

    private Attribute(byte key, object val)
      : this()
    {
      m_key = key;
      m_value = val;
    }

    public Attribute(byte key, string val)
      : this(key, (object)val)
    {
      m_memoryObject.ResourceMemoryObject = new StringResourceMemoryObject(val);
    }

    public override string ToString()
    {
      // Example: key 2 with value "Artist" prints [Attribute: Key=0x02, Value=Artist].
      return string.Format("[{0}: Key=0x{1:X02}, Value={2}]", GetType().Name, this.Key, Value);
    }

    private byte m_key;
  
        public byte Key
    {
      get { return m_key; }
    }

    private object m_value;
    public object Value
    {
      get { return m_value; }
    }

    private IAttributeMemoryObject m_memoryObject;
    public IAttributeMemoryObject MemoryObject
    {
      get { return m_memoryObject; }
    }
  }
}
