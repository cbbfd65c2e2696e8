/*
 * Binding list whose IsPrivate always returns true; both constructors pass through, one with a
 * next binding list to chain to.
 */
using Calbelia.Xml;
using Calbelia.Collections.Generic;
using Calbelia.StreamPoint.MediaRemote.Atlanta;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	internal sealed class PrivateBindingList : BindingList
	{
		public PrivateBindingList() : base() {}

		public PrivateBindingList(IBindingList nextBindingList)
			: base(nextBindingList)
		{
		}

		public override bool IsPrivate
		{
			get
			{
				return true;
			}
		}
	}
}
