/*
 * Prints through PbView to the CUPS queue PDF and finds the result among the files cups-pdf
 * writes, by page count and an A5 page width. One test prints chosen pages and copies from an open
 * document. Two tests run a PbPrintBunch hot folder: one prints with the set's copies and paper
 * and moves the file under a counter name, and in the other the move fails, which ends the bunch
 * and leaves the input file.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using global::PbView;
using global::PbView.PbPrint;
using PdfSharp.Pdf.IO;
using Xunit;

namespace renteBex.Tests.PbView
{
    /// <summary>
    /// Printing through PbPrinters / PbPrinter to the CUPS queue "PDF" (cups-pdf writes each job as a
    /// PDF into ~/PDF; .ci/run starts cupsd and adds the queue).
    /// </summary>
    [Collection("PbView")]
    public class PbViewPrintTests
    {
        static string OutDir
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF"); }
        }

        /// <summary>Waits for a new cups-pdf output with the wanted page count (other jobs may land too).</summary>
        static string WaitForJob(HashSet<string> before, int pages)
        {
            string found = null;
            // Polls the check below for up to 60000 ms; found holds the first new file that
            // matches.
            TestUtil.WaitFor(() =>
            {
                if (!Directory.Exists(OutDir))
                    return false;
                // Files in before existed ahead of this test and are skipped.
                foreach (string f in Directory.GetFiles(OutDir, "*.pdf").Where(f => !before.Contains(f)))
                {
                    try
                    {
                        // A file cups-pdf is still writing may fail to open, and the catch skips
                        // it until a later poll. The width check expects A5: 583 hundredths of an
                        // inch is 5.83 in, and 5.83 x 72 gives about 420 pt, with 3 pt allowed
                        // either way.
                        using (var doc = PdfReader.Open(f, PdfDocumentOpenMode.Import))
                            if (doc.PageCount == pages && Math.Abs(doc.Pages[0].Width.Point - 420) < 3)
                            {
                                found = f;
                                return true;
                            }
                    }
                    catch
                    {
                        // still being written
                    }
                }
                return false;
            }, 60000);
            return found;
        }

        [Fact]
        public void PrintsChosenPagesAndCopiesToTheCupsPdfPrinter()
        {
            Assert.Contains("PDF", PbPrinters.GetPrinters());
            string pdf = PbViewTestPdf.Make(TestUtil.NewTempDir(), PbViewTestPdf.A4, PbViewTestPdf.A4, PbViewTestPdf.A4);
            // A snapshot of earlier outputs, so WaitForJob looks only at files written after this
            // point.
            HashSet<string> before = new HashSet<string>(Directory.Exists(OutDir) ? Directory.GetFiles(OutDir) : new string[0]);
            using (PbViewDoc doc = new PbViewDoc())
            {
                Assert.True(doc.OpenDocument(pdf));
                PbPrinter printer = doc.Printers.GetPrinter("PDF");
                printer.Selected = true;
                // Pages are given 1-based and separated by ';'; PrintingPage reports the two
                // rendered pages as 0 and 1 below.
                printer.PbSettings.SelectedPages = "1;3";
                printer.PbSettings.Copies = 2;
                printer.PbSettings.Collate = true;
                printer.PbSettings.ResizeOption = PbPrinterSettings.Resize.fit;
                // PaperSize is in hundredths of an inch: 583 x 827 is 5.83 x 8.27 in, the A5 size.
                printer.PbSettings.PaperSize = new PaperSize("A5", 583, 827);
                List<int> printed = new List<int>();
                doc.PrintingPage += e => printed.Add(e.Crt);
                doc.Printers.PrintPDF();
                // Two pages rendered once each; CUPS makes the copies.
                Assert.Equal(new[] { 0, 1 }, printed);
                doc.CloseDocument();
            }
            // 2 pages x 2 copies on A5 (420 pt wide).
            Assert.NotNull(WaitForJob(before, 4));
        }
    
        [Fact]
        public void HotFolderPrintsWithTheSetsSettingsAndMovesTheFile()
        {
            Assert.Contains("PDF", PbPrinters.GetPrinters());
            string inDir = TestUtil.NewTempDir();
            string outDir = TestUtil.NewTempDir();
            string pdf = PbViewTestPdf.Make(inDir, PbViewTestPdf.A4, PbViewTestPdf.A4);
            string name = Path.GetFileName(pdf);
            // A file already named like the input sits in the output folder, to check that the
            // move does not overwrite it.
            File.WriteAllText(Path.Combine(outDir, name), "older");
            HashSet<string> before = new HashSet<string>(Directory.Exists(OutDir) ? Directory.GetFiles(OutDir) : new string[0]);

            PbPrintBunch bunch = new PbPrintBunch();
            PbFolder folder = bunch.AddFolder("hot", inDir, outDir, PbFolder.OutputOptions.counter, PbPrintSet.Priorities.normal, false, "", true);
            // The printer takes copies and paper from the set, the rest from its own settings.
            folder.PbSettings.Copies = 3;
            folder.PbSettings.PaperSize = new PaperSize("A5", 583, 827);
            PbPrinter printer = folder.Printers.GetPrinter("PDF");
            printer.Selected = true;
            printer.PbSettings.Copies = 1;
            printer.PbSettings.ResizeOption = PbPrinterSettings.Resize.fit;
            // With copies taken from the set, 3 copies of 2 pages give the 6 pages WaitForJob
            // waits for below.
            printer.SettingsUsage.SetUsage(PbPrinterSettingsUsage.SettingUsage.printset, PbPrinterSettingsUsage.SettingType.copies);
            printer.SettingsUsage.SetUsage(PbPrinterSettingsUsage.SettingUsage.printset, PbPrinterSettingsUsage.SettingType.paperSize);
            bunch.Start();
            try
            {
                // The input file disappears once it has been printed and moved.
                Assert.True(TestUtil.WaitFor(() => !File.Exists(pdf), 30000));
            }
            finally
            {
                // Stop runs in finally so the bunch is stopped even when the wait fails.
                bunch.Stop();
            }
            // An older file of that name stays; the printed one gets a counter.
            Assert.Equal("older", File.ReadAllText(Path.Combine(outDir, name)));
            // The counter is added to the name as .0001 before the extension.
            Assert.True(File.Exists(Path.Combine(outDir, Path.GetFileNameWithoutExtension(name) + ".0001.pdf")));
            Assert.NotNull(WaitForJob(before, 6));
        }

        [Fact]
        public void HotFolderWhoseFileCannotBeMovedEndsAndStopReturns()
        {
            string inDir = TestUtil.NewTempDir();
            string pdf = PbViewTestPdf.Make(inDir, PbViewTestPdf.A4);
            string blocker = Path.Combine(TestUtil.NewTempDir(), "file");
            File.WriteAllText(blocker, "x");

            PbPrintBunch bunch = new PbPrintBunch();
            // The output folder lies under a file, so moving the printed file throws.
            bunch.AddFolder("bad", inDir, Path.Combine(blocker, "out"), PbFolder.OutputOptions.counter, PbPrintSet.Priorities.normal, false, "", true);
            bunch.Start();
            // The failed move ends the bunch: IsStarted turns false without a call to Stop, and
            // Stop afterwards still returns.
            Assert.True(TestUtil.WaitFor(() => !bunch.IsStarted, 30000));
            bunch.Stop();
            // The input file was not moved, so it is still in the input folder.
            Assert.True(File.Exists(pdf));
        }
    }
}
