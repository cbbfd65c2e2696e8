/*
 * Keeps menu build information in a Hashtable keyed by id string; setting an existing id replaces
 * its entry.
 */
namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
  using System.Collections;
  internal class MenuBuildInfoCollection : IMenuBuildInfoCollection
  {
    private Hashtable m_collection;

    public MenuBuildInfoCollection()
    {
      m_collection = new Hashtable();
    }

    #region IMenuBuildInfoCollection Members

    public IEnumerator GetEnumerator()
    {
      // Enumerates DictionaryEntry pairs in no fixed order.
      return m_collection.GetEnumerator();
    }

    public bool Contains(string id)
    {
      return m_collection.ContainsKey(id);
    }

    public IMenuBuildInfo this[string id]
    {
      // A missing id, or a value that isn't an IMenuBuildInfo, gives null instead of throwing.
      get { return m_collection[id] as IMenuBuildInfo; }
      set { m_collection[id] = value; }
    }

    public void Remove(string id)
    {
      m_collection.Remove(id);
    }

    public void Clear()
    {
      m_collection.Clear();
    }

    #endregion
  }
}
