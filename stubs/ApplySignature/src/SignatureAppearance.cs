// Part of the stand-in for the signing component ApplySignature: draws the visible signature - the image,
// placed by the Align and Mode enums, or without an image the signer's name and the texts given.
using System;
using PdfSharp.Drawing;
using PdfSharp.Pdf.Annotations;

namespace ApplySignature
{
    internal class SignatureAppearance : IAnnotationAppearanceHandler
    {
        readonly string image;
        readonly Align align;
        readonly Mode mode;
        readonly int perc;
        readonly string[] lines;

        public SignatureAppearance(string image, Align align, Mode mode, int perc, string signer, string info, string location, string reason)
        {
            this.image = image;
            this.align = align;
            this.mode = mode;
            this.perc = perc;
            lines = new[] { "Digitally signed by " + signer, "Date: " + DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"),
                "Reason: " + reason, "Location: " + location, info };
        }

        public void DrawAppearance(XGraphics gfx, XRect annotationRect)
        {
            // PDFsharp passes the annotation's rectangle on the page; the appearance form itself starts at 0,0.
            var rect = new XRect(0, 0, annotationRect.Width, annotationRect.Height);
            if (!string.IsNullOrEmpty(image))
            {
                using (var img = XImage.FromFile(image))
                {
                    gfx.IntersectClip(rect);
                    gfx.DrawImage(img, Place(rect, img.PointWidth, img.PointHeight));
                }
                return;
            }

            PdfNET.DejaVuFontResolver.Register();
            var font = new XFont("DejaVu Sans", Math.Max(4, Math.Min(10, rect.Height / 6)));
            gfx.DrawRectangle(XPens.Black, rect);
            double y = rect.Y + font.Height;
            foreach (string line in lines)
            {
                if (string.IsNullOrEmpty(line))
                    continue;
                gfx.DrawString(line, font, XBrushes.Black, rect.X + 2, y);
                y += font.Height;
            }
        }

        /// <summary>The image's rectangle inside rect, scaled by the mode and placed by the alignment.</summary>
        XRect Place(XRect rect, double width, double height)
        {
            double w = width, h = height;
            switch (mode)
            {
                case Mode.FitBest:
                    double scale = Math.Min(rect.Width / width, rect.Height / height);
                    w = width * scale;
                    h = height * scale;
                    break;
                case Mode.FitWidth:
                    w = rect.Width;
                    h = height * rect.Width / width;
                    break;
                case Mode.FitHeight:
                    h = rect.Height;
                    w = width * rect.Height / height;
                    break;
                case Mode.Stretch:
                    return rect;
                case Mode.Percentage:
                    w = width * perc / 100.0;
                    h = height * perc / 100.0;
                    break;
            }
            bool right = align == Align.AlignTopRight || align == Align.AlignBottomRight;
            bool bottom = align == Align.AlignBottomLeft || align == Align.AlignBottomRight;
            double x = right ? rect.Right - w : rect.X;
            double y = bottom ? rect.Bottom - h : rect.Y;
            return new XRect(x, y, w, h);
        }
    }
}
