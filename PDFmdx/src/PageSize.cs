namespace PDFmdx
{
    using System.Drawing;

    /// <summary>
    /// Page dimensions together with the rotation detected for the page.
    /// </summary>
    public class PageSize
    {

        /// <summary>
        /// The probably found pagesize - if null, html2pdf was used
        /// </summary>
        public SizeF Size = SizeF.Empty;

        /// <summary>
        /// The calculated rotation (0, 90, 180, 270) degress
        /// </summary>
        public int Rotation = 0;
    }
}
