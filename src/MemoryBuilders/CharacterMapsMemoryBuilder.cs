/*
 * Turns a specification node into a list of character maps. Each CharacterMap child is handed to
 * the registered CharacterMapMemoryBuilder, and the result is added to a CharacterMapList keyed by
 * Id. A node with no such children gives an empty list.
 */
using System;
using System.Xml;
using Calbelia.Diagnostics.Log;
using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Globalization;
using Calbelia.Xml;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;
using Log = Calbelia.Diagnostics.Log.Log;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
	#region Type CharacterMapsMemoryBuilder
	internal sealed class CharacterMapsMemoryBuilder : MemoryBuilder
	{
		#region Constructors
		private CharacterMapsMemoryBuilder() { ; }

		public CharacterMapsMemoryBuilder( IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects )
			: base( mediaRemote, mediaRemoteObjects )
		{ ; }
		#endregion

		#region Methods
		public override object Build( XmlNode specificationNode )
		{
			ICharacterMapList characterMaps = new CharacterMapList();

			CharacterMapMemoryBuilder memoryBuilder = this.MemoryBuilders[ typeof(CharacterMapMemoryBuilder) ] as CharacterMapMemoryBuilder;

			foreach( XmlNode characterMapNode in specificationNode.SelectNodes( "CharacterMap" ) )
			{
				ICharacterMapResource characterMap = memoryBuilder.Build( characterMapNode ) as ICharacterMapResource;

				// The list is keyed by Id, so two maps with the same Id make Add throw.
				characterMaps.Add( characterMap );
			}

			return characterMaps;
		}
		#endregion
	}
	#endregion
}
