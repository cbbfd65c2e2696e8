/*
 * Predicts which virtual-memory pages menu screens will need by collecting the Pages of the memory
 * objects of menu items around a given item. Ancestor prediction climbs from an item's parent to
 * the level-0 menu. At each level it takes a window of siblings sized by the parent's stencil row
 * count. Descendant prediction follows selected children down to a given depth. Both use the
 * set-returning sibling method, while its ArrayList overload returns distinct pages in an order
 * chosen by MenuItemSortOrder.
 */
using System;
using System.Collections;
using Calbelia.Collections;
using Calbelia.Collections.Generic;
using Calbelia.Diagnostics.Log;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Vmm;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	/// <summary>
	/// Utility class for predicting the page needs of objects.  Encapsulates multiple prediction
	/// and preparation schemes.
	/// </summary>
	public class PagePredictor
	{
		[NonSerialized]
		private static Log Log = new Log();

		#region Constructors
		public PagePredictor()
		{
		}
		#endregion

		#region public methods

		/// <summary>
		/// Returns the pages for the levels above menuItem, not for menuItem's own siblings. Each
		/// level below the root adds its item's siblings within one parent screen height either
		/// way, and the level-0 menu adds its own pages. Example: a parent at level 1 with index 5
		/// under a root with 4 stencil rows adds root items 1 to 9, clamped to the collection, and
		/// then the root's pages.
		/// </summary>
		public Set GetAncestorMenuMemoryPages(IMenuItem menuItem)
		{
			Log.MethodEntry(menuItem);
			Set memoryPages = new Set();

			// Keep track of our progress as we move up the chain.
			IMenuBase currentMenuBase = menuItem.Parent;

			// Predict up to the root menu, since that can provide easy navigation.
			while (currentMenuBase != null)
			{
				// At level 0 the walk stops by clearing the reference rather than by following the
				// root's parent.
				if (currentMenuBase.Level == 0)
				{
					// The MainMenu holds only the menu items that belong there
					// offscreen, so we need not predict those.
					memoryPages.Add(currentMenuBase.MemoryObject.Pages);
					currentMenuBase = null;
				}
				else
				{
					// Every level above 0 must be an IMenuItem; otherwise the as-cast gives null
					// and the next line throws NullReferenceException.
					IMenuItem currentMenuItem = currentMenuBase as IMenuItem;

					// Determine the size of the parent's menu for retrieving
					// the menu item items above and below.
					int memoryWindow = currentMenuItem.Parent.Stencil.RowCount;

					memoryPages.Add(GetSiblingMenuItemMemoryPages(currentMenuItem, 
						memoryWindow, memoryWindow));
					currentMenuBase = currentMenuItem.Parent;
				}
			}

			Log.MethodExit(memoryPages.Count);
			return memoryPages;
		}


		/// <summary>
		/// Take a menu base and a depth value and return the set of memory
		/// pages used in the next 'depth' number of description pages.
		/// </summary>
		/// <param name="menu">The menu to look down from.</param>
		/// <param name="depth">The number of levels to predict to.</param>
		/// <returns>The set of pages in each page down to the depth specified.</returns>
		/// <remarks>Not currently used since memory pages are only on a single
		/// curves on a description page, which fits.  If we get another chart on
		/// a description page, this will need updating to use them.  This could also
		/// be cleaned up.</remarks>
		public Set GetDescendantsMenuItemMemoryPages(IMenuBase menu, int depth)
		{
			Log.MethodEntry(menu, depth);
			Set memoryPages = new Set();
			
			// Nothing is added when depth is 0 or less or when the menu has no children, and this
			// is also where the recursion ends.
			if (depth > 0 && menu.IsParent)
			{
				// The menu's memory object must be an IMenuItemCollectionMemoryObject; only its
				// selected child is followed, not the other children.
				IMenuItem selectedItem = (menu.MemoryObject as IMenuItemCollectionMemoryObject)
					.SelectedChildItem;
				int memoryWindow = selectedItem.Parent.Stencil.RowCount;

				// Get the automated memory referencing for the siblings.
				memoryPages.Add(GetSiblingMenuItemMemoryPages(selectedItem,
					memoryWindow, memoryWindow));

				// Continue to the children below the selected item.
				if (depth > 1)
				{
					// Example: depth 2 collects the selected item's sibling window here, and the
					// call with depth 1 then collects the window around that item's own selected
					// child.
					memoryPages.Add(GetDescendantsMenuItemMemoryPages(selectedItem, depth-1));
				}
			}
			
			Log.MethodExit(memoryPages.Count);
			return memoryPages;
		}

		/// <summary>
		/// Take a menu item and the number of menu items to get from about,
		/// below, and return those memory pages.
		/// </summary>
		/// <param name="menuItem">The menu item to retrieve memory pages from.</param>
		/// <param name="aboveMenuItemCount">The number of siblings above to retrieve memory pages from.</param>
		/// <param name="belowMenuItemCount">The number of siblings below to retrieve memory pages from.</param>
		/// <returns>The memory pages of the menu item and its siblings.</returns>
		public Set GetSiblingMenuItemMemoryPages(IMenuItem menuItem, int aboveMenuItemCount, int belowMenuItemCount)
		{
			Log.MethodEntry(menuItem, aboveMenuItemCount, belowMenuItemCount);
			Set memoryPages = new Set();

			int startIndex = menuItem.Index;
			// firstIndex is the lowest index of the window and lastIndex the highest, both
			// clamped to the collection. Example: Index 2 with 4 above and 4 below
			// in 5 items gives 0 to 4, so all five items are included.
			int firstIndex = Math.Max(startIndex - aboveMenuItemCount, 0);
			int lastIndex = Math.Min(startIndex + belowMenuItemCount, menuItem.Collection.Count-1);

			for (int index = firstIndex; index <= lastIndex; ++index)
				memoryPages.Add(menuItem.Collection[index].MemoryObject.Pages);
			
			Log.MethodExit(memoryPages.Count);
			return memoryPages;	
		}


		/// <summary>
		/// Returns the distinct pages of the same clamped window as an ordered list, where the
		/// order depends on sortOrder.
		/// </summary>
		public ArrayList GetSiblingMenuItemMemoryPages(IMenuItem menuItem, int aboveMenuItemCount, 
			int belowMenuItemCount, MenuItemSortOrder sortOrder)
		{
			Log.MethodEntry(menuItem, aboveMenuItemCount, belowMenuItemCount, sortOrder);
			ArrayList memoryPages = new ArrayList();

			// maxCount is the larger side, so the outward walk reaches both ends; the range checks
			// inside the loop skip indices past the shorter side.
			int maxCount = Math.Max(aboveMenuItemCount, belowMenuItemCount);
			int startIndex = menuItem.Index;
			int firstIndex = Math.Max(startIndex - aboveMenuItemCount, 0);
			int lastIndex = Math.Min(startIndex + belowMenuItemCount, menuItem.Collection.Count-1);

			if (sortOrder == MenuItemSortOrder.NearestItemFirst ||
				sortOrder == MenuItemSortOrder.NearestItemLast)
			{
				// Order doesn't matter - that is the caller's job.  We arrange the items
				// so the most recently accessed item is last.
				for (int index = 0; index <= maxCount; ++index)
				{
					// Reverse the items that are returned so those closest to the
					// current value are the most recently used.
					Set itemSet = new Set();
					
					if (startIndex+index <= lastIndex)
						itemSet.Add(menuItem.Collection[startIndex+index].MemoryObject.Pages);
					if (startIndex-index >= firstIndex)
						itemSet.Add(menuItem.Collection[startIndex-index].MemoryObject.Pages);
					
					foreach (IMemoryPage memoryPage in itemSet)
					{
						// A page shared by several items keeps the position of its nearest item,
						// because later duplicates are skipped.
						if (!memoryPages.Contains(memoryPage))
							memoryPages.Add(memoryPage);
					}
				}

				// This is the order we would use if we wanted to avoid thrashing the descriptions
				// and arrived at the smallest set updates.  We may want to revert to this at some
				// point in teh future, in which case there is an APage virtual method to control
				// the sort as we choose.
				if (sortOrder == MenuItemSortOrder.NearestItemLast)
					memoryPages.Reverse();
			}
			else
			{
				// Insert the memory for the current page.
				foreach (IMemoryPage memoryPage in menuItem.Collection[startIndex].MemoryObject.Pages)
				{
					if (!memoryPages.Contains(memoryPage))
						memoryPages.Add(memoryPage);
				}

				// Move through all of the items after the current one, descending, inserting the
				// memory pages into the descending part of the arraylist.
				int insertDescendingIndex = memoryPages.Count;
				for (int index = startIndex + 1; index <= lastIndex; ++index)
				{
					Set itemSet = new Set();
					itemSet.Add(menuItem.Collection[index].MemoryObject.Pages);
					foreach (IMemoryPage memoryPage in itemSet)
					{
						if (!memoryPages.Contains(memoryPage))
							memoryPages.Add(memoryPage);
					}
				}

				// Move through all of the items before the current one, descending (which is ascending
				// from the current one), adding to the 
				for (int index = startIndex - 1; index >= firstIndex; --index)
				{
					Set itemSet = new Set();
					itemSet.Add(menuItem.Collection[index].MemoryObject.Pages);
					foreach (IMemoryPage memoryPage in itemSet)
					{
						if (!memoryPages.Contains(memoryPage))
						{
							// Handle the two subcases and insert the values.
							if (sortOrder == MenuItemSortOrder.AscendingNearestItemFirst)
								memoryPages.Add(memoryPage);
							else
								memoryPages.Insert(insertDescendingIndex++, memoryPage);
						}
					}
				}
			}
				
			Log.MethodExit(memoryPages.Count);
			return memoryPages;
		}
		#endregion 
	}
}
