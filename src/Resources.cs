/*
 * Static access to the resources embedded in this assembly, through a resource stack built once by
 * the static constructor. Lookups go by string id, with fonts under "Fonts." and icons under
 * "Icons." prefixes. Each typed getter casts with as, so a missing resource or one of the wrong
 * type returns null. DeviceDocument parses the embedded "Device.xml" on first use and returns the
 * same cached XmlDocument on every later access. Close disposes the shared stack.
 */
using System;
using System.Xml;
using System.IO;
using Calbelia.Resources;
using System.Drawing;
using System.Reflection;
using Calbelia.Resources.Assembly;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
	internal class Resources
	{
        public const string ConfigurationFileName = "Device.xml";

        static private ResourceStack m_stack;

        static Resources()
        {
			// Built from the executing assembly; Manager exposes the whole stack and Base exposes
			// its base table.
			m_stack = new ResourceStack( Assembly.GetExecutingAssembly(), true );
        }

        public static void Close()
        {
			m_stack.Dispose();
        }

        public static IResourceTable Manager
        {
            get { return m_stack; }
        }

		public static IResourceTable Base
		{
			get { return m_stack.BaseTable; }
		}

        public static Stream GetFontStream( string fileName )
        {
            // For example, GetFontStream("Small.fnt") looks up "Fonts.Small.fnt" and returns null
            // unless that resource is a Stream.
            return GetObject( "Fonts." + fileName ) as Stream;
        }

		public static Bitmap GetMenuIcon(string fileName)
		{
			return GetObject("Icons." + fileName) as Bitmap;
		}

        public static string InternetRadio
        {
            get { return GetObject("InternetRadio") as string; }
        }

        public static string NoStations
        {
            get 
            { 
                string str = GetObject( "NumberOfStationsFormat" ) as string;
                // Returns the text before the first '/'; a format "No stations/{0} stations" gives
                // "No stations", and text with no slash is returned whole, but the resource must
                // exist as a string.
                return str.Split('/')[0];                 
            }
        }

        public static string Rooms
        {
            get { return GetObject( "Rooms" ) as string; }
        }

        public static string NoRooms
        {
            get { return GetObject( "NoRooms" ) as string; }
        }

        static XmlDocument m_deviceDocument;

        public static XmlDocument DeviceDocument
        {
            get 
            { 
                // Later accesses return the cached instance without reading the resource again.
                if ( m_deviceDocument != null )
                {
                    return m_deviceDocument;
                }
                XmlDocument document = new XmlDocument();
            
                string deviceDocument;
                // The whole embedded file is read into a string, and the streams are closed before
                // the text is parsed.
                using ( Stream stream = GetObject( ConfigurationFileName ) as Stream )
                {
                    using ( StreamReader reader = new StreamReader( stream ) )
                    {
                        deviceDocument = reader.ReadToEnd();
                        reader.Close();
                    }
                    stream.Close();
                }
                // Cached only once it has loaded, so a failed load is tried again by the next caller.
                document.LoadXml( deviceDocument );
                m_deviceDocument = document;
                return m_deviceDocument; 
            }
        }

		private static string GetString( string id )
		{
			return Manager.GetString(id);
		}

        /// <summary>
        /// Every public getter goes through this; it passes the id unchanged to the resource stack.
        /// </summary>
        private static object GetObject( string id )
        {
            return Manager.GetObject( id );
        }
	}
}
