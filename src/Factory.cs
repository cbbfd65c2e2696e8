/*
 * Static creation helpers that return interface types for resources, memory builders, character
 * maps, stencil lists and character map lists. Each method only calls the matching constructor,
 * passing its arguments through unchanged, so callers depend on the interfaces rather than the
 * concrete types. The builders take the remote device and its object set, which they later use for
 * virtual memory and lookups.
 */
using System.Drawing;
using System.Drawing.Imaging;

using Calbelia.Win32.Constants;
using Calbelia.Win32.Structures;
using Calbelia.Win32.WinAPI;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Commands;
using Calbelia.Win32;
using Calbelia.Xml;
using Calbelia.StreamPoint.MediaRemote.Atlanta;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.Vmm;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
    public sealed class Factory
    {
		/// <summary>
		/// Creates the memory object for a payload resource.
		/// </summary>
        public static IResourceMemoryObject CreateDataResourceMemoryObject(byte[] payload)
        {
            // The payload array is passed to the memory object as given.
            return new DataResourceMemoryObject(payload);
        }

		/// <summary>
		/// Creates the memory object for a string resource.
		/// </summary>
        public static IStringResourceMemoryObject CreateStringResourceMemoryObject(string asciiString)
        {
            // The string is passed to the memory object as given.
            return new StringResourceMemoryObject(asciiString);
        }

		/// <summary>
		/// Creates a builder for binding lists.
		/// </summary>
        public static IMemoryBuilder CreateBindingListsMemoryBuilder(
			IMediaRemoteDevice mediaRemoteDevice,
			IMediaRemoteObjects mediaRemoteObjects)
        {
            // The builder's Build returns a new SharedBindingListSet for each XML specification it
            // is given.
            return new BindingListsMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects);
        }

		/// <summary>
		/// Creates a builder for character maps.
		/// </summary>
        public static IMemoryBuilder CreateCharacterMapsMemoryBuilder(
			IMediaRemoteDevice mediaRemoteDevice,
			IMediaRemoteObjects mediaRemoteObjects)
        {
            // The device and object set are passed straight to the builder's constructor.
            return new CharacterMapsMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects);
        }

		/// <summary>
		/// Creates a builder for dictionaries.
		/// </summary>
        public static IMemoryBuilder CreateDictionariesMemoryBuilder(
			IMediaRemoteDevice mediaRemoteDevice,
			IMediaRemoteObjects mediaRemoteObjects)
        {
            // The device and object set are passed straight to the builder's constructor.
            return new DictionariesMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects);
        }

		/// <summary>
		/// Creates a builder for leaf menu items.
		/// </summary>
        public static IMemoryBuilder CreateLeafMenuItemMemoryBuilder(
			IMediaRemoteDevice mediaRemoteDevice,
			IMediaRemoteObjects mediaRemoteObjects)
        {
            // The device and object set are passed straight to the builder's constructor.
            return new LeafMenuItemMemoryBuilder(mediaRemoteDevice, mediaRemoteObjects);
        }

        //------------------------------------------------
		//- Atlanta Defined StreamPoint.Data interfaces -
		//------------------------------------------------
		// These functions allow to create various structures in the right format
		// They must be preferred to direct constructual calls
        //------------------------------------------------

        /// <summary>
        /// Creates a character map resource
        /// </summary>
		/// <param name="id">the id</param>
		/// <param name="index">the index</param>
		/// <param name="controlIds">the control ids array</param>
		/// <param name="iconBitmaps">the icon bitmaps</param>
		/// <param name="font">the font</param>
		/// <param name="asciiOffset">the ascii offset</param>
		/// <param name="charCount">the character count</param>
		/// <param name="leftMargin">the left margin</param>
		/// <param name="rightMargin">the right margin</param>
		public static ICharacterMapResource CreateCharacterMap(
			string id,
			int index,
			string[] controlIds,
			Bitmap[] iconBitmaps,
			Font font,
			int asciiOffset,
			int charCount,
			int leftMargin,
			int rightMargin)
        {
            // All nine arguments go to the constructor in the same order.
            return new CharacterMapResource(id, index, controlIds, iconBitmaps, font, asciiOffset, charCount, leftMargin, rightMargin);
        }

        /// <summary>
        /// Creates a stencil list
        /// </summary>
        public static IStencilList CreateStencilList()
        {
            // Each call returns a new list, so callers never share one.
            return new StencilList();
        }

        /// <summary>
        /// Creates an empty character map list
        /// </summary>
        public static ICharacterMapList CreateCharacterMapList()
        {
            // Each call returns a new list, so callers never share one.
            return new CharacterMapList();
        }
    }
}
