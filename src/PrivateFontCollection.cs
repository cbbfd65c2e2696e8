/*
 * Holds one process-wide GDI+ private font collection loaded with two font files from embedded
 * resources, and looks font families up in it by name. Both fonts are read when Instance is first
 * accessed. After that, callers search FontFamilies or use ContainsFontFamily and GetFontFamily.
 */
using System;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;

using Calbelia.Diagnostics.DesignByContract;
using Calbelia.Diagnostics.Log;


namespace Calbelia.StreamPoint.MediaRemote.Atlanta
{
    internal class PrivateFontCollection : Calbelia.Disposable
    {
        private System.Drawing.Text.PrivateFontCollection m_privateFontCollection;

        private static PrivateFontCollection m_instance;

        // GDI+ reads a memory font from its buffer for as long as the collection lives.
        private System.Collections.ArrayList m_fontData = new System.Collections.ArrayList();

        private PrivateFontCollection()
        {
            m_privateFontCollection = new System.Drawing.Text.PrivateFontCollection();
            LoadTenacityFonts();
        }

        public static PrivateFontCollection Instance
        {
            get
            {
                // The first access constructs the collection and loads both fonts, and later calls
                // return that same object.
                if (m_instance == null)
                {
                    return m_instance = new PrivateFontCollection();
                }
                return m_instance;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The wrapped GDI+ collection is released only when disposing is true.
            if (disposing == true)
            {
                m_privateFontCollection.Dispose();
            }
            IntPtr[] fontData = (IntPtr[])m_fontData.ToArray(typeof(IntPtr));
            m_fontData.Clear();
            foreach (IntPtr ptrData in fontData)
            {
                Marshal.FreeCoTaskMem(ptrData);
            }
        }

        public System.Drawing.FontFamily[] FontFamilies
        {
            get
            {
                return m_privateFontCollection.Families;
            }
        }

        public bool ContainsFontFamily(string name)
        {
            // Names are compared with string ==, so the match is exact and case-sensitive.
            foreach (System.Drawing.FontFamily fontFamily in FontFamilies)
            {
                if (fontFamily.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        public System.Drawing.FontFamily GetFontFamily(string name)
        {
            foreach (System.Drawing.FontFamily fontFamily in FontFamilies)
            {
                if (fontFamily.Name == name)
                {
                    return fontFamily;
                }
            }
            // If no family has that name the result is null, so callers must check it before use.
            return null;
        }

        private void LoadTenacityFonts()
        {
            // Each file in turn is read from resources into a byte array, copied into unmanaged
            // memory and added to the collection.
            string[] files = { "TENAC___.TTF", "TENACB__.TTF" };
            for (int i = 0; i < files.Length; ++i)
            {
                #region read to stream
                Stream fontStream = Resources.GetFontStream(files[i]);
                // Read the contents of the embedded file.
                BinaryReader binaryReader = new BinaryReader(fontStream);
                // The stream's whole Length, cast to int, is read in a single ReadBytes call.
                int dataLength = (int)fontStream.Length;
                byte[] fontdata = binaryReader.ReadBytes(dataLength);
                // Close the reader and stream.
                binaryReader.Close();
                fontStream.Close();
                #endregion
            
                // Allocate memory for the bytes.
                IntPtr ptrData = Marshal.AllocCoTaskMem(dataLength);
                // Copy the bytes to the unsafe memory block.
                Marshal.Copy(fontdata, 0, ptrData, dataLength);
                // Pass the font to the font collection.
                m_privateFontCollection.AddMemoryFont(ptrData, dataLength);
                // Keep the unsafe memory, which Dispose frees.
                m_fontData.Add(ptrData);
            }
        }
    }
}
