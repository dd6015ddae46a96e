/*
 * Keeps one page's cached preview bitmap. The Thumbnails control fills it from its timer through
 * CreateImage and draws it while painting. Clear and a changed rotation drop the bitmap, so the
 * next paint queues the page for rendering again.
 */
using System.Drawing;

namespace PbView.PbViewer {
  class Thumbnail {
    private PbViewDoc pdfDoc;
    private int index;
    private Bitmap image;
    private PageRotation rotation;
    private bool showAnnotations = true;

    internal Thumbnail (PbViewDoc doc, int index, bool showAnnotations) {
      this.pdfDoc = doc;
      this.index = index;
      this.showAnnotations = showAnnotations;
    }

    internal PageRotation Rotation {
      get { return rotation; }
      // Setting the same rotation again keeps the cached image; any other value discards it.
      set {
        if (rotation != value) {
          rotation = value;
          Clear ();
        }
      }
    }
    internal void CreateImage (int imgW, int imgH,
      Thumbnails.ThumbnnailQuality quality) {
      int k;
      // For a left or right turn, width and height are swapped so the bitmap fits the turned page;
      // a 80x100 request becomes 100x80.
      if ((rotation == PageRotation.left) ||
        (rotation == PageRotation.right)) {
        k = imgW;
        imgW = imgH;
        imgH = k;
      }
      image = new Bitmap (imgW, imgH);
      PdfPage page = pdfDoc.OpenPage (index);
      using (Graphics gfx = Graphics.FromImage (image)) {
        gfx.InterpolationMode =
          System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
        if (quality == Thumbnails.ThumbnnailQuality.low) {
          gfx.FillRectangle (Brushes.White, new Rectangle (0, 0, imgW, imgH));
          page.Render (
            gfx, new RectangleF (0, 0, imgW, imgH),
            rotation, showAnnotations, true, false);
        } else {
          // Medium quality renders at twice the size and high at four times, then scales down; at
          // high, 80x100 is drawn at 320x400 first.
          int k2 = 2;
          if (quality == Thumbnails.ThumbnnailQuality.high) {
            k2 = 4;
            gfx.InterpolationMode =
              System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
          }
          using (Bitmap bmp = new Bitmap (k2 * imgW, k2 * imgH)) {
            gfx.FillRectangle (Brushes.White,
              new Rectangle (0, 0, imgW * k2, imgH * k2));
            using (Graphics imggfx = Graphics.FromImage (bmp)) {
              page.Render (
                imggfx, new RectangleF (0, 0, imgW * k2, imgH * k2),
                rotation, showAnnotations, true, false);
            }
            gfx.DrawImage (bmp, new Rectangle (0, 0, imgW, imgH),
              new Rectangle (0, 0, imgW * k2, imgH * k2), GraphicsUnit.Pixel);
          }
        }
      }
      page.Close ();
    }

    internal Bitmap Image {
      get { return image;  }
    }

    /// <summary>
    /// After this, Image returns null until CreateImage runs again.
    /// </summary>
    internal void Clear () {
      if (image != null) {
        image.Dispose ();
        image = null;
      }
    }
  }
}
