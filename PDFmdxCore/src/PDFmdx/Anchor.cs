/*
 * Holds one search anchor as plain data: an area name, its text, the names of the areas linked to
 * it, a wild flag and a page range string. Anchors order by area name, so a list of them can be
 * sorted.
 */
namespace PDFmdx
{
    public class Anchor : System.IComparable
    {
        private string strArea;
        private string strText;
        private string[] strAnchored;
        private bool boolWild;
        private string pages;

        public string Area
        {
            get { return strArea; }
            set { strArea = value; }
        }

        public string Text
        {
            get { return strText; }
            set { strText = value; }
        }

        public string[] Anchored
        {
            get { return strAnchored; }
            set { strAnchored = value; }
        }

        public bool AnchorWild
        {
            get { return boolWild; }
            set { boolWild = value; }
        }

        public string Pages
        {
            get { return pages; }
            set { pages = value; }
        }

        /// <summary>
        /// Casts without a type check, so a non-Anchor argument throws InvalidCastException. A null
        /// Area on this instance also throws. Ordering follows the culture-aware string comparison
        /// of Area.
        /// </summary>
        public int CompareTo(object obj)
        {
            Anchor a2 = (Anchor)obj;
            return this.Area.CompareTo(a2.Area);
        }
    }
}
