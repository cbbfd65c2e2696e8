/*
 * Attribute whose text is chosen by a count from a slash-separated format. The base attribute
 * receives the finished text, while the count and format are kept for display.
 */
using System;

using Calbelia.Collections;
using Calbelia.Xml;
using Calbelia.StreamPoint.MediaRemote.Atlanta;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders;
using Calbelia.StreamPoint.MediaRemote.Atlanta.Menu;
using Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
    internal sealed class AttributeWithCardinal : Attribute, IAttributeWithCardinal
    {
        private int m_cardinal;
        private string m_format;

        private static readonly char[] Separator = new char[] { '/' };

        public AttributeWithCardinal(byte key, int cardinal, string format)
			: base(key, GetText(format, cardinal))
        {
            m_cardinal = cardinal;
            m_format = format;
        }

        private AttributeWithCardinal()
            : base()
        {
        }

		public override string ToString()
        {
            return string.Format("[{0}: Key=0x{1:X02}, Cardinal={2}, Format={3}]",
                GetType().Name, Key, Cardinal, Format);
        }

        public int Cardinal
        {
            get
            {
                return m_cardinal;
            }
        }

        public string Format
        {
            get
            {
                return m_format;
            }
        }

        /// <summary>
        /// Splits the format on '/'. With "No songs/1 song/{0} songs", 0 gives "No songs", 1 gives
        /// "1 song", and 5 or -2 take the third part, for example "5 songs". A format lacking the
        /// needed part throws.
        /// </summary>
        private static string GetText(string format, int cardinal)
		{
			string[] texts = format.Split(Separator);
			switch (cardinal)
			{
				case 0 : return texts[0];
				case 1 : return texts[1];
				default : return string.Format(texts[2], cardinal);
			}
		}
    }
}
