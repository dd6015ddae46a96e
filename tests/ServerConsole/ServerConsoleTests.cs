/*
 * Drives the server console in-process, as a user would, against an engine configured fresh for
 * each test. Each test writes its own config under a new temp root and restarts the shared engine
 * in server mode on it. It then builds the form on a dedicated STA thread and reaches it only
 * through Invoke and BeginInvoke. Helpers read private controls by reflection, wait for buttons to
 * enable and dialogs to appear, and answer them. Every test calls StartServerEngine before
 * StartConsole. Dispose tears down the UI thread, stops the batch processor and returns the engine
 * to the fixture's config, in that order.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using renteBex.Core;
using renteBex.Tests.Core;
using renteBex.Tests.CoreUI;
using renteBex.UI;
using Xunit;
using Application = renteBex.Core.Application;

namespace renteBex.Tests.ServerConsole
{
    /// <summary>
    /// The server console (MainFormServer, `renteBex.UI.exe /server`) driven as a user drives it: the engine in
    /// server mode on a config file of the test's own, the form on a thread with a message loop, its toolbar
    /// buttons clicked, FolderForm filled in and the question boxes answered. Shares the engine's collection
    /// and puts CoreFixture's engine back afterwards.
    /// </summary>
    [Collection(CoreFixture.Name)]
    public class ServerConsoleTests : IDisposable
    {
        /// <summary>
        /// Kept only so Dispose can point the engine back at the fixture's config file.
        /// </summary>
        readonly CoreFixture fixture;
        /// <summary>
        /// A new temp folder for every test, because xUnit builds a new instance per fact; the
        /// config, watched folders and log all live under it.
        /// </summary>
        readonly string root;
        readonly string config;
        readonly string inFolder;
        readonly string archiveFolder;
        readonly string errorFolder;
        /// <summary>
        /// Set by StartConsole; it stays null when a test fails before the console starts, and
        /// Dispose then skips the UI teardown.
        /// </summary>
        Thread uiThread;
        MainFormServer form;

        public ServerConsoleTests(CoreFixture fixture)
        {
            this.fixture = fixture;
            root = TestUtil.NewTempDir();
            config = Path.Combine(root, "renteBex.xml");
            inFolder = Dir("In");
            archiveFolder = Dir("Archive");
            errorFolder = Dir("Error");
        }

        /// <summary>
        /// Directory.CreateDirectory does nothing for an existing folder, so calling Dir twice with
        /// one name returns the same path without error.
        /// </summary>
        string Dir(string name)
        {
            string d = Path.Combine(root, name);
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>The engine as Program.Main starts it with /server /configfile=..., folders given as XML.</summary>
        void StartServerEngine(string foldersXml)
        {
            // Only the stationery path is escaped here; foldersXml is inserted as given, so
            // callers must escape their own paths inside it.
            File.WriteAllText(config, "<configuration><general><stationeryfolder>" + SecurityElement.Escape(Dir("Stationeries")) +
                "</stationeryfolder><copydefstat>true</copydefstat><migrate-stat>false</migrate-stat></general><folders><folders>" +
                foldersXml + "</folders></folders></configuration>");
            // These static settings are read by Reinitialize, so all three must be set before it;
            // the engine then reloads from this test's file.
            Application.IsClient = false;
            Application.CustomConfigFile = config;
            Application.CustomConfigFileReadOnly = false;
            Application.Reinitialize();
        }

        /// <summary>MainFormServer on its own STA thread with a message loop, started as renteBexContext starts it.</summary>
        void StartConsole()
        {
            // Signalled only after FirstStart returns, so the test thread never touches a
            // half-built form. Application.Run has no main form, so the loop runs until ExitThread
            // in Dispose.
            ManualResetEvent ready = new ManualResetEvent(false);
            uiThread = new Thread(() =>
            {
                form = new MainFormServer();
                form.FirstStart();
                ready.Set();
                System.Windows.Forms.Application.Run();
            });
            // WinForms needs a single-threaded apartment, which can only be set before Start;
            // being a background thread, a stuck loop cannot keep the test process alive.
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            Assert.True(ready.WaitOne(30000));
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field shows up as a
        /// NullReferenceException rather than as an assertion.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Invoke runs the delegate on the UI thread and blocks until it returns, so control
        /// properties are read where WinForms allows it.
        /// </summary>
        T OnUi<T>(Func<T> f)
        {
            return (T)form.Invoke(f);
        }

        /// <summary>Clicks a toolbar button or menu item of the console once the console has enabled it.</summary>
        void Click(string item)
        {
            ToolStripItem button = Field<ToolStripItem>(form, item);
            // CallEnableButtons makes the form recompute button state before Enabled is read, so
            // the poll does not depend on the console's own refresh.
            Assert.True(TestUtil.WaitFor(() => OnUi(() => { form.CallEnableButtons(); return button.Enabled; }), 10000), item + " stays disabled");
            // BeginInvoke, not Invoke: a click that opens a modal dialog would block Invoke until
            // the dialog closed, leaving no thread free to answer it.
            form.BeginInvoke((MethodInvoker)button.PerformClick);
        }

        /// <summary>
        /// Polls the open forms for up to 20 s and returns the first match. It requires a created
        /// handle and visibility, so that the caller's Invoke on the result can work.
        /// </summary>
        static T WaitForForm<T>(Func<Form, bool> match) where T : Form
        {
            T found = null;
            Assert.True(TestUtil.WaitFor(() =>
            {
                foreach (Form f in Dialogs.OpenForms())
                    if (match(f) && f.IsHandleCreated && f.Visible)
                    {
                        found = (T)f;
                        return true;
                    }
                return false;
            }, 20000), typeof(T).Name + " did not open");
            return found;
        }

        /// <summary>Answers the question box that is open now with its button, as a user does.</summary>
        static void Answer(string buttonText)
        {
            // Matches by type name, so it picks whichever open form's type name contains
            // "MessageBox"; each test has at most one such box open at a time.
            Form box = WaitForForm<Form>(f => f.GetType().Name.Contains("MessageBox"));
            box.Invoke((MethodInvoker)delegate { Dialogs.Click(box, buttonText); });
            // Waiting for the box to close means the next step sees the state after the answer,
            // not before it.
            Assert.True(TestUtil.WaitFor(() => !Array.Exists(Dialogs.OpenForms(), f => f == box), 10000));
        }

        /// <summary>Fills the open FolderForm's folder page and presses OK.</summary>
        static void FillFolderForm(string name, string input, string archive, string error)
        {
            // With input null only the name is set, so an edit keeps the paths the form loaded
            // from the existing folder.
            FolderForm frm = WaitForForm<FolderForm>(f => f is FolderForm);
            frm.Invoke((MethodInvoker)delegate
            {
                Field<TextBox>(frm, "txtFolderName").Text = name;
                if (input != null)
                {
                    Field<TextBox>(frm, "txtFolderPath").Text = input;
                    Field<TextBox>(frm, "txtArchiveFolder").Text = archive;
                    Field<TextBox>(frm, "txtErrorFolder").Text = error;
                }
                Field<Button>(frm, "btnOk").PerformClick();
            });
            // Closing shows OK was accepted; a validation failure would keep the form open and
            // fail here after 10 s.
            Assert.True(TestUtil.WaitFor(() => !Array.Exists(Dialogs.OpenForms(), f => f == frm), 10000), "FolderForm stays open");
        }

        /// <summary>
        /// Rereads the file on every call, so the WaitFor polls below see the save whenever it
        /// happens.
        /// </summary>
        string SavedConfig()
        {
            return File.ReadAllText(config);
        }

        [Fact]
        public void FolderListAddEditRemoveThroughFolderFormIsSavedInTheConfig()
        {
            // An empty folder list, so the added folder is the grid's only row.
            StartServerEngine("");
            StartConsole();
            DataGridView grid = Field<DataGridView>(form, "gridFolders");

            Click("btnAddFolder");
            FillFolderForm("Invoices", inFolder, archiveFolder, errorFolder);
            Assert.True(TestUtil.WaitFor(() => SavedConfig().Contains("<name>Invoices</name>")), "added folder not saved");
            // The path is escaped the same way the config writer escapes it, so the substring
            // check matches paths with XML special characters.
            Assert.Contains("<folderpath>" + SecurityElement.Escape(inFolder) + "</folderpath>", SavedConfig());
            Assert.Equal(1, OnUi(() => grid.Rows.Count));
            // The status bar count follows the grid: one added folder gives "Folders: 1".
            Assert.Equal("Folders: 1", OnUi(() => Field<ToolStripItem>(form, "labelFolders").Text));

            // Edit and remove act on the selected row.
            form.Invoke((MethodInvoker)delegate { grid.CurrentCell = grid.Rows[0].Cells[1]; grid.Rows[0].Selected = true; });
            Click("btnEditFolder");
            // Only the name changes; the saved config must lose "Invoices" and the engine's
            // in-memory list must show "Orders".
            FillFolderForm("Orders", null, null, null);
            Assert.True(TestUtil.WaitFor(() => SavedConfig().Contains("<name>Orders</name>")), "edited name not saved");
            Assert.DoesNotContain("<name>Invoices</name>", SavedConfig());
            Assert.Equal("Orders", Application.Current.Folders[0].Name);

            Click("btnRemoveFolder");
            // Removal asks for confirmation; "Yes" must empty the config, the engine's list and
            // the grid.
            Answer("Yes");
            Assert.True(TestUtil.WaitFor(() => !SavedConfig().Contains("<folderpath>")), "removed folder still saved");
            Assert.Equal(0, Application.Current.Folders.Count);
            Assert.Equal(0, OnUi(() => grid.Rows.Count));
        }

        [Fact]
        public void StartProcessesADroppedPdfInProcessAndTheStatusBarNamesTheFile()
        {
            // Run (a program that takes 3 s, so the status bar can be read while the file is processed),
            // then Metadata.
            StartServerEngine(
                "<folder><folderpath>" + SecurityElement.Escape(inFolder) + "</folderpath><errorfolder>" + SecurityElement.Escape(errorFolder) +
                "</errorfolder><archivefolder>" + SecurityElement.Escape(archiveFolder) + "</archivefolder><enabled>true</enabled><name>Invoices</name>" +
                "<afterprocessed>1</afterprocessed><aftererror>1</aftererror><pdffiles>true</pdffiles><actions>" +
                "<action><type>run</type><enabled>true</enabled><file>/bin/sleep</file><shellexec>false</shellexec><commandline>3</commandline>" +
                "<wait>true</wait><interactive>false</interactive><timeout>30</timeout></action>" +
                "<action><type>metadata</type><enabled>true</enabled><meta-title>Server console</meta-title></action></actions></folder>");
            StartConsole();
            // labelCurrentFile shows the file being processed and is empty when idle.
            ToolStripItem current = Field<ToolStripItem>(form, "labelCurrentFile");

            Click("btnStart");
            // The batch processor must be running before the file arrives, or the drop could go
            // unseen.
            Assert.True(TestUtil.WaitFor(() => Application.Current.BatchProcessor.IsStarted, 10000));
            // Written outside the watched folder and moved in, so the watcher never sees a partly
            // written PDF.
            string pdf = TestPdf.Write(Path.Combine(root, "invoice.pdf"), "Invoice 42");
            File.Move(pdf, Path.Combine(inFolder, "invoice.pdf"));

            // The 3 s sleep action keeps the file in progress long enough for this poll to catch
            // its name.
            Assert.True(TestUtil.WaitFor(() => OnUi(() => current.Text).Contains("invoice.pdf"), 20000), "the status bar never named the file");
            // The archive copy lands in a subfolder named after the watched folder ("Invoices").
            string archived = Path.Combine(Path.Combine(archiveFolder, "Invoices"), "invoice.pdf");
            // the archive copy is written before the original leaves the watched folder
            Assert.True(TestUtil.WaitFor(() => File.Exists(archived) && !File.Exists(Path.Combine(inFolder, "invoice.pdf")), 30000));
            // The title set by the metadata action proves both actions ran before archiving.
            using (var doc = PdfSharp.Pdf.IO.PdfReader.Open(archived, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                Assert.Equal("Server console", doc.Info.Title);
            // The label clearing shows the console noticed the end of processing.
            Assert.True(TestUtil.WaitFor(() => OnUi(() => current.Text) == "", 10000));

            Click("btnStop");
            Assert.True(TestUtil.WaitFor(() => !Application.Current.BatchProcessor.IsStarted, 20000));
        }

        [Fact]
        public void ClearLogDeletesTheLogOnlyWhenTheQuestionIsAnsweredYes()
        {
            StartServerEngine("");
            StartConsole();
            // The test swaps in its own log; the previous path is kept so the finally block can
            // restore it for later tests.
            string before = Log.LogFilePath;
            string log = Path.Combine(root, "log.txt");
            // One entry in the log's line format, so "old entry" identifies the content to be
            // cleared.
            File.WriteAllText(log, "2026/01/01 00:00:00;1;Information;old entry\r\n");
            Log.LogFilePath = log;
            try
            {
                Click("mnuClearLog");
                // Answering "No" must leave the log untouched.
                Answer("No");
                Assert.Contains("old entry", File.ReadAllText(log));

                Click("mnuClearLog");
                Answer("Yes");
                // the log may be deleted between a look and a read: gone counts as cleared
                Assert.True(TestUtil.WaitFor(() =>
                {
                    try { return !File.ReadAllText(log).Contains("old entry"); }
                    catch (FileNotFoundException) { return true; }
                }, 10000));
            }
            finally
            {
                // Restored even when an assertion fails, so later tests log to the usual file.
                Log.LogFilePath = before;
            }
        }

        [Fact]
        public void ExitFromTheTrayAnsweredNoKeepsTheConsoleAndItsTrayIcon()
        {
            StartServerEngine("");
            StartConsole();
            // ctxAppExit is the tray menu's exit item; answering "No" must cancel the exit.
            Click("ctxAppExit");
            Answer("No");
            // A non-null Nif means the tray icon still exists after the cancelled exit.
            Assert.NotNull(OnUi(() => Field<global::NETCommon.UI.TrayIcon>(form, "trayIcon1").Nif));
            Assert.False(OnUi(() => form.IsDisposed));
        }

        public void Dispose()
        {
            // Only tear down the UI when StartConsole ran.
            if (form != null)
            {
                // Invoke can throw when the form or its thread is already gone; the failure is
                // swallowed so the engine is still stopped and restored.
                try
                {
                    // Closing the console asks strAskCloseServer and ends the process: the test only ends
                    // its window and message loop.
                    form.Invoke((MethodInvoker)delegate
                    {
                        // Open dialogs are disposed first, so no modal box is left on the UI
                        // thread.
                        foreach (Form f in Dialogs.OpenForms())
                            if (f != form) f.Dispose();
                        // The tray icon is disposed explicitly, so no icon is left once the form
                        // is gone.
                        Field<IDisposable>(form, "trayIcon1").Dispose();
                        form.Dispose();
                        // Ends Application.Run, which lets uiThread finish so Join can return.
                        System.Windows.Forms.Application.ExitThread();
                    });
                }
                catch
                {
                }
                // The wait is bounded; a thread that does not finish in 5 s is a background thread
                // and does not hold the process.
                uiThread.Join(5000);
            }
            try
            {
                // A failed stop, for example when the processor never started, must not stop the
                // engine from being restored below.
                Application.Current.BatchProcessor.Stop(5);
            }
            catch
            {
            }
            // The engine goes back to the server mode of the collection's fixture.
            Application.IsClient = false;
            Application.CustomConfigFile = fixture.ConfigFile;
            Application.CustomConfigFileReadOnly = false;
            Application.Reinitialize();
        }
    }
}
