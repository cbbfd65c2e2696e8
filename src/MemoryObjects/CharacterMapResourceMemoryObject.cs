/*
 * Packs a character map's glyph bitmaps into the byte payload of a memory resource. Each glyph is
 * scanned column by column, and every non-white pixel sets one bit. A column takes one byte per
 * started group of 8 rows. The payload is a 4-byte header, then one width byte per glyph, then one
 * 2-byte big-endian data offset per glyph, then the column data.
 */
using System;
using System.Drawing;

using Calbelia.StreamPoint.Vmm;


namespace Calbelia.StreamPoint.MediaRemote.Atlanta.MemoryObjects
{
    [MonitorNode("Character Map", Constants.MonitorImageIndexes.CharacterMap)]
    [MonitorAction("Export to font_big.h...", "ExportBigCharacterMap")]
    [MonitorAction("Export to font_small.h...", "ExportSmallCharacterMap")]
	internal sealed class CharacterMapResourceMemoryObject : DataResourceMemoryObject, ICharacterMapResourceMemoryObject
	{
        private enum FontTableFlag : byte
        {
            Ascii = 0x00 /* 0000 0000 */,
          
        }

        private ICharacterMapResource m_characterMapResource;
        
        public CharacterMapResourceMemoryObject(ICharacterMapResource characterMap)
        {
            m_characterMapResource = characterMap;

            Bitmap[] iconBitmaps = characterMap.IconBitmaps;
            Bitmap[] characterBitmaps = characterMap.CharacterBitmaps;
            
            byte[] asciiLenghts = new byte[characterBitmaps.Length];
            ushort[] asciiIndexes = new ushort[characterBitmaps.Length];

			// Bytes per column, rounded up: a 12-pixel font needs 1 + 1 = 2 bytes, and a 16-pixel
			// font needs exactly 2.
			int y_bytes = characterMap.FontHeightInPixels / 8 + (characterMap.FontHeightInPixels % 8 > 0 ? 1 : 0);
			int asciiDataLength = 0;
        	// Null bitmaps add no columns, and the total data size is the summed widths times the
        	// bytes per column.
        	foreach(Bitmap bmp in characterBitmaps)
        		if(bmp != null)
        			asciiDataLength += bmp.Width;
        	asciiDataLength *= y_bytes;

		 
            byte[] asciiData = new byte[asciiDataLength];

            #region setup char data
            for (int i = 0, curOffset = 0; i < characterBitmaps.Length; i++)
            {
                Bitmap currentBitmap = characterBitmaps[i];

				// A null glyph gets width 0 and the current offset. Convert.ToByte throws
				// OverflowException for widths above 255, and Convert.ToUInt16 does so for offsets
				// above 65535.
				asciiLenghts[i] = (currentBitmap != null) ? Convert.ToByte(currentBitmap.Width) : (byte)0;
				asciiIndexes[i] = Convert.ToUInt16(curOffset);

                if (currentBitmap != null)
                {
                    for (int w = 0; w < currentBitmap.Width; w++, curOffset += y_bytes)
                    {
                        for (int h = 0; h < currentBitmap.Height; h++)
                        {
                            Color colorAtPixel = currentBitmap.GetPixel(w, h);

                            if ((colorAtPixel.B != 255) || (colorAtPixel.G != 255) || (colorAtPixel.R != 255))
                            {
                                // Row h goes to byte h / 8 of its column at bit h % 8, so row 10
                                // sets bit 2 of the column's second byte.
                                asciiData[curOffset + h / 8] |= Convert.ToByte(1 << (h % 8));
                            }
                        }
                    }
                }
            }
            #endregion setup char data
           
            #region make resource
			// Example: glyph widths 3 and 5 at height 12 give 16 data bytes, offsets 0 and 6, and
			// a payload of 4 + 2 * 3 + 16 = 26 bytes.
			Payload = new byte[4 + asciiLenghts.Length * 3 + asciiDataLength];

            int payloadOffset = 0;
            Payload[payloadOffset++] = Convert.ToByte(FontTableFlag.Ascii);
			Payload[payloadOffset++] = Convert.ToByte(characterMap.FontHeightInPixels);

            // Example: an AsciiOffset of 40 with 4 control ids and 6 icons gives -(40 - 4 - 6) =
            // -30, which is written as the byte 226.
            sbyte asciiStartOffset = (sbyte)-(characterMap.AsciiOffset - characterMap.ControlIds.Length - iconBitmaps.Length);

            Payload[payloadOffset++] = (byte)asciiStartOffset;
            Payload[payloadOffset++] = Convert.ToByte(characterBitmaps.Length);

            asciiLenghts.CopyTo(Payload, payloadOffset);
            payloadOffset += characterBitmaps.Length;
            foreach (ushort index in asciiIndexes)
            {
                Payload[payloadOffset++] = Convert.ToByte(index >> 8 & 0xFF);
                Payload[payloadOffset++] = Convert.ToByte(index & 0xFF);
            }

            asciiData.CopyTo(Payload, payloadOffset);

			Key = Atlanta.Key.NonContinuationType.DataResource;
        	#endregion make resource
		}

        private CharacterMapResourceMemoryObject()
        {
        }

		public override string ToString()
		{
			return CharacterMapResource.ToString();
		}

        public ICharacterMapResource CharacterMapResource
        {
            get { return m_characterMapResource; }
        }

        #region monitor
        [MonitorProperty("Misc.", "Id", false)]
        private string Id
        {
            get { return CharacterMapResource.Id; }
        }

        /// <summary>Monitor action: writes the payload as the firmware's font_big.h.</summary>
        private void ExportBigCharacterMap(string path)
        {
            Export(path, "font_big");
        }

        /// <summary>Monitor action: writes the payload as the firmware's font_small.h.</summary>
        private void ExportSmallCharacterMap(string path)
        {
            Export(path, "font_small");
        }

        /// <summary>Writes the payload as a C header holding one byte array of that name.</summary>
        private void Export(string path, string arrayName)
        {
            System.Text.StringBuilder header = new System.Text.StringBuilder();
            header.AppendFormat("/* {0}.h: character map {1}, {2} bytes */\n", arrayName, Id, Payload.Length);
            header.AppendFormat("const unsigned char {0}[{1}] = {{", arrayName, Payload.Length);
            for (int i = 0; i < Payload.Length; i++)
            {
                header.Append(i % 16 == 0 ? "\n\t" : " ").AppendFormat("0x{0:X2},", Payload[i]);
            }
            header.Append("\n};\n");
            System.IO.File.WriteAllText(path, header.ToString());
        }
        #endregion monitor
	}
}
