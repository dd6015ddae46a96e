/*
 * Saves print settings, watermarks and print sets as XML into a new temporary folder assigned to
 * the static PbViewStorage.XmlFolder, loads them into fresh objects and compares them value by
 * value. Other tests write profile files by hand to see how unreadable or missing attributes load,
 * that a missing profile raises PbViewException naming its file, and that a failed save leaves the
 * earlier file readable. The collection attribute makes xUnit run these tests one after another
 * with the other PbView tests, since they all share that static folder.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using global::PbView;
using global::PbView.PbPrint;
using Xunit;

namespace renteBex.Tests.PbView
{
    /// <summary>Print settings, watermarks and print sets stored as XML under PbViewStorage.XmlFolder.</summary>
    [Collection("PbView")]
    public class PbViewSettingsTests
    {
        [Fact]
        public void PrintSettingsWithWatermarksSaveAndLoad()
        {
            PbViewStorage.XmlFolder = TestUtil.NewTempDir();
            // Settings come from a PbFiles instance; loading uses another fresh instance, so no
            // state is shared with this one.
            PbPrinterSettings s = new PbFiles().PbSettings;
            s.Copies = 3;
            s.Landscape = true;
            s.Margins = new PbMargins(5, 6, 7, 8);
            s.ResizeOption = PbPrinterSettings.Resize.scaleFactor;
            s.ScaleFactorPercent = 75.5f;
            s.SelectedPages = "2-4";
            s.Rotation = PageRotation.left;
            s.HorzAlign = PbPrinterSettings.Alignment.far;
            s.Offset = new PointF(1.5f, -2f);
            // PaperSize width and height are in hundredths of an inch, per
            // System.Drawing.Printing.
            s.PaperSize = new PaperSize("Custom", 500, 700);
            s.PaperTray = "Tray 2";
            PbTextWatermark tw = new PbTextWatermark();
            tw.Name = "draft";
            tw.Text = "DRAFT";
            tw.Angle = 30;
            tw.FillColor = Color.FromArgb(128, 255, 0, 0);
            tw.Font = "DejaVu Sans, 24pt";
            tw.PatternFill = true;
            tw.VerticalAlignment = PbWatermark.Alignment.far;
            s.Watermarks.Add(tw);
            PbImageWatermark iw = new PbImageWatermark();
            // A 4×3 bitmap with one red pixel lets the load check both the size and the pixel
            // data.
            Bitmap bmp = new Bitmap(4, 3);
            bmp.SetPixel(1, 1, Color.Red);
            iw.Image = bmp;
            iw.Name = "logo";
            iw.TransparencyPercent = 40;
            iw.ScaleMode = PbImageWatermark.ImageScaleMode.useWatermarkSize;
            iw.WatermarkSize = new SizeF(40, 60);
            iw.Offset = new PointF(3, 4);
            s.Watermarks.Add(iw);
            // The settings and the image watermark are saved under separate names; later,
            // kept.Load("logo") reads the watermark's own file.
            s.Save("office");
            iw.Save("logo");

            Assert.Contains("office", PbPrinterSettings.GetSettingsNames());
            PbPrinterSettings l = new PbFiles().PbSettings;
            l.Load("office");
            Assert.Equal(3, l.Copies);
            Assert.True(l.Landscape);
            // The read-back shows PbMargins takes left, right, top and bottom in that order.
            Assert.Equal(new float[] { 5, 6, 7, 8 }, new float[] { l.Margins.Left, l.Margins.Right, l.Margins.Top, l.Margins.Bottom });
            Assert.Equal(PbPrinterSettings.Resize.scaleFactor, l.ResizeOption);
            Assert.Equal(75.5f, l.ScaleFactorPercent);
            Assert.Equal("2-4", l.SelectedPages);
            Assert.Equal(PageRotation.left, l.Rotation);
            Assert.Equal(PbPrinterSettings.Alignment.far, l.HorzAlign);
            Assert.Equal(new PointF(1.5f, -2f), l.Offset);
            Assert.Equal("Custom", l.PaperSize.PaperName);
            Assert.Equal(700, l.PaperSize.Height);
            Assert.Equal("Tray 2", l.PaperTray);
            Assert.Equal(2, l.Watermarks.Count);
            // Watermarks keep their order and their concrete type through the file.
            PbTextWatermark ltw = Assert.IsType<PbTextWatermark>(l.Watermarks[0]);
            Assert.Equal("DRAFT", ltw.Text);
            Assert.Equal(30f, ltw.Angle);
            // Compared as ARGB, because Color equality also weighs whether a colour is named.
            Assert.Equal(Color.FromArgb(128, 255, 0, 0).ToArgb(), ltw.FillColor.ToArgb());
            Assert.Equal("DejaVu Sans, 24pt", ltw.Font);
            Assert.True(ltw.PatternFill);
            Assert.Equal(PbWatermark.Alignment.far, ltw.VerticalAlignment);
            PbImageWatermark liw = Assert.IsType<PbImageWatermark>(l.Watermarks[1]);
            Assert.Equal("logo", liw.Name);
            Assert.Equal(40, liw.TransparencyPercent);
            Assert.Equal(PbImageWatermark.ImageScaleMode.useWatermarkSize, liw.ScaleMode);
            Assert.Equal(new SizeF(40, 60), liw.WatermarkSize);
            Assert.Equal(new PointF(3, 4), liw.Offset);
            Bitmap lb = new Bitmap(liw.Image);
            Assert.Equal(new Size(4, 3), lb.Size);
            Assert.Equal(Color.Red.ToArgb(), lb.GetPixel(1, 1).ToArgb());

            // A save that fails while the document is built keeps the saved file.
            bmp.Dispose();
            // With the bitmap disposed, building the document fails, and both saves report it as
            // PbViewException.
            Assert.Throws<PbViewException>(() => s.Save("office"));
            Assert.Throws<PbViewException>(() => iw.Save("logo"));
            // Reloading shows the earlier files are intact: two watermarks and the 4×3 image.
            l.Load("office");
            Assert.Equal(2, l.Watermarks.Count);
            PbImageWatermark kept = new PbImageWatermark();
            kept.Load("logo");
            Assert.Equal(new Size(4, 3), kept.Image.Size);
        }

        [Fact]
        public void StoredValuesOutsideTheirRangeLoadAsDefaults()
        {
            PbViewStorage.XmlFolder = TestUtil.NewTempDir();
            // Every value is unusable: zero copies, rotation 7, a non-numeric scale, a left margin
            // of 150 and yes for duplex.
            File.WriteAllText(Path.Combine(PbViewStorage.XmlFolder, "bad.xps"),
                "<settings-root copies=\"0\" rotation=\"7\" scale-factor=\"abc\" left-margin=\"150\" duplex=\"yes\"><watermarks /></settings-root>");
            PbPrinterSettings l = new PbFiles().PbSettings;
            l.Load("bad");
            // Each falls back to its default: 1 copy, no rotation, 100 %, margin 0 and duplex off.
            Assert.Equal(1, l.Copies);
            Assert.Equal(PageRotation.none, l.Rotation);
            Assert.Equal(100f, l.ScaleFactorPercent);
            Assert.Equal(0f, l.Margins.Left);
            Assert.False(l.PrintDuplex);
            // A profile without resize-option falls back to fit.
            Assert.Equal(PbPrinterSettings.Resize.fit, l.ResizeOption);

            // A profile holding only copies still loads into the same object, giving 2 copies.
            File.WriteAllText(Path.Combine(PbViewStorage.XmlFolder, "old.xps"), "<settings-root copies=\"2\" />");
            l.Load("old");
            Assert.Equal(2, l.Copies);
        }

        [Fact]
        public void LoadingAMissingProfileThrowsPbViewException()
        {
            PbViewStorage.XmlFolder = TestUtil.NewTempDir();
            // Load throws instead of returning a status, and the message names the file with its
            // .xps extension.
            PbViewException x = Assert.Throws<PbViewException>(() => new PbFiles().PbSettings.Load("none"));
            Assert.Contains("none.xps", x.Message);
        }

        [Fact]
        public void PrintSetKeepsItsPrintersSelectionUsageAndSettings()
        {
            // The print set below refers to a printer named PDF, so the system must list one.
            Assert.Contains("PDF", PbPrinters.GetPrinters());
            PbViewStorage.XmlFolder = TestUtil.NewTempDir();
            PbPrintBunch bunch = new PbPrintBunch();
            // The set is created with counter output, high priority and enabled, which the load
            // checks below.
            PbFolder folder = bunch.AddFolder("scans", "/tmp/in", "/tmp/out", PbFolder.OutputOptions.counter, PbPrintSet.Priorities.high, true, "pw", true);
            folder.PbSettings.Copies = 5;
            PbPrinter printer = folder.Printers.GetPrinter("PDF");
            printer.Selected = true;
            printer.PbSettings.Copies = 4;
            // Copies for this printer are taken from the print set; other setting types keep
            // printer usage, as the paper-size check shows.
            printer.SettingsUsage.SetUsage(PbPrinterSettingsUsage.SettingUsage.printset, PbPrinterSettingsUsage.SettingType.copies);
            Assert.True(bunch.Save("bunch"));

            PbPrintBunch loaded = new PbPrintBunch();
            Assert.True(loaded.Load("bunch"));
            // SCANS finds the set created as scans, so print set lookup ignores case.
            PbFolder f = Assert.IsType<PbFolder>(loaded.GetPrintSet("SCANS"));
            Assert.Equal("/tmp/in", f.FolderPath);
            Assert.Equal(PbFolder.OutputOptions.counter, f.OutputOption);
            Assert.Equal(PbPrintSet.Priorities.high, f.Priority);
            Assert.True(f.Enabled);
            Assert.Equal(5, f.PbSettings.Copies);
            PbPrinter p = f.Printers.GetPrinter("PDF");
            Assert.True(p.Selected);
            Assert.Equal(PbPrinterSettingsUsage.SettingUsage.printset, p.SettingsUsage.GetUsage(PbPrinterSettingsUsage.SettingType.copies));
            Assert.Equal(PbPrinterSettingsUsage.SettingUsage.printer, p.SettingsUsage.GetUsage(PbPrinterSettingsUsage.SettingType.paperSize));
            // The printer's own copies value of 4 is kept even though usage points copies at the
            // print set's 5.
            Assert.Equal(4, p.PbSettings.Copies);

            // the set of the higher priority comes first, so its files are printed first
            loaded.AddFolder("archive", "/tmp/old", "/tmp/out", PbFolder.OutputOptions.counter, PbPrintSet.Priorities.low, false, "", true);
            loaded.Sort();
            // Names keep the case given at creation, and the high-priority set comes before the
            // low one.
            Assert.Equal(new[] { "scans", "archive" }, loaded.PrintSets.Select(s => s.PrintSetName).ToArray());
        }
    }
}
