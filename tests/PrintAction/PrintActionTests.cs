using System;
using System.IO;
using System.Security;
using PrintServer.Core;
using renteBex.Actions;
using renteBex.Core;
using renteBex.Tests.Actions;
using renteBex.Tests.Core;
using renteBex.Tests.PrintServer;
using Xunit;

namespace renteBex.Tests.PrintAction
{
    /// <summary>
    /// The "QuickPrint / PrintServer" action (renteBex.Actions.AutoPrint2), loaded by ActionManager and run as the
    /// engine runs it: printing on the CUPS PDF printer "PDF" (cups-pdf writes each job as ~/PDF/*-job_N.pdf), or
    /// handing the file to the print server (PrintServer.Core's App, started here as its start program does). Shares
    /// the print server's process-wide App with tests/PrintServer, hence the same collection.
    /// </summary>
    [Collection("PrintServerApp")]
    public class PrintActionTests : IDisposable
    {
        const string Printer = CupsPdf.Printer;

        readonly string dir = TestUtil.NewTempDir();
        readonly string id = "pa" + Guid.NewGuid().ToString("N").Substring(0, 12);
        readonly ActionManager mgr = new ActionManager();
        readonly int lastJob = CupsPdf.LastCompletedJob();
        readonly DateTime start = DateTime.Now.AddSeconds(-2);

        public void Dispose()
        {
            App.StopProcessing();
            mgr.Dispose();
        }

        static string Definition(bool local, string folder)
        {
            return "<action><type>quickprint / printserver</type><enabled>true</enabled><displayname>QuickPrint</displayname>" +
                "<printer><name>" + Printer + "</name><folder-path>" + SecurityElement.Escape(folder) + "</folder-path>" +
                "<local-printer-name>" + Printer + "</local-printer-name><is-local-printing>" + (local ? "true" : "false") +
                "</is-local-printing></printer></action>";
        }

        /// <summary>The print server as its start program runs it (App.Init once per process), watching one folder.</summary>
        static void StartPrintServer(string folder, string archive, string error)
        {
            if (App.Settings == null)
                App.Init();
            App.StopProcessing();
            App.Settings.ArchiveFolder = archive;
            App.Settings.ErrorFolder = error;
            App.Settings.Folders.Clear();
            App.Settings.Folders.Add(new Folder() { Name = "PrintAction", Path = folder, PrintPrinterName = Printer });
            App.StartProcessing();
        }

        [Fact]
        public void LocalModePrintsOnTheLocalPrinter()
        {
            string file = TestPdf.Write(Path.Combine(dir, id + ".pdf"), "LOCAL PRINT");

            ActionContext ctx = EngineRun.Batch(mgr, Definition(true, ""), file, null);

            Assert.Empty(ctx.Errors);
            Assert.True(CupsPdf.WaitForPrinted(lastJob, start), "no cups-pdf output");
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void ServerModeHandsTheFileToThePrintServerWhichPrintsIt()
        {
            string watched = TestUtil.NewTempDir(), archive = TestUtil.NewTempDir(), error = TestUtil.NewTempDir();
            StartPrintServer(watched, archive, error);
            // the action's settings list the server's printers from the printers.pnames it writes at start
            Assert.Contains(File.ReadAllLines(Path.Combine(watched, "printers.pnames")), l => l.StartsWith(Printer + "\t"));
            string file = TestPdf.Write(Path.Combine(dir, id + ".pdf"), "SERVER PRINT");

            ActionContext ctx = EngineRun.Client(mgr, Definition(false, watched), file);

            Assert.Empty(ctx.Errors);
            Assert.True(File.Exists(file));
            // the copy in <folder>/renteBex is printed through its .pcf, archived, and the subfolder removed
            Assert.True(TestUtil.WaitFor(() => File.Exists(Path.Combine(archive, id + ".pdf")), 60000), "not archived");
            Assert.True(CupsPdf.WaitForPrinted(lastJob, start), "no cups-pdf output");
            Assert.True(TestUtil.WaitFor(() => !Directory.Exists(Path.Combine(watched, "renteBex")), 10000), "renteBex folder left");
            Assert.Empty(Directory.GetFiles(error));
        }

        [Fact]
        public void ServerModeWithMissingFolderFailsWithTheActionsError()
        {
            string file = TestPdf.Write(Path.Combine(dir, id + ".pdf"), "NO FOLDER");
            string missing = Path.Combine(dir, "gone");

            ActionContext ctx = EngineRun.Client(mgr, Definition(false, missing), file);

            ActionException err = Assert.Single(ctx.Errors);
            Assert.Equal("Folder does not exists", err.InnerException.Message);
            Assert.False(Directory.Exists(missing));
        }
    }
}
