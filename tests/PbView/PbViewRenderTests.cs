/*
 * Renders test PDFs from PbViewTestPdf through PbViewDoc and the viewer controls, then checks
 * pixels, page sizes and thumbnails. Each test makes a fresh PDF in its own temporary folder,
 * opens it with OpenDocument, works on pages or controls fed from that document, and closes it
 * with CloseDocument. Pixel checks use IsInk and IsRed, which accept a wide range of colours. The
 * one exception is the paper check, which compares the exact white ARGB value.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using global::PbView;
using global::PbView.PbViewer;
using Xunit;

namespace renteBex.Tests.PbView
{
    /// <summary>Rendering through PbViewDoc and the viewer controls (fpdfsdk stand-in over PDFium).</summary>
    [Collection("PbView")]
    public class PbViewRenderTests
    {
        /// <summary>
        /// Ink means every channel is below 80: (30, 30, 30) passes, and (90, 20, 20) fails on red.
        /// </summary>
        static bool IsInk(Color c) { return c.R < 80 && c.G < 80 && c.B < 80; }
        /// <summary>
        /// Strongly red means red above 200 and at least 60 above both green and blue: (230, 40,
        /// 40) passes, while (230, 200, 200) fails.
        /// </summary>
        static bool IsRed(Color c) { return c.R > 200 && c.R - c.G > 60 && c.R - c.B > 60; }

        [Fact]
        public void PageViewRendersInkWhiteAndTheDemoMark()
        {
            string pdf = PbViewTestPdf.Make(TestUtil.NewTempDir(), PbViewTestPdf.A4);
            using (PbViewDoc doc = new PbViewDoc())
            using (PbPageView view = new PbPageView())
            {
                Assert.True(doc.OpenDocument(pdf));
                view.Size = new Size(400, 560);
                view.Page = doc.OpenPage(0);
                // The rendering control is measured rather than the view's 400 x 560, because the
                // page is drawn at the control's client size and the scale factor below depends on
                // this width.
                Size page = view.GetRenderingControl().ClientSize;
                Assert.True(page.Width > 200 && page.Height > 300);
                using (Bitmap bmp = new Bitmap(page.Width, page.Height))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        // A blue background means any pixel RenderPage leaves unpainted fails the
                        // exact white check below.
                        g.Clear(Color.Blue);
                        view.RenderPage(g);
                    }
                    // Pixels per point, from the A4 width of 595 pt. If the control were 397 px
                    // wide, k is about 0.667, so the square's centre at 100 pt lands near pixel 66
                    // and the 300 pt white check near pixel 200.
                    float k = page.Width / 595f;
                    // The black square at (50..150 pt) from the top left.
                    Assert.True(IsInk(bmp.GetPixel((int)(100 * k), (int)(100 * k))));
                    // Paper outside the ink is white.
                    Assert.Equal(Color.White.ToArgb(), bmp.GetPixel((int)(300 * k), (int)(100 * k)).ToArgb());
                    // mcl1 answers "not licensed": PbView's demo mark (red text across the centre).
                    int red = 0;
                    // Counts red pixels in the middle third of the height and the middle half of
                    // the width. More than 50 are required, so a few stray pixels alone do not
                    // pass.
                    for (int y = page.Height / 3; y < 2 * page.Height / 3; y++)
                        for (int x = page.Width / 4; x < 3 * page.Width / 4; x++)
                            if (IsRed(bmp.GetPixel(x, y)))
                                red++;
                    Assert.True(red > 50, "demo mark pixels: " + red);
                }
                doc.CloseDocument();
            }
        }

        [Fact]
        public void PageSizesComeInInchesAndMillimetres()
        {
            // Page 0 is A4 at 595 x 842 pt, and page 1 is Letter landscape at 792 x 612 pt.
            string pdf = PbViewTestPdf.Make(TestUtil.NewTempDir(), PbViewTestPdf.A4, PbViewTestPdf.LetterLandscape);
            using (PbViewDoc doc = new PbViewDoc())
            {
                Assert.True(doc.OpenDocument(pdf));
                Assert.Equal(2, doc.PageCount);
                // Points divided by 72 give inches: 792 / 72 = 11 and 612 / 72 = 8.5.
                SizeF inch = doc.GetPageSize(PbUnit.inch, 1);
                Assert.Equal(11f, inch.Width, 2);
                Assert.Equal(8.5f, inch.Height, 2);
                // Without a unit the size comes in millimetres: 595 / 72 * 25.4 is about 209.90
                // and 842 / 72 * 25.4 about 297.04, each matched here to one decimal.
                SizeF mm = doc.GetPageSize(0);
                Assert.Equal(209.9f, mm.Width, 1);
                Assert.Equal(297.0f, mm.Height, 1);
                // Index 2 is past the last of the two pages and yields SizeF.Empty rather than
                // throwing.
                Assert.Equal(SizeF.Empty, doc.GetPageSize(PbUnit.inch, 2));
                doc.CloseDocument();
            }
        }

        [Fact]
        public void OpeningAMissingFileFails()
        {
            using (PbViewDoc doc = new PbViewDoc())
            {
                Assert.False(doc.OpenDocument(System.IO.Path.Combine(TestUtil.NewTempDir(), "none.pdf")));
                // A failed open leaves PageCount at 0.
                Assert.Equal(0, doc.PageCount);
            }
        }

        [Fact]
        public void ThumbnailsLoadInAShownForm()
        {
            string pdf = PbViewTestPdf.Make(TestUtil.NewTempDir(), PbViewTestPdf.A4, PbViewTestPdf.LetterLandscape, PbViewTestPdf.A4);
            using (PbViewDoc doc = new PbViewDoc())
            using (Form form = new Form())
            {
                Assert.True(doc.OpenDocument(pdf));
                Thumbnails thumbs = new Thumbnails();
                thumbs.Dock = DockStyle.Fill;
                form.ClientSize = new Size(300, 500);
                form.Controls.Add(thumbs);
                thumbs.PDFDocument = doc;
                thumbs.LoadThumbs();
                form.Show();
                // Reads the control's private thumbnails list, and each item's non-public Image,
                // by reflection, so renaming either one breaks this test.
                IList list = (IList)typeof(Thumbnails).GetField("thumbnails", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(thumbs);
                Func<int, Bitmap> image = i => (Bitmap)list[i].GetType().GetProperty("Image", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list[i], null);
                Assert.Equal(3, list.Count);
                // Images appear only after the form is shown. DoEvents pumps the message loop for
                // up to 20 s until all three exist.
                Assert.True(TestUtil.WaitFor(() => { Application.DoEvents(); return image(0) != null && image(1) != null && image(2) != null; }, 20000));
                // The landscape page's thumbnail is wider than high, the others higher than wide.
                Assert.True(image(1).Width > image(1).Height);
                Assert.True(image(0).Height > image(0).Width);
                Bitmap b = image(0);
                int ink = 0;
                // The square at 50..150 pt lies within the first quarter of the 595 pt width and
                // about the first fifth of the 842 pt height, so the top-left quarter of the
                // thumbnail must hold some ink.
                for (int y = 0; y < b.Height / 4; y++)
                    for (int x = 0; x < b.Width / 4; x++)
                        if (IsInk(b.GetPixel(x, y)))
                            ink++;
                Assert.True(ink > 0);
                form.Close();
                doc.CloseDocument();
            }
        }
    }
}
