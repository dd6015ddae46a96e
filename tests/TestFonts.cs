using System.IO;
using PdfSharp.Fonts;

namespace renteBex.Tests
{
    /// <summary>
    /// PDFsharp finds no font on Linux by itself: the test PDFs with text are drawn in Debian's DejaVu Sans
    /// (fonts-dejavu-core), served for every family. Set only where no resolver is set yet (the PdfNET stand-in
    /// sets the same fonts when it stamps).
    /// </summary>
    static class TestFonts
    {
        class DejaVuResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo(bold ? "DejaVuSans-Bold" : "DejaVuSans");
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/" + faceName + ".ttf");
            }
        }

        public static void UseDejaVu()
        {
            lock (typeof(GlobalFontSettings))
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new DejaVuResolver();
            }
        }
    }
}
