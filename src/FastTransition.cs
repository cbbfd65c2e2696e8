/*
 * Builds a jump between the slow and fast items of a menu, so that scrolling past a window of
 * ordinary items lands on a fast item. The constructor takes the scroll direction and picks a last
 * slow item a fixed offset away from the current item, together with the matching fast item.
 * Transfer links those two items to each other, both in the memory objects' override fields and,
 * for committed pages, in the pointers on the device. Restore clears the overrides and writes back
 * each item's own neighbour pointers. Both do nothing when no fast item was found, and both ignore
 * DeviceNotAvailableException.
 */
using System;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Calbelia.StreamPoint.Vmm;
using Calbelia.StreamPoint.IO;
using Calbelia.IO;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	internal class FastTransition
	{
		ScrollingDirection m_scrollingDirection;
		IMenuItem m_fastItem;
		IMenuItem m_lastSlowItem;

		public FastTransition( IMenuItem currentItem, ScrollingDirection scrollingDirection )
		{
			// Only items of the Normal collection may start a transition; any other item fails the
			// contract check.
			Diagnostics.DesignByContract.Require.IsTrue( currentItem.CollectionId == CollectionId.Normal, "CollectionId should be 'Normal'" );

			m_scrollingDirection = scrollingDirection;
			Initialize( currentItem );
		}

		void Initialize( IMenuItem currentMenuItem )
		{
			if( m_scrollingDirection == ScrollingDirection.Down )
			{
				// Example: at position 10 with offset 5 in 100 items, index is 15. With fast items
				// at 0, 20 and 40, the fast item is the one at 20 and the last slow item is
				// Items[15]. If no fast item lies beyond index, both fields stay null.
				int index = Math.Min( currentMenuItem.ItemPosition + Configuration.FastTransitionOffset, currentMenuItem.Parent.Items.Count - 1 );
				foreach( IMenuItem fastItem in currentMenuItem.Parent.FastItems )
				{
					if( fastItem.ItemPosition > index )
					{
						m_fastItem = fastItem;
						m_lastSlowItem = currentMenuItem.Parent.Items[ index ];
						break;
					}
				}
			}
			else
			{
				IMenuItem previousItem = null;
				// Example: at position 30 with offset 5, index is 25. The fast item at 40 is the
				// first at or past 25, so the one before it, at 20, is chosen and the last slow
				// item is Items[25].
				int index = Math.Max( 0, currentMenuItem.ItemPosition - Configuration.FastTransitionOffset );
				foreach( IMenuItem fastItem in currentMenuItem.Parent.FastItems )
				{
					if( fastItem.ItemPosition >= index )
					{
						// If the very first fast item already qualifies, previousItem is null, so
						// m_fastItem stays null while m_lastSlowItem is set.
						m_fastItem = previousItem;
						m_lastSlowItem = currentMenuItem.Parent.Items[ index ];
						break;
					}
					previousItem = fastItem;
				}
				// With every fast item before index, the last of them is chosen.
				if( m_lastSlowItem == null && previousItem != null )
				{
					m_fastItem = previousItem;
					m_lastSlowItem = currentMenuItem.Parent.Items[ index ];
				}
			}
		}

		public IMenuItem FastItem
		{
			get { return m_fastItem; }
		}

		public IMenuItem LastSlowItem
		{
			get { return m_lastSlowItem; }
		}

		public ScrollingDirection ScrollingDirection
		{
			get	{ return m_scrollingDirection; }
		}

		//
		// Changes next and previous memory objects of slow and fast items to "display" the slow transition instead of the ST2
		//
		public void Restore( IAtlantaMediaRemote device )
		{
			if( m_fastItem == null )
			{
				return;
			}

			IMenuMemoryObject nextMemoryObject = m_fastItem.MemoryObject;
			IMenuMemoryObject previousMemoryObject = m_lastSlowItem.MemoryObject;

			try
			{
				// The overrides are cleared before any device write, so virtual memory is restored
				// even when the device then turns out to be unavailable.
				previousMemoryObject.OverridenPreviousItemMemoryObject = null;
				previousMemoryObject.OverridenNextItemMemoryObject = null;
				nextMemoryObject.OverridenPreviousItemMemoryObject = null;
				nextMemoryObject.OverridenNextItemMemoryObject = null;

				// Changes memory in virtual memory
				IMemoryPage page = previousMemoryObject.Pointer.Page;
				// Only committed pages are written to the device. Each write sends the page's
				// physical base address and the low eight bits of the pointer's virtual address
				// (address & 255), followed by the bytes of the item's normal neighbour pointer.
				if( page.MemoryState == MemoryState.Committed )
				{
					// Changes memory on Atlanta
					device.BeginWriteData( page.PhysicalBaseAddress, previousMemoryObject.PreviousItemPointerVirtualAddress & 255, previousMemoryObject.PreviousItemMemoryObject.Pointer );
					device.BeginWriteData( page.PhysicalBaseAddress, previousMemoryObject.NextItemPointerVirtualAddress & 255, previousMemoryObject.NextItemMemoryObject.Pointer );
				}

				// Changes memory in virtual memory
				page = nextMemoryObject.Pointer.Page;
				if( page.MemoryState == MemoryState.Committed )
				{
					// Changes memory on Atlanta
					if( nextMemoryObject.PreviousItemMemoryObject != null )
					{
						// The fast item may have no neighbour on a side, so each of its pointers
						// is rewritten only if that neighbour exists; the slow item's two pointers
						// are written without such checks.
						device.BeginWriteData( page.PhysicalBaseAddress, nextMemoryObject.PreviousItemPointerVirtualAddress & 255, nextMemoryObject.PreviousItemMemoryObject.Pointer );
					}

					if( nextMemoryObject.NextItemMemoryObject != null )
					{
						device.BeginWriteData( page.PhysicalBaseAddress, nextMemoryObject.NextItemPointerVirtualAddress & 255, nextMemoryObject.NextItemMemoryObject.Pointer );
					}
				}
			}
			catch( DeviceNotAvailableException )
			{
			}
		}

		//
		// Changes next and previous memory objects of slow and fast items to "display" the ST2 instead of the slow transition
		//
		public void Transfer( IAtlantaMediaRemote device )
		{
			if( m_fastItem == null )
			{
				return;
			}

			IMenuMemoryObject nextMemoryObject = m_fastItem.MemoryObject;
			IMenuMemoryObject previousMemoryObject = m_lastSlowItem.MemoryObject;

			try
			{
				if( m_scrollingDirection == ScrollingDirection.Down )
				{
					// Scrolling down: the slow item's next becomes the fast item and the fast
					// item's previous becomes the slow item, so every item between them is
					// skipped.
					previousMemoryObject.OverridenNextItemMemoryObject = nextMemoryObject == null ? MenuMemoryObject.Null : nextMemoryObject;
					nextMemoryObject.OverridenPreviousItemMemoryObject = previousMemoryObject == null ? MenuMemoryObject.Null : previousMemoryObject;

					// Changes memory in virtual memory
					IMemoryPage page = previousMemoryObject.Pointer.Page;
					if( page.MemoryState == MemoryState.Committed )
					{
						// Changes memory on Atlanta
						device.BeginWriteData( page.PhysicalBaseAddress, previousMemoryObject.NextItemPointerVirtualAddress & 255, nextMemoryObject.Pointer );
					}

					// Changes memory in virtual memory
					page = nextMemoryObject.Pointer.Page;
					if( page.MemoryState == MemoryState.Committed )
					{
						// Changes memory on Atlanta
						device.BeginWriteData( page.PhysicalBaseAddress, nextMemoryObject.PreviousItemPointerVirtualAddress & 255, previousMemoryObject.Pointer );
					}
				}
				else
				{
					// Scrolling up is the mirror case: the slow item's previous points to the fast
					// item, and the fast item's next points back to the slow item.
					previousMemoryObject.OverridenPreviousItemMemoryObject = nextMemoryObject == null ? MenuMemoryObject.Null : nextMemoryObject;
					nextMemoryObject.OverridenNextItemMemoryObject = previousMemoryObject == null ? MenuMemoryObject.Null : previousMemoryObject;

					// Changes memory in virtual memory
					IMemoryPage page = previousMemoryObject.Pointer.Page;
					if( page.MemoryState == MemoryState.Committed )
					{
						// Changes memory on Atlanta
						device.BeginWriteData( page.PhysicalBaseAddress, previousMemoryObject.PreviousItemPointerVirtualAddress & 255, nextMemoryObject.Pointer );
					}

					// Changes memory in virtual memory
					page = nextMemoryObject.Pointer.Page;
					if( page.MemoryState == MemoryState.Committed )
					{
						// Changes memory on Atlanta
						device.BeginWriteData( page.PhysicalBaseAddress, nextMemoryObject.NextItemPointerVirtualAddress & 255, previousMemoryObject.Pointer );
					}
				}
			}
			catch( DeviceNotAvailableException )
			{
			}
		}
	}
}
