/*
 * Turns a character-map XML node into a CharacterMapResource. It reads the id attribute, the
 * optional Controls and Icons lists, the required Font element (Name, SizeInPixels, Style), the
 * character range and the trim margins. The map's index comes from the shared "CharacterMaps"
 * dictionary. A font comes from the shared private font collection when that collection holds the
 * family, and otherwise from installed fonts by name.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Text;
using System.Xml;
using Calbelia.Xml;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryBuilders
{
    internal sealed class CharacterMapMemoryBuilder : MemoryBuilder
    {
        private static PrivateFontCollection m_privateFontCollection;

        static CharacterMapMemoryBuilder()
        {
            // One font collection instance serves every builder; it is set once, when the type is
            // first used.
            m_privateFontCollection = PrivateFontCollection.Instance;
        }

        private CharacterMapMemoryBuilder() { }

        public CharacterMapMemoryBuilder(IMediaRemoteDevice mediaRemote, IMediaRemoteObjects mediaRemoteObjects)
            : base(mediaRemote, mediaRemoteObjects)
        {
        }

        public override object Build(XmlNode specificationNode)
        {
            return BuildCharacterMap(specificationNode);
        }

        private ICharacterMapResource BuildCharacterMap(XmlNode characterMapNode)
        {
            string id = new XmlNodeHandle(characterMapNode.Attributes["id"]).GetString();

            // Control ids
            XmlNode controlNode = characterMapNode.SelectSingleNode("Controls");
            System.Collections.ArrayList controlIds = new System.Collections.ArrayList();
            // A missing Controls element gives an empty array, so the map has no leading empty
            // slots.
            if (controlNode != null)
            {
                foreach (XmlNode cNode in controlNode.SelectNodes("Control"))
                {
                    string aControlId = new XmlNodeHandle(cNode.Attributes["id"]).GetString();
                    controlIds.Add(aControlId);
                }
            }
            string[] controlIdsTable = controlIds.ToArray(typeof(string)) as string[];

            // Icons
            XmlNode iconNode = characterMapNode.SelectSingleNode("Icons");
            System.Collections.ArrayList icons = new System.Collections.ArrayList();
            // Icons are loaded by resource name in document order, and that order fixes their
            // slots right after the control slots.
            if (iconNode != null)
            {
                foreach (XmlNode iNode in iconNode.SelectNodes("Icon"))
                {
                    string aIconResourceName = new XmlNodeHandle(iNode.Attributes["resourceName"]).GetString();

                    Bitmap anIcon = Atlanta.Resources.GetMenuIcon(aIconResourceName);
                    icons.Add(anIcon);
                }
            }
            Bitmap[] iconsTable = icons.ToArray(typeof(Bitmap)) as Bitmap[];

            // Font
            XmlNode fontNode = characterMapNode.SelectSingleNode("Font");
            // The Font element is required: without it SelectSingleNode returns null and reading
            // its children throws.
            string fontName = new XmlNodeHandle(fontNode.SelectSingleNode("Name")).GetString();
            int fontSizeInPixels = new XmlNodeHandle(fontNode.SelectSingleNode("SizeInPixels")).GetInteger(0);

            FontStyle fontStyle = FontStyle.Regular;
            // The style text goes through Enum.Parse, so it must name FontStyle members, such as
            // "Bold" or "Bold, Italic"; an unknown name throws ArgumentException. The Regular
            // value only supplies the enum type.
            fontStyle = (FontStyle)Enum.Parse(fontStyle.GetType(), new XmlNodeHandle(fontNode.SelectSingleNode("Style")).GetString());

            Font font = null;

            if (m_privateFontCollection.ContainsFontFamily(fontName))
            {
                // GraphicsUnit.Pixel makes SizeInPixels the em size in device pixels, whatever the
                // screen DPI.
                font = new Font(m_privateFontCollection.GetFontFamily(fontName), fontSizeInPixels, fontStyle, GraphicsUnit.Pixel);
            }
            else
            {
                font = new Font(fontName, fontSizeInPixels, fontStyle, GraphicsUnit.Pixel);
            }

            int asciiOffset = new XmlNodeHandle(characterMapNode.SelectSingleNode("AsciiOffset")).GetInteger(0);
            int asciiCharCount = new XmlNodeHandle(characterMapNode.SelectSingleNode("CharacterCount")).GetInteger(0);

            int leftMargin = new XmlNodeHandle(characterMapNode.SelectSingleNode("LeftMargin")).GetInteger(0);
            int rightMargin = new XmlNodeHandle(characterMapNode.SelectSingleNode("RightMargin")).GetInteger(0);

            // The index is the first byte of the array registered under this id, widened to int.
            int index = Convert.ToInt32((m_mediaRemoteObjects.Dictionaries["CharacterMaps"] as INameByteArrayCollection)[id][0]);
            return new CharacterMapResource(id, index, controlIdsTable, iconsTable, font, asciiOffset, asciiCharCount, leftMargin, rightMargin);
        }
    }
}
