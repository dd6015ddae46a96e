// Stand-in for the commercial PdfNET library: the font the demo text is drawn in (the ApplySignature
// stand-in compiles this file too, for its appearance text). PDFsharp 6.2.4's core build finds no
// font on Linux by itself, so every family is served from DejaVu Sans (Debian package fonts-dejavu-core).

using System.IO;
using PdfSharp.Fonts;

namespace PdfNET
{
    internal class DejaVuFontResolver : IFontResolver
    {
        internal const string FontFolder = "/usr/share/fonts/truetype/dejavu";

        private static readonly object sync = new object();

        internal static void Register()
        {
            lock (sync)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo(bold ? "DejaVuSans-Bold" : "DejaVuSans", false, italic);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(Path.Combine(FontFolder, faceName + ".ttf"));
        }
    }
}
