/*
 * A binding list marked as shared rather than private and identified by a string id. The
 * two-argument constructor hands a next binding list to the base, so lists can be chained.
 */
using System.Runtime.CompilerServices;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
    internal sealed class SharedBindingList : BindingList, ISharedBindingList
    {
        private string m_id = null;

        private SharedBindingList() { }

        public SharedBindingList(string id)
        {
            m_id = id;
        }

        public SharedBindingList(string id, IBindingList nextBindingList)
            : base(nextBindingList)
        {
            m_id = id;
        }

        public override bool IsPrivate
        {
            get { return false; }
        }

        #region ISharedBindingList Members

        public string Id
        {
            get { return m_id; }
        }

        #endregion
    }
}
