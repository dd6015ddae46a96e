// Stand-in for the commercial PdfNET library (OverlayOptions), written over PDFsharp 6.2.4.

using System.Collections.Generic;

namespace PdfNET
{
    public class OverlayOptions
    {
        private readonly List<int> skippedDifferentOrientation = new List<int>();

        /// <param name="underlay">true: the page goes under the document's content, false: over it</param>
        /// <param name="opacity">0..1, or a percentage when above 1 (the stationery passes 0..100)</param>
        public OverlayOptions(bool underlay, float opacity)
        {
            Underlay = underlay;
            Opacity = opacity;
        }

        public bool Underlay { get; set; }

        public float Opacity { get; set; }

        /// <summary>Offset of the laid page from the top left corner of the document page, in mm.</summary>
        public float X { get; set; }

        /// <summary>Offset downwards from the top, in mm.</summary>
        public float Y { get; set; }

        /// <summary>Document pages (1-based) to lay the page on; null or empty: every page.</summary>
        public int[] PageRange { get; set; }

        /// <summary>Pages whose orientation differs from the laid page are left alone (and reported).</summary>
        public bool SkipDifferentOrientation { get; set; }

        /// <summary>A file laid instead on pages whose orientation differs, when it exists.</summary>
        public string AlternateStatFile { get; set; }

        /// <summary>The document pages skipped for their orientation by the AddOverlay calls made with these options.</summary>
        public int[] GetSkippedDifferentOrientation()
        {
            return skippedDifferentOrientation.ToArray();
        }

        internal void AddSkipped(int page)
        {
            skippedDifferentOrientation.Add(page);
        }

        internal double Alpha
        {
            get
            {
                double a = Opacity > 1 ? Opacity / 100.0 : Opacity;
                return a < 0 ? 0 : (a > 1 ? 1 : a);
            }
        }
    }
}
