/*
 * Renders a character map for the display as black-on-white GDI+ bitmaps, built from a font and a
 * set of icon bitmaps. CharacterBitmaps lays out one empty slot per control id, then the icons,
 * then one glyph per character code starting at AsciiOffset. Each glyph goes through
 * GetCharBitmap, which sizes it with GetCharSizeInPixels and, for proportional fonts, cuts white
 * columns off both sides in Trim using the configured margins. The width queries use that same
 * glyph path, so a measured width is the width of the bitmap this map would produce. FontIsFixed
 * and FontHeightInPixels are measured again on every read and never cached.
 */
using System;
using System.Text;
using System.Drawing;

namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
    internal sealed class CharacterMapResource : ICharacterMapResource
    {
        private CharacterMapResource() { }

        public CharacterMapResource(string id, int index, string[] controlIds, Bitmap[] iconBitmaps, Font font, int asciiOffset, int asciiCharCount, int leftMargin, int rightMargin)
        {
            m_id = id;
            m_index = index;
            m_controlIds = controlIds;
            m_iconBitmaps = iconBitmaps;
            m_font = font;
            m_asciiOffset = asciiOffset;
            m_asciiCharCount = asciiCharCount;
            m_leftMargin = leftMargin;
            m_rightMargin = rightMargin;

            // Created after every field is assigned, so anything the memory object reads back from
            // this instance already holds the constructor values.
            m_memoryObject = new Atlanta.MemoryObjects.CharacterMapResourceMemoryObject(this);
        }

        public override string ToString()
        {
            return (string.Format("[{0}: Id={1}, Index={2}, Font={3}, FontHeightInPixels={4}, AsciiOffset={5}, AsciiCharCount={6}]",
                (GetType().Name), Id, Index, Font, FontHeightInPixels, AsciiOffset, AsciiCharCount));
        }

        #region ICharacterMapResource Members

        public string Id
        {
            get { return m_id; }
        }

        public int Index
        {
            get { return m_index; }
        }

        public Font Font
        {
            get { return m_font; }
        }

        public int FontHeightInPixels
        {
            // Takes the taller of the font's line height and the measured height of '{', then
            // subtracts one pixel. For example, Font.Height 14 and a '{' measured at 15.3, rounded
            // up to 16, give 15. Every glyph bitmap uses this height.
            get { return Math.Max(Font.Height, this.GetCharSizeInPixels('{').Height) - 1; }
        }

        public int AsciiOffset
        {
            get { return m_asciiOffset; }
        }

        public int AsciiCharCount
        {
            get { return m_asciiCharCount; }
        }

        public Bitmap[] CharacterBitmaps
        {
            get
            {
                // Slot layout example: 2 control ids, 3 icons, AsciiOffset 32 and AsciiCharCount
                // 96 give 101 entries. The icons sit at 2..4, character code 32 at index 5 and
                // code 127 at index 100.
                Bitmap[] bitmaps = new Bitmap[ControlIds.Length + IconBitmaps.Length + AsciiCharCount];

                for (int controlIndex = 0; controlIndex < ControlIds.Length; controlIndex++)
                {
                    bitmaps[controlIndex] = null;
                }

                for (int iconIndex = 0; iconIndex < IconBitmaps.Length; iconIndex++)
                {
                    bitmaps[iconIndex + ControlIds.Length] = IconBitmaps[iconIndex];
                }

                for (int charIndex = 0; charIndex < AsciiCharCount; charIndex++)
                {
                    // Convert.ToByte throws OverflowException when AsciiOffset + charIndex falls
                    // outside 0..255, so the whole range must fit in one byte. The byte is decoded
                    // with the system ANSI code page, so codes above 127 become whatever that page
                    // assigns.
                    byte cByteCode = Convert.ToByte(AsciiOffset + charIndex);
                    bitmaps[charIndex + ControlIds.Length + IconBitmaps.Length] = GetCharBitmap((Encoding.Default.GetChars(new byte[] { cByteCode }))[0], LeftMargin, RightMargin);
                }
                return bitmaps;
            }
        }

        public Bitmap[] IconBitmaps
        {
            get { return m_iconBitmaps; }
        }

        public string[] ControlIds
        {
            get { return m_controlIds; }
        }

        public int LeftMargin
        {
            get { return m_leftMargin; }
        }

        public int RightMargin
        {
            get { return m_rightMargin; }
        }

        public Atlanta.MemoryObjects.ICharacterMapResourceMemoryObject MemoryObject
        {
            get { return m_memoryObject; }
        }

        public int GetWidthInPixels(char c)
        {
            using (Bitmap charBitmap = this.GetCharBitmap(c, LeftMargin, RightMargin))
            {
                return charBitmap.Width;
            }
        }

        public int GetWidthInPixels(string s)
        {
            int length = 0;
            // Adds up per-byte glyph widths: each byte of the code-page encoding is decoded back to
            // the char that CharacterBitmaps draws for it before it is measured. Three characters
            // that are each 6 pixels wide after trimming give 18.
            byte[] bytesToPrint = Encoding.Default.GetBytes(s);
            for (int currentMessageByteIdx = 0; currentMessageByteIdx < bytesToPrint.Length; currentMessageByteIdx++)
            {
                length += GetWidthInPixels((Encoding.Default.GetChars(new byte[] { bytesToPrint[currentMessageByteIdx] }))[0]);
            }
            return length;
        }
        #endregion

        private Bitmap GetCharBitmap(char character, int leftMargin, int rightMargin)
        {
            int fontWidthInPixels;

            // In a fixed-pitch font the space takes the width of '!', so it fills a whole cell
            // instead of being trimmed away.
            if ((character == ' ') && (FontIsFixed == true))
            {
                fontWidthInPixels = GetCharSizeInPixels('!').Width;
            }
            else
            {
                fontWidthInPixels = GetCharSizeInPixels(character).Width;
            }

            // The cell is the rounded-up character width by FontHeightInPixels. It is filled white
            // before the glyph is drawn in black at the origin, so any non-white pixel afterwards
            // is ink for the edge scans.
            Rectangle charRect = new Rectangle(new Point(0, 0), new Size(fontWidthInPixels, this.FontHeightInPixels));
            Bitmap charBitmap = new Bitmap(charRect.Width, charRect.Height);
            using (Graphics bitmapGraphics = Graphics.FromImage(charBitmap))
            using (SolidBrush whiteBrush = new SolidBrush(Color.White))
            using (SolidBrush blackBrush = new SolidBrush(Color.Black))
            {
                bitmapGraphics.PageUnit = GraphicsUnit.Pixel;
                bitmapGraphics.FillRectangle(whiteBrush, charRect);
                bitmapGraphics.DrawString(new string(character, 1), this.Font, blackBrush, new PointF(0, 0));
            }

            // If character is not a fix space, trim the bitmap on right and left edges
            if ((character != ' ') && (this.FontIsFixed == false))
            {
                charBitmap = Trim(charBitmap, leftMargin, rightMargin);
            }

            return charBitmap;
        }

        /// <summary>
        /// Treats the font as fixed-pitch when 'I' and 'W' measure to the same rounded-up width. It
        /// costs two measurements per read, and GetCharBitmap may read it twice per glyph.
        /// </summary>
        private bool FontIsFixed
        {
            get
            {
                return GetCharSizeInPixels('I').Width == GetCharSizeInPixels('W').Width;
            }
        }

        private Size GetCharSizeInPixels(char character)
        {
            // Measuring only needs a Graphics in pixel units, so a 1x1 scratch bitmap serves as
            // the surface.
            SizeF charSizeInPixels;
            using (Bitmap tempBitmap = new Bitmap(1, 1))
            using (Graphics graph = Graphics.FromImage(tempBitmap))
            {
                graph.PageUnit = GraphicsUnit.Pixel;
                charSizeInPixels = graph.MeasureString(new string(character, 1), Font);
            }
            return new Size(GetMinSupInteger(charSizeInPixels.Width), GetMinSupInteger(charSizeInPixels.Height));
        }

        private int GetMinSupInteger(float single)
        {
            // Rounds up, so 7.01 becomes 8 and 7.0 stays 7.
            return Convert.ToInt32(Math.Ceiling(Convert.ToDouble(single)));
        }

        private Bitmap Trim(Bitmap charBitmap, int leftMargin, int rightMargin)
        {
            int leftEdge = GetLeftEdge(charBitmap);
            int rightEdge = GetRightEdge(charBitmap);

            // An all-white bitmap gives leftEdge = Width and rightEdge = -1. This check catches
            // such blank glyphs and returns them at full width.
            if (leftEdge > rightEdge)
            {
                //character bitmap is empty, nothing to do
                return charBitmap;
            }

            // A negative margin keeps that side untrimmed; otherwise the margin adds back blank
            // columns, clamped to the bitmap. Example: width 12, ink in columns 3..8 and margins 1
            // and 1 keep columns 2..9, giving 8 pixels.
            int leftPixel = (leftMargin < 0) ? 0 : Math.Max(leftEdge - leftMargin, 0);
            int rightPixel = (rightMargin < 0) ? charBitmap.Width - 1 : Math.Min(rightEdge + rightMargin, charBitmap.Width - 1);
            int width = rightPixel - leftPixel + 1;
            Bitmap trimmedBitmap = charBitmap.Clone(new Rectangle(new Point(leftPixel, 0), new Size(width, charBitmap.Height)), System.Drawing.Imaging.PixelFormat.Undefined);
            charBitmap.Dispose();
            return trimmedBitmap;
        }

        private int GetLeftEdge(Bitmap charBitmap)
        {
            bool isEdgeFound = false;
            int currentCol = 0;
            // Stops at the first column holding a pixel whose RGB is not pure white; alpha is
            // ignored. Returns Width when every column is white.
            while (currentCol < charBitmap.Width && !isEdgeFound)
            {
                for (int currentRow = 0; currentRow < charBitmap.Height; currentRow++)
                {
                    //BGR format
                    Color aPixel = charBitmap.GetPixel(currentCol, currentRow);
                    if (aPixel.B != 255 || aPixel.G != 255 || aPixel.R != 255)
                    {
                        isEdgeFound = true;
                        break;
                    }
                }

                if (!isEdgeFound)
                {
                    currentCol++;
                }
            }
            return currentCol;
        }

        private int GetRightEdge(Bitmap charBitmap)
        {
            bool isEdgeFound = false;
            // Scans right to left in the same way as GetLeftEdge and returns -1 when every column
            // is white.
            int currentCol = charBitmap.Width - 1;
            while (currentCol >= 0 && !isEdgeFound)
            {
                for (int currentRow = 0; currentRow < charBitmap.Height; currentRow++)
                {
                    //BGR format
                    Color aPixel = charBitmap.GetPixel(currentCol, currentRow);
                    if (aPixel.B != 255 || aPixel.G != 255 || aPixel.R != 255)
                    {
                        isEdgeFound = true;
                        break;
                    }
                }

                if (!isEdgeFound)
                {
                    currentCol--;
                }
            }
            return currentCol;
        }

        private string m_id;
        private int m_index;
        private string[] m_controlIds;
        private Bitmap[] m_iconBitmaps;
        private Font m_font;
        private int m_asciiOffset;
        private int m_asciiCharCount;
        private int m_leftMargin;
        private int m_rightMargin;
        private Atlanta.MemoryObjects.ICharacterMapResourceMemoryObject m_memoryObject;
    }
}
