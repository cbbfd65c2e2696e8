/*
 * Turns one dictionary XML node into a collection that maps names to byte arrays. Each Entry child
 * holds comma-separated hexadecimal bytes in its text and its name in the id attribute. Build only
 * returns the result of GetDictionary. DictionariesMemoryBuilder calls it once for each Dictionary
 * node it finds.
 */
using System;
using System.Xml;
using Calbelia.Xml;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
	#region Dictionary memory builder
	/// <summary>
	/// Represents a dictionary  memory builder. This component build from a dictionay node specification a
	/// <see cref="INameByteArrayCollection">INameByteArrayCollection</see>
	/// object
	/// </summary>
	internal sealed class DictionaryMemoryBuilder : MemoryBuilder
	{
		#region Private constructors
		private DictionaryMemoryBuilder()
		{
		}		
		#endregion
		
		#region Public constructors
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="mediaRemote">Reference on the bt rs device</param>
		/// <param name="mediaRemoteObjects">Reference on the bt rs objects</param>
		public DictionaryMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects) : 
			base(mediaRemote, mediaRemoteObjects)
		{
		}
		#endregion

		#region Implementation of the MemoryBuilder's abstract methods
		/// <summary>
		/// Do build <see cref="INameByteArrayCollection">INameByteArrayCollection</see>
		/// </summary>
		/// <param name="specificationNode">Xml specification node</param>
		/// <returns>
		/// <see cref="INameByteArrayCollection">INameByteArrayCollection</see>
		/// </returns>
		public override object Build(XmlNode specificationNode)
		{
			return GetDictionary(specificationNode);
		}
		#endregion
		
		#region Private methods
		private INameByteArrayCollection GetDictionary(XmlNode dictionaryNode)
		{
			INameByteArrayCollection byteArrayCollection = new NameByteArrayCollection();	
			XmlNodeList entryNodeList = dictionaryNode.SelectNodes("Entry");
		
			foreach (XmlNode entryNode in entryNodeList)
			{
				string hexStringEntry = System.Convert.ToString(entryNode.InnerText);
				// For example, the text "0A,ff,3" splits into three strings and becomes the bytes
				// 10, 255 and 3. Case does not matter for the hex digits.
				string[] hexStringBytes = hexStringEntry.Split(',');

				byte[] byteArray = new byte[hexStringBytes.Length];
                
				for (int i = 0; i < hexStringBytes.Length; i++)
				{
					// Base 16 parsing throws FormatException for characters that are not hex
					// digits. It throws OverflowException for values above FF, such as "100",
					// which is 256.
					byteArray[i] = System.Convert.ToByte(hexStringBytes[i], 16);
				}
			
				// The id attribute, read through XmlNodeHandle, becomes the key of the entry.
				// Entries are added in document order.
				byteArrayCollection.Add(new XmlNodeHandle(entryNode.Attributes["id"]).GetString(), byteArray);
			}

			return byteArrayCollection;
		}
		#endregion
	}
	#endregion
}
