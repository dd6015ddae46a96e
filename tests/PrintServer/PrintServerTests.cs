/*
 * Drives the print server's hot folders end to end. A PDF or a .pcf control file appears in a
 * watched folder, and the test waits for the file in the archive or error folder and for new
 * cups-pdf output. App is static and shared, so the constructor initialises it once, stops any
 * running processing, points archive and error at fresh folders and clears the folder list. Each
 * test then adds its one folder and starts processing, and Dispose stops it again.
 */
using System;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PrintServer.Core;
using Xunit;

namespace renteBex.Tests.PrintServer
{
    /// <summary>
    /// The print server's hot folders (App.StartProcessing) printing to the CUPS PDF printer (CupsPdf; added before
    /// any test runs, so mono's printer list holds it). The tests run one after another.
    /// </summary>
    [Collection("PrintServerApp")]
    public class PrintServerTests : IDisposable
    {
        /// <summary>
        /// Guards App.Init so it runs once per process even if constructors run at the same time.
        /// </summary>
        static readonly object initLock = new object();

        readonly string inDir, archiveDir, errorDir, id, printer = CupsPdf.Printer;
        /// <summary>
        /// The job number and time are taken before the test prints. CupsPdf.WaitForPrinted then
        /// counts only jobs completed later whose output was written since two seconds before
        /// construction.
        /// </summary>
        readonly int lastJob = CupsPdf.LastCompletedJob();
        readonly DateTime start = DateTime.Now.AddSeconds(-2);

        public PrintServerTests()
        {
            lock (initLock)
            {
                if (App.Settings == null)
                    App.Init();
            }
            // Processing is stopped before the settings change, so a folder left over from an
            // earlier test does not run with a half-changed setup.
            App.StopProcessing();

            id = "ps" + Guid.NewGuid().ToString("N").Substring(0, 12);
            inDir = TestUtil.NewTempDir();
            archiveDir = TestUtil.NewTempDir();
            errorDir = TestUtil.NewTempDir();
            App.Settings.ArchiveFolder = archiveDir;
            App.Settings.ErrorFolder = errorDir;
            App.Settings.Folders.Clear();
        }

        public void Dispose()
        {
            App.StopProcessing();
        }

        private void StartWithFolder(string printerName)
        {
            App.Settings.Folders.Add(new Folder() { Name = "Test", Path = inDir, PrintPrinterName = printerName });
            App.StartProcessing();
        }

        /// <summary>Writes a one-page PDF (a filled rectangle) and moves it to <paramref name="path"/> in one step.</summary>
        private static void MakePdf(string path)
        {
            // The PDF is saved in another folder and moved in, so the watched folder only ever
            // sees the finished file.
            string temp = Path.Combine(TestUtil.NewTempDir(), Path.GetFileName(path));
            using (PdfDocument doc = new PdfDocument())
            {
                PdfPage page = doc.AddPage();
                using (XGraphics g = XGraphics.FromPdfPage(page))
                    g.DrawRectangle(XBrushes.Black, 72, 72, 200, 100);
                doc.Save(temp);
            }
            File.Move(temp, path);
        }

        private static void Lpadmin(string args)
        {
            CupsPdf.Run("lpadmin", args);
        }

        private bool WaitForPrinted()
        {
            return CupsPdf.WaitForPrinted(lastJob, start);
        }

        [Fact]
        public void PdfDroppedIntoFolderIsPrintedAndArchived()
        {
            StartWithFolder(printer);
            // With the list created at start, printers.pnames holds a line beginning with the
            // printer's name and a tab.
            Assert.Contains(File.ReadAllLines(Path.Combine(inDir, "printers.pnames")), l => l.StartsWith(printer + "\t"));

            MakePdf(Path.Combine(inDir, id + ".pdf"));

            Assert.True(TestUtil.WaitFor(() => File.Exists(Path.Combine(archiveDir, id + ".pdf")), 60000), "not archived");
            Assert.False(File.Exists(Path.Combine(inDir, id + ".pdf")));
            Assert.True(WaitForPrinted(), "no cups-pdf output");
        }

        [Fact]
        public void PdfIsPrintedWhenThePrintersListIsNotCreatedAtStart()
        {
            // a queue added now, so no earlier start has put it into the printer lookup
            string fresh = id + "_new";
            // lpadmin -p adds the queue with the cups-pdf device and driver, and -E enables it.
            Lpadmin("-p " + fresh + " -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -E");
            // Reset in finally because App.Settings is shared with the other tests.
            App.Settings.CreatePrintersListAtStart = false;
            try
            {
                StartWithFolder(fresh);
                // With the list turned off, no printers.pnames is written, yet the file must still
                // be printed on a queue added after any earlier start.
                Assert.False(File.Exists(Path.Combine(inDir, "printers.pnames")));
                MakePdf(Path.Combine(inDir, id + ".pdf"));

                Assert.True(TestUtil.WaitFor(() => File.Exists(Path.Combine(archiveDir, id + ".pdf")), 60000), "not archived");
            }
            finally
            {
                App.Settings.CreatePrintersListAtStart = true;
                App.StopProcessing();
                Lpadmin("-x " + fresh);
            }
        }

        [Fact]
        public void PcfPrintsTheFileItNamesOnItsPrinter()
        {
            StartWithFolder(printer);
            string job = Path.Combine(inDir, "job");
            Directory.CreateDirectory(job);
            MakePdf(Path.Combine(job, id + ".pdf"));
            string pcf = Path.Combine(TestUtil.NewTempDir(), "job.pcf");
            // The control file names the PDF and the printer, tab-separated and ending in CRLF. It
            // is moved in after the PDF, so the PDF is already in place when the control file
            // appears.
            File.WriteAllText(pcf, id + ".pdf\t" + printer + "\r\n");
            File.Move(pcf, Path.Combine(job, "job.pcf"));

            Assert.True(TestUtil.WaitFor(() => File.Exists(Path.Combine(archiveDir, id + ".pdf")), 60000), "not archived");
            Assert.True(WaitForPrinted(), "no cups-pdf output");
            // the control file and then its emptied subfolder are removed
            Assert.True(TestUtil.WaitFor(() => !Directory.Exists(job), 10000), "job folder left");
        }

        [Fact]
        public void FileForPrinterThatIsGoneGoesToError()
        {
            // a queue listed when processing starts and removed before the file comes
            string gone = id + "_gone";
            Lpadmin("-p " + gone + " -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd -E");
            try
            {
                // The queue exists while processing starts, and is deleted right after whether or
                // not the start succeeded.
                StartWithFolder(gone);
            }
            finally
            {
                Lpadmin("-x " + gone);
            }

            MakePdf(Path.Combine(inDir, id + ".pdf"));

            // A longer 90 s wait; the file must end up in the error folder and not in the archive.
            Assert.True(TestUtil.WaitFor(() => File.Exists(Path.Combine(errorDir, id + ".pdf")), 90000), "not moved to Error");
            Assert.False(File.Exists(Path.Combine(archiveDir, id + ".pdf")));
        }
    }
}
