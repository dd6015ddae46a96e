/*
 * Drives the process-wide engine that CoreFixture starts from the config file it writes. The tests
 * first check what start-up read from that file: actions, the single watched folder, client
 * actions, stationeries and template variables. They then move PDFs into the watched folder and
 * poll until the file shows up in the archive or error subfolder, and they exercise the file
 * queue. The tests share the fixture's collection, so none runs beside another while each changes
 * the same singleton. BatchTextTests and TaskSchedulerTests are outside that collection and use no
 * fixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using renteBex.Actions;
using renteBex.Actions.Security;
using renteBex.Actions.Stationery;
using renteBex.Core;
using Xunit;

namespace renteBex.Tests.Core
{
    /// <summary>
    /// The engine as Application.Current starts it from the fixture's config file.
    /// </summary>
    [Collection(CoreFixture.Name)]
    public class ApplicationTests
    {
        /// <summary>
        /// The fixture shared by the whole collection; its folder paths are the ones written into
        /// the config the engine read.
        /// </summary>
        readonly CoreFixture fx;

        public ApplicationTests(CoreFixture fx)
        {
            this.fx = fx;
        }

        [Fact]
        public void StartUpReadsWatchedFoldersClientActionsAndPlugIns()
        {
            // Application.Current is the engine the fixture reinitialized, so every expected value
            // below comes from the fixture's config.
            Application app = Application.Current;

            // The first lookup uses the lower-case key that the config's type elements use, the
            // second a plug-in's name; both must be known after start-up.
            Assert.NotNull(app.ActionManager.FindByName("security"));
            Assert.NotNull(app.ActionManager.FindByName("QuickPrint / PrintServer"));

            // The config holds exactly one folder element, named Invoices.
            Assert.Equal(1, app.Folders.Count);
            renteBexFolder folder = app.Folders[0];
            Assert.Equal("Invoices", folder.Name);
            Assert.Equal(fx.InFolder, folder.FolderPath);
            // The folder's first action is built from its security element, so it carries that
            // element's user password and permit-print false.
            SecurityAction action = Assert.IsType<SecurityAction>(folder.Actions[0]);
            Assert.Equal("folder-pw", action.UserPassword);
            Assert.False(action.PermitPrint);

            // The action-list in the config has one security action with enabled false, so exactly
            // one client action is expected, and it is off.
            IAction clientAction = Assert.Single(app.ClientActions.ToArray());
            Assert.Equal("Security", clientAction.Name);
            Assert.False(clientAction.Enabled);
        }

        [Fact]
        public void StationeriesAreFormsWithTheirColourBwAndLogoVariants()
        {
            StationeryCollection stats = Application.Current.Stationeries;

            // The folder holds Letter.pdf, Memo_02.pdf, Memo_03.pdf and Invoice.pmdx; a count of 2
            // means the template is no stationery and both Memo files make up one entry.
            Assert.Equal(2, stats.Count);
            // Looked up in lower case while the file on disk is Letter.pdf.
            Stationery letter = stats.FindByName("letter");
            Assert.True(letter.FileExists);
            Assert.False(letter.HasColor);

            // Memo has only its _02 (colour) and _03 (b/w) files: it is kept, set to its first variant.
            Stationery memo = stats.FindByName("Memo");
            Assert.True(memo.SubtypesOnly);
            Assert.Equal("color", memo.Subtype);
            Assert.True(memo.HasBW);
            // With Subtype "color", the path resolves to the _02 file.
            Assert.Equal(Path.Combine(fx.StationeryFolder, "Memo_02.pdf"), memo.GetPathForStationery());
        }

        [Fact]
        public void VariableNamesComeFromTheTemplatesInTheStationeryFolder()
        {
            // The fixture's Invoice.pmdx declares the fields Total and Customer; they are expected
            // with the "ExtrVar." prefix.
            string[] names = Application.Current.GetVariableNames();

            Assert.Contains("ExtrVar.Total", names);
            Assert.Contains("ExtrVar.Customer", names);
        }

        [Fact]
        public void ReadOnlyCustomConfigFileIsNeverSaved()
        {
            Application app = Application.Current;
            // Snapshot of the file, so the read-only save can be compared text for text.
            string before = File.ReadAllText(fx.ConfigFile);
            try
            {
                // With the flag set, SaveConfig must leave the file as it was, although the server
                // was changed in memory.
                Application.CustomConfigFileReadOnly = true;
                app.Config.SmtpServer = "127.0.0.1";
                app.SaveConfig();
                Assert.Equal(before, File.ReadAllText(fx.ConfigFile));

                // Once the flag is cleared, the same in-memory change must reach the file as an
                // smtp-server element.
                Application.CustomConfigFileReadOnly = false;
                app.SaveConfig();
                Assert.Contains("<smtp-server>127.0.0.1</smtp-server>", File.ReadAllText(fx.ConfigFile));
            }
            finally
            {
                // Restores the flag and the server so later tests on the shared singleton start
                // from the fixture's values.
                Application.CustomConfigFileReadOnly = false;
                app.Config.SmtpServer = "";
            }
        }

        [Fact]
        public void PdfDroppedIntoWatchedFolderGetsTheFolderActionsAndIsArchived()
        {
            // A GUID in the name keeps each drop distinct in the shared in and archive folders.
            string name = "plain_" + Guid.NewGuid().ToString("N") + ".pdf";
            Drop(TestPdf.Write(Path.Combine(fx.Root, name), "page one", "page two"), name);

            // The archive path is the folder's archive folder plus a subfolder named after the
            // watched folder, Invoices.
            string archived = Path.Combine(Path.Combine(fx.ArchiveFolder, "Invoices"), name);
            // Waits up to 60 s for both conditions: the file is archived, and it is gone from the
            // watched folder.
            Assert.True(TestUtil.WaitFor(() => File.Exists(archived) && !File.Exists(Path.Combine(fx.InFolder, name)), 60000));

            // The folder's Security action encrypted it: no opening without the user password.
            Assert.Throws<PdfReaderException>(() => PdfReader.Open(archived, PdfDocumentOpenMode.Import).Dispose());
            // The user password from the config opens it, and both pages are still there.
            using (PdfDocument doc = PdfReader.Open(archived, "folder-pw", PdfDocumentOpenMode.Import))
                Assert.Equal(2, doc.PageCount);
        }

        [Fact]
        public void FoldersRemovedWhileProcessingLeaveTheOthersProcessed()
        {
            // Processing must already run before the extra folders join the list.
            fx.StartProcessing();
            renteBexFolderCollection folders = Application.Current.Folders;
            // CreateElement does not add to the list; both are added, so the loop sees three
            // folders.
            renteBexFolder[] extra = { folders.CreateElement(), folders.CreateElement() };
            foreach (renteBexFolder f in extra)
                folders.Add(f);
            // After the first file the loop waits before it visits the next folder; the extra folders
            // go meanwhile, so that next folder is past the end of the list.
            EventHandler<BatchProcessorEventArgs> removeExtra = (s, e) =>
            {
                // Each EndFileProcess schedules the removal 50 ms later on the thread pool, so it
                // lands while the loop waits before the next folder.
                if (e.Type == BatchProcessorEventType.EndFileProcess)
                    System.Threading.Tasks.Task.Delay(50).ContinueWith(t => { foreach (renteBexFolder f in extra) folders.Remove(f); });
            };
            Application.Current.BatchProcessor.BatchProcessorEvent += removeExtra;
            try
            {
                // The second file checks that the loop still processes the remaining folder after
                // the list shrank under it.
                foreach (string step in new[] { "first_", "second_" })
                {
                    string name = step + Guid.NewGuid().ToString("N") + ".pdf";
                    Drop(TestPdf.Write(Path.Combine(fx.Root, name), "page one"), name);
                    string archived = Path.Combine(Path.Combine(fx.ArchiveFolder, "Invoices"), name);
                    Assert.True(TestUtil.WaitFor(() => File.Exists(archived), 30000), name + " is not processed");
                    // Waits for the removal before the next drop, so the second file arrives after
                    // the shrink.
                    Assert.True(TestUtil.WaitFor(() => !folders.Contains(extra[0]), 5000));
                }
            }
            finally
            {
                // Unsubscribes and removes the extras even when an assertion failed, so they don't
                // outlive this test.
                Application.Current.BatchProcessor.BatchProcessorEvent -= removeExtra;
                foreach (renteBexFolder f in extra)
                    folders.Remove(f);
            }
        }

        [Fact]
        public void BrokenFileGoesToTheErrorFolderWithItsLog()
        {
            string name = "broken_" + Guid.NewGuid().ToString("N") + ".pdf";
            string src = Path.Combine(fx.Root, name);
            // Plain text under a .pdf name, so processing of it fails.
            File.WriteAllText(src, "this is no PDF");
            Drop(src, name);

            string errFolder = Path.Combine(fx.ErrorFolder, "Invoices");
            // The log sits beside the failed file in the error subfolder, with the same name and a
            // .log extension.
            string log = Path.Combine(errFolder, Path.ChangeExtension(name, ".log"));
            Assert.True(TestUtil.WaitFor(() => File.Exists(log) && !File.Exists(Path.Combine(fx.InFolder, name)), 60000));
            Assert.True(File.Exists(Path.Combine(errFolder, name)));
            Assert.Contains("Failed to process file", File.ReadAllText(log));
            // A failed file must not also reach the archive.
            Assert.False(File.Exists(Path.Combine(Path.Combine(fx.ArchiveFolder, "Invoices"), name)));
        }

        [Fact]
        public void BatchEmbeddedInThePdfRunsItsActionsInsteadOfTheFolderActions()
        {
            string name = "batch_" + Guid.NewGuid().ToString("N") + ".pdf";
            // The batch XML is the text of the second page; its security action sets its own user
            // password.
            string batch = "<batch><group><action><type>security</type><user-password>batch-pw</user-password></action></group></batch>";
            Drop(TestPdf.Write(Path.Combine(fx.Root, name), "the letter", batch), name);

            string archived = Path.Combine(Path.Combine(fx.ArchiveFolder, "Invoices"), name);
            Assert.True(TestUtil.WaitFor(() => File.Exists(archived) && !File.Exists(Path.Combine(fx.InFolder, name)), 60000));

            // The folder's password no longer opens the file, so the folder's Security action did
            // not run on it.
            Assert.Throws<PdfReaderException>(() => PdfReader.Open(archived, "folder-pw", PdfDocumentOpenMode.Import).Dispose());
            using (PdfDocument doc = PdfReader.Open(archived, "batch-pw", PdfDocumentOpenMode.Import))
                Assert.Equal(1, doc.PageCount); // the batch page is taken out
            // A .xml file with the archived file's base name is expected beside it.
            Assert.True(File.Exists(Path.ChangeExtension(archived, ".xml")));
        }

        [Fact]
        public void SignActionOfABatchSignsTheFileBeforeItIsArchived()
        {
            renteBex.Tests.Sign.SignTestSupport.AllowActionLog();
            using (var cert = new renteBex.Tests.Sign.TestCertificate())
            {
                string name = "sign_" + Guid.NewGuid().ToString("N") + ".pdf";
                // The certificate is named by its subject name, and an invisible signature field
                // is placed on page 1 at 10,10, size 50×20.
                string batch = "<batch><group><action><type>sign</type><certificate>" + cert.Name +
                    "</certificate><page>1</page><x>10</x><y>10</y><w>50</w><h>20</h><visible>False</visible></action></group></batch>";
                Drop(TestPdf.Write(Path.Combine(fx.Root, name), "the contract", batch), name);

                string archived = Path.Combine(Path.Combine(fx.ArchiveFolder, "Invoices"), name);
                Assert.True(TestUtil.WaitFor(() => File.Exists(archived) && !File.Exists(Path.Combine(fx.InFolder, name)), 60000));
                // The archived file must carry a signature that verifies against the test
                // certificate.
                renteBex.Tests.Sign.SignTestSupport.AssertSignatureVerifies(archived, cert.BcCertificate);
            }
        }

        [Fact]
        public void QueueKeepsTheImportedFilesInOrderAndMergesThem()
        {
            FileQueue q = Application.Current.Q;
            string dir = TestUtil.NewTempDir();
            // Page widths of 300, 400 and 500 points tell the files apart after the merge.
            string a = TestPdf.Write(Path.Combine(dir, "a.pdf"), new float[] { 300 }, new[] { "a" });
            string b = TestPdf.Write(Path.Combine(dir, "b.pdf"), new float[] { 400 }, new[] { "b" });
            string c = TestPdf.Write(Path.Combine(dir, "c.pdf"), new float[] { 500 }, new[] { "c" });

            q.Import(a, false);
            q.Import(b, false);
            FileQueueItem itemC = q.Import(c, false);
            // MoveUp returns the new index: c goes from 2 to 1.
            Assert.Equal(1, q.MoveUp(itemC));
            Assert.Equal(new[] { "a", "c", "b" }, q.Select(i => i.DisplayName).ToArray());
            // the last item does not move down, nor the first up, and neither leaves the queue
            q.MoveDown(q[2]);
            q.MoveUp(q[0]);
            Assert.Equal(new[] { "a", "c", "b" }, q.Select(i => i.DisplayName).ToArray());
            Assert.True(File.Exists(a)); // imported as copies
            // The queue order is also persisted in its settings file, one DisplayName element per
            // item.
            Assert.Contains("<DisplayName>c</DisplayName>", File.ReadAllText(q.QueueSettingsFile));

            string first;
            // The out value is the display name of the first queued item.
            string merged = q.MergeQueue("merged", true, out first);
            try
            {
                Assert.Equal("a", first);
                using (PdfDocument doc = PdfReader.Open(merged, PdfDocumentOpenMode.Import))
                    Assert.Equal(new[] { 300, 500, 400 }, doc.Pages.Cast<PdfPage>().Select(p => (int)Math.Round(p.Width.Point)).ToArray());
                // The merge empties the queue and deletes its PDF copies.
                Assert.Equal(0, q.Count);
                Assert.Empty(Directory.GetFiles(q.QueueFolder, "*.pdf"));
            }
            finally
            {
                // The merged file lies outside the queue folder, so the test removes it itself.
                File.Delete(merged);
            }
        }

        /// <summary>Moves a finished file into the watched folder, so it never shows up half written.</summary>
        void Drop(string path, string name)
        {
            // StartProcessing returns at once once the loop runs, so only the first drop starts
            // it.
            fx.StartProcessing();
            // A move within the temp root makes the file appear whole in the watched folder.
            File.Move(path, Path.Combine(fx.InFolder, name));
        }
    }

    /// <summary>
    /// The variable extraction is static and reads only the given file, so it needs no engine
    /// fixture.
    /// </summary>
    public class BatchTextTests
    {
        [Fact]
        public void VariablesBetweenTheMarkersOfThePdfTextAreRead()
        {
            string pdf = TestPdf.Write(Path.Combine(TestUtil.NewTempDir(), "vars.pdf"),
                "Dear customer", "@@BEGIN_VAR@@Name{Alice}@@Total{12.50}@@END_VAR@@");

            int start, end;
            Dictionary<string, string> vars = Application.ExtractVariablesFromPdf(pdf, out start, out end);

            Assert.Equal("Alice", vars["Name"]);
            Assert.Equal("12.50", vars["Total"]);
            // Both markers are on the second page, so start and end are both 2.
            Assert.Equal(2, start);
            Assert.Equal(2, end);
        }
    }

    public class TaskSchedulerTests
    {
        [Fact]
        public void RepeatingTaskWithTheDefaultIntervalStartsWithoutHanging()
        {
            // The interval is left at its default; the start date lies an hour in the past, so
            // repeats are already due.
            TaskScheduler.Task task = new TaskScheduler.Task();
            task.Repeat = TaskScheduler.RepeatTask.Minutely;
            task.StartDate = DateTime.Now.AddHours(-1);

            // Runs Start on a background thread so a hang cannot keep the test process alive; the
            // join waits 10 s.
            System.Threading.Thread start = new System.Threading.Thread(task.Start) { IsBackground = true };
            start.Start();

            Assert.True(start.Join(10000), "Task.Start hangs");
            // Start is expected to leave the task closed.
            Assert.True(task.Closed);
        }
    }
}
