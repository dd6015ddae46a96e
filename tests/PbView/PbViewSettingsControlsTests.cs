/*
 * Round-trips printer settings and usage flags through PrinterSettingsControl and
 * SettingsUsageControl. Each test fills a settings object, hands it to a control, reads it back
 * through the control and compares field by field. The first test loads through LoadFromPrinter
 * from a PbPrinter on the queue "PDF". The second sets the Usage property and reads it again.
 */
using System;
using System.Drawing;
using global::PbView;
using global::PbView.PbPrint;
using Xunit;

namespace renteBex.Tests.PbView
{
    /// <summary>The settings controls built from their .resx layouts.</summary>
    [Collection("PbView")]
    public class PbViewSettingsControlsTests
    {
        [Fact]
        public void PrinterSettingsControlGivesBackThePrintersSettings()
        {
            // PbViewStorage is pointed at a new temporary folder before the printer is created, so
            // this test does not share its XML folder with other tests.
            PbViewStorage.XmlFolder = TestUtil.NewTempDir();
            PbPrinter printer = new PbPrinter("PDF");
            // The values set here through PbSettings are the ones LoadFromPrinter must show back
            // through the control's Settings.
            PbPrinterSettings s = printer.PbSettings;
            s.Copies = 2;
            s.ResizeOption = PbPrinterSettings.Resize.thumbnails;
            s.Rotation = PageRotation.rotate180;
            s.PagesOption = PbPrinterSettings.PagesPrintOption.even;
            s.SelectedPages = "1-5";
            s.VertAlign = PbPrinterSettings.Alignment.center;
            // Resolution is set to custom together with ResolutionX, so the custom X value is
            // round-tripped as well.
            s.Resolution = PbPrinterSettings.Resolutions.custom;
            s.ResolutionX = 300;
            PbTextWatermark tw = new PbTextWatermark();
            tw.Name = "w";
            tw.Font = "DejaVu Sans, 20pt";
            s.Watermarks.Add(tw);
            using (PrinterSettingsControl c = new PrinterSettingsControl())
            {
                c.LoadFromPrinter(printer);
                PbPrinterSettings g = c.Settings;
                Assert.Equal(2, g.Copies);
                Assert.Equal(PbPrinterSettings.Resize.thumbnails, g.ResizeOption);
                Assert.Equal(PageRotation.rotate180, g.Rotation);
                Assert.Equal(PbPrinterSettings.PagesPrintOption.even, g.PagesOption);
                Assert.Equal("1-5", g.SelectedPages);
                Assert.Equal(PbPrinterSettings.Alignment.center, g.VertAlign);
                Assert.Equal(PbPrinterSettings.Resolutions.custom, g.Resolution);
                Assert.Equal(300, g.ResolutionX);
                // Exactly one watermark must come back, and it must keep its name.
                Assert.Equal("w", Assert.Single(g.Watermarks).Name);
            }
        }

        [Fact]
        public void SettingsUsageControlItemsMatchTheUsageNames()
        {
            PbPrinterSettingsUsage u = new PbPrinterSettingsUsage();
            // Only copies and watermarks get an explicit usage.
            u.SetUsage(PbPrinterSettingsUsage.SettingUsage.device, PbPrinterSettingsUsage.SettingType.copies);
            u.SetUsage(PbPrinterSettingsUsage.SettingUsage.printset, PbPrinterSettingsUsage.SettingType.watermarks);
            using (SettingsUsageControl c = new SettingsUsageControl())
            {
                c.Usage = u;
                PbPrinterSettingsUsage g = c.Usage;
                Assert.Equal(PbPrinterSettingsUsage.SettingUsage.device, g.GetUsage(PbPrinterSettingsUsage.SettingType.copies));
                Assert.Equal(PbPrinterSettingsUsage.SettingUsage.printset, g.GetUsage(PbPrinterSettingsUsage.SettingType.watermarks));
                // Rotation was never set, so it is expected to read back as printer.
                Assert.Equal(PbPrinterSettingsUsage.SettingUsage.printer, g.GetUsage(PbPrinterSettingsUsage.SettingType.rotation));
            }
        }
    }
}
