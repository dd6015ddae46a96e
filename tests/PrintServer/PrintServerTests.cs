using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PrintServer.Core;
using Xunit;

namespace renteBex.Tests.PrintServer
{
    /// <summary>
    /// The print server's hot folders (App.StartProcessing) printing to the CUPS PDF printer "PDF" (.ci/run adds it
    /// before any test runs, so mono's printer list holds it): cups-pdf writes each job as "*-job_N.pdf" into ~/PDF,
    /// and a test waits for a job newer than those completed before it. The tests run one after another.
    /// </summary>
    [Collection("PrintServerApp")]
    public class PrintServerTests : IDisposable
    {
        static readonly object initLock = new object();
        static bool initialized = false;

        readonly string inDir, archiveDir, errorDir, id, printer = "PDF";
        readonly int lastJob;

        public PrintServerTests()
        {
            lock (initLock)
            {
                if (App.Settings == null)
                {
                    App.Init();
                    initialized = true;
                }
            }
            App.StopProcessing();

            id = "ps" + Guid.NewGuid().ToString("N").Substring(0, 12);
            inDir = TestUtil.NewTempDir();
            archiveDir = TestUtil.NewTempDir();
            errorDir = TestUtil.NewTempDir();
            App.Settings.ArchiveFolder = archiveDir;
            App.Settings.ErrorFolder = errorDir;
            App.Settings.Folders.Clear();

            lastJob = CompletedJobs().DefaultIfEmpty(0).Max();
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

        private static string CupsPdfDir
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "/root", "PDF"); }
        }

        private static string Run(string file, string args)
        {
            ProcessStartInfo si = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(si))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, file + " " + args + " failed");
                return output;
            }
        }

        private static void Lpadmin(string args)
        {
            Run("lpadmin", args);
        }

        /// <summary>The ids of the printer's completed jobs (lpstat lines like "PDF-12   root   6144   date").</summary>
        private int[] CompletedJobs()
        {
            return Run("lpstat", "-W completed -o " + printer).Split('\n')
                .Select(line => line.Split(' ')[0])
                .Where(job => job.StartsWith(printer + "-"))
                .Select(job => int.Parse(job.Substring(printer.Length + 1))).ToArray();
        }

        /// <summary>Waits until the queue has a new completed job and cups-pdf's output of that job is in ~/PDF.</summary>
        private bool WaitForPrinted()
        {
            return TestUtil.WaitFor(() => CompletedJobs().Any(job => job > lastJob && Directory.Exists(CupsPdfDir) &&
                Directory.GetFiles(CupsPdfDir).Any(f => f.EndsWith("-job_" + job + ".pdf"))), 60000);
        }

        [Fact]
        public void PdfDroppedIntoFolderIsPrintedAndArchived()
        {
            StartWithFolder(printer);
            Assert.Contains(File.ReadAllLines(Path.Combine(inDir, "printers.pnames")), l => l.StartsWith(printer + "\t"));

            MakePdf(Path.Combine(inDir, id + ".pdf"));

            Assert.True(TestUtil.WaitFor(() => File.Exists(Path.Combine(archiveDir, id + ".pdf")), 60000), "not archived");
            Assert.False(File.Exists(Path.Combine(inDir, id + ".pdf")));
            Assert.True(WaitForPrinted(), "no cups-pdf output");
        }

        [Fact]
        public void PcfPrintsTheFileItNamesOnItsPrinter()
        {
            StartWithFolder(printer);
            string job = Path.Combine(inDir, "job");
            Directory.CreateDirectory(job);
            MakePdf(Path.Combine(job, id + ".pdf"));
            string pcf = Path.Combine(TestUtil.NewTempDir(), "job.pcf");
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
                StartWithFolder(gone);
            }
            finally
            {
                Lpadmin("-x " + gone);
            }

            MakePdf(Path.Combine(inDir, id + ".pdf"));

            Assert.True(TestUtil.WaitFor(() => File.Exists(Path.Combine(errorDir, id + ".pdf")), 90000), "not moved to Error");
            Assert.False(File.Exists(Path.Combine(archiveDir, id + ".pdf")));
        }
    }
}
