/*
 * Builds a Hashtable of dictionaries keyed by their id attribute. Each Dictionary child is handed
 * to the DictionaryMemoryBuilder held in the MemoryBuilders registry. Each value stored in the
 * table is the collection that builder returns for that node.
 */
using System.Collections;
using System.Xml;
using Calbelia.Xml;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
	#region Dictionaries memory builder
	/// <summary>
	/// Represents a dictionaries  memory builder. This component build from a dictionaries node specification a
	/// <see cref="Hashtable">dictionaries</see>
	/// object
	/// </summary>
	internal sealed class DictionariesMemoryBuilder : MemoryBuilder
	{
		#region Private constructors
		private DictionariesMemoryBuilder()
		{
		}
		#endregion
		
		#region Public constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaRemote">Reference on the bt rs device</param>
		/// <param name="mediaRemoteObjects">Reference on the bt rs objects</param>
		public DictionariesMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects) : 
			base(mediaRemote, mediaRemoteObjects)
		{
		}
		#endregion
		
		#region Implementation of the MemoryBuilder's abstract methods
		/// <summary>
		/// Do build <see cref="Hashtable">dictionaries</see>
		/// </summary>
		/// <param name="specificationNode">Xml specification node</param>
		/// <returns>
		/// <see cref="Hashtable">dictionaries</see>
		/// </returns>
		public override object Build(XmlNode specificationNode)
		{
			Hashtable dictionaries = new Hashtable();
			// The as-cast gives null if the registry holds no such builder. The first Build call
			// in the loop then throws NullReferenceException; a node with no Dictionary children
			// returns an empty table without reaching it.
			DictionaryMemoryBuilder dictionaryBuilder =  MemoryBuilders[typeof(DictionaryMemoryBuilder)] as DictionaryMemoryBuilder;
			foreach (XmlNode node in specificationNode.SelectNodes("Dictionary"))
			{
				string key =  new XmlNodeHandle(node.Attributes["id"]).GetString();
				// Hashtable.Add throws ArgumentException on a duplicate key. Two Dictionary nodes
				// with the same id therefore stop the build.
				dictionaries.Add(key, dictionaryBuilder.Build(node));
			}

			return dictionaries;
		}		
		#endregion
	}
	#endregion
}
