/*
 * Word record pairing a text fragment with its bounding rectangle in millimetres; it is read-only
 * after construction and compared by reference when duplicates are removed.
 */
using System.Drawing;

namespace GDPicturePlugin
{
    public class GDPictureText
    {
        private RectangleF textRect = RectangleF.Empty;

        public RectangleF TextRect
        {
            get { return textRect; }
        }
        private string text = "";

        public string Text
        {
            get { return text; }
        }

        public GDPictureText(string text, RectangleF textRect)
        {
            this.text = text;
            this.textRect = textRect;
        }
    }
}
