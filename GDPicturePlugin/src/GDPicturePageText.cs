/*
 * Holds one page's extracted words with their rectangles and the page size, both in millimetres,
 * under the zero-based page index that GDPictureEngine.Open assigns.
 */
namespace GDPicturePlugin
{
    public class GDPicturePageText
    {
        private GDPictureText[] textArray;
        private System.Drawing.SizeF pageSize;
        private int pageIndex;

        public GDPictureText[] TextArray
        {
            get { return textArray; }
            set { textArray = value; }
        }
        public System.Drawing.SizeF PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
        public int PageIndex
        {
            get { return pageIndex; }
        }

        public GDPicturePageText(int pageIndex)
        {
            this.pageIndex = pageIndex;
        }
    }
}
