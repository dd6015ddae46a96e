using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using renteBex.Actions;
using renteBex.Core;
using renteBex.Tests.Core;
using renteBex.Tests.CoreUI;
using renteBex.UI;
using Xunit;
using Application = renteBex.Core.Application;

namespace renteBex.Tests.Client
{
    /// <summary>
    /// The client program (renteBex.UI.exe) run as the user runs it: the engine in client mode
    /// (IsClient, the printer port's bribera.dat polling), MainFormClient on a thread with a message
    /// loop, the demo mode's licence question answered Yes as a user does. Shares the engine's
    /// collection (Application.Current is one per process) and puts the server-mode engine of
    /// CoreFixture back afterwards.
    /// </summary>
    [Collection(CoreFixture.Name)]
    public class ClientTests : IDisposable
    {
        static readonly string[] DefaultClientActions = { "Metadata", "Security", "SaveAs", "Email", "QuickPrint / PrintServer", "Run" };

        readonly CoreFixture fixture;
        readonly string root;
        readonly string outFolder;
        Thread uiThread;
        MainFormClient form;

        public ClientTests(CoreFixture fixture)
        {
            this.fixture = fixture;
            root = TestUtil.NewTempDir();
            outFolder = Path.Combine(root, "Out");
            Directory.CreateDirectory(outFolder);
        }

        /// <summary>Starts the engine as Program.Main does for the client, on an empty config file.</summary>
        void StartClientEngine(string moreGeneral = "")
        {
            string config = Path.Combine(root, "renteBex.xml");
            File.WriteAllText(config, "<configuration><general><stationeryfolder>" + System.Security.SecurityElement.Escape(Path.Combine(root, "Stationeries")) +
                "</stationeryfolder><copydefstat>true</copydefstat><migrate-stat>false</migrate-stat>" + moreGeneral + "</general></configuration>");
            Application.IsClient = true;
            Application.CustomConfigFile = config;
            Application.CustomConfigFileReadOnly = false;
            Application.Reinitialize();
        }

        /// <summary>The client actions: only SaveAs, into the Out folder without its dialog.</summary>
        void OnlySaveAsIntoOutFolder()
        {
            Application.Current.Config.AskOptions = false;
            foreach (IAction action in Application.Current.ClientActions)
                action.Enabled = action.Name == "SaveAs";
            IAction saveAs = Application.Current.ClientActions.FindByName("SaveAs");
            saveAs.SetProperty("FolderPath", outFolder);
            saveAs.SetProperty("ShowSaveAs", false);
        }

        /// <summary>MainFormClient on its own STA thread with a message loop, as renteBexContext runs it.</summary>
        void StartMainForm()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            uiThread = new Thread(() =>
            {
                form = new MainFormClient();
                IntPtr h = form.Handle;
                ready.Set();
                System.Windows.Forms.Application.Run();
            });
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.IsBackground = true;
            uiThread.Start();
            Assert.True(ready.WaitOne(30000));
        }

        /// <summary>
        /// Answers the next question box (strAskInvalidLicense in the demo mode) with its button, as a
        /// user would, while the UI thread shows it.
        /// </summary>
        static Thread AnswerQuestions(string buttonText, ManualResetEvent stop)
        {
            Thread t = new Thread(() =>
            {
                while (!stop.WaitOne(200))
                {
                    foreach (Form f in Dialogs.OpenForms())
                    {
                        if (!f.GetType().Name.Contains("MessageBox"))
                            continue;
                        try
                        {
                            f.BeginInvoke((MethodInvoker)delegate
                            {
                                foreach (Control c in f.Controls)
                                    if (c is Button && c.Text.Replace("&", "") == buttonText)
                                        ((Button)c).PerformClick();
                            });
                        }
                        catch
                        {
                        }
                    }
                }
            });
            t.IsBackground = true;
            t.Start();
            return t;
        }

        static int PageCount(string pdf)
        {
            using (var doc = PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                return doc.PageCount;
        }

        [Fact]
        public void FirstStartOnAnEmptyConfigCreatesEveryDefaultClientAction()
        {
            StartClientEngine();
            StartMainForm();

            List<string> names = new List<string>();
            foreach (IAction action in Application.Current.ClientActions)
                names.Add(action.Name);
            Assert.Equal(DefaultClientActions, names.ToArray());
            // The client's drop-zone folder is made on the first start.
            Assert.True(Directory.Exists(Application.Current.Config.MonitoredFolder));
        }

        [Fact]
        public void ProcessFileAppliesTheClientActionsAndSaveAsWritesTheStampedCopy()
        {
            StartClientEngine();
            OnlySaveAsIntoOutFolder();
            StartMainForm();
            string pdf = TestPdf.Write(Path.Combine(root, "letter.pdf"), "Dear customer", "page two");
            long before = new FileInfo(pdf).Length;

            ManualResetEvent stop = new ManualResetEvent(false);
            AnswerQuestions("Yes", stop);
            try
            {
                MethodInfo processFile = typeof(MainFormClient).GetMethod("ProcessFile", BindingFlags.Instance | BindingFlags.NonPublic);
                form.Invoke((MethodInvoker)delegate { processFile.Invoke(form, new object[] { pdf, false, false }); });
            }
            finally
            {
                stop.Set();
            }

            string copy = Path.Combine(outFolder, "letter.pdf");
            Assert.True(File.Exists(copy));
            Assert.Equal(2, PageCount(copy));
            // The demo mode stamps the document before the actions run: the copy is the stamped file.
            Assert.True(new FileInfo(copy).Length > before);
        }

        [Fact]
        public void BribeRaHandOffReachesProcessFileAndTheClientAnswersReady()
        {
            StartClientEngine();
            OnlySaveAsIntoOutFolder();
            StartMainForm();
            string handOff = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "renteBex.NET"), Environment.UserName);
            Directory.CreateDirectory(handOff);
            string dat = Path.Combine(handOff, "bribera.dat");
            string rd = Path.Combine(handOff, "bribera.rd");
            File.Delete(rd);
            string captured = TestPdf.Write(Path.Combine(root, "captured.pdf"), "printed document");

            ManualResetEvent stop = new ManualResetEvent(false);
            AnswerQuestions("Yes", stop);
            try
            {
                // What bribeRa.exe does for the printer driver.
                File.WriteAllText(dat, captured);
                Assert.True(TestUtil.WaitFor(() => File.Exists(Path.Combine(outFolder, "captured.pdf")), 60000));
                Assert.True(TestUtil.WaitFor(() => File.Exists(rd), 30000));
            }
            finally
            {
                stop.Set();
            }
            Assert.Equal("ready", File.ReadAllText(rd));
            Assert.False(File.Exists(dat));
            // A port job is moved into the client's temp folder, not copied.
            Assert.False(File.Exists(captured));
            File.Delete(rd);
        }

        [Fact]
        public void PdfPutIntoTheMonitoredFolderAfterTheStartIsProcessed()
        {
            string dropZone = Directory.CreateDirectory(Path.Combine(root, "DropZone")).FullName;
            StartClientEngine("<monitored-folder>" + System.Security.SecurityElement.Escape(dropZone) +
                "</monitored-folder><monitored-folder-enabled>true</monitored-folder-enabled>");
            OnlySaveAsIntoOutFolder();
            StartMainForm();

            ManualResetEvent stop = new ManualResetEvent(false);
            AnswerQuestions("Yes", stop);
            try
            {
                TestPdf.Write(Path.Combine(dropZone, "dropped.pdf"), "dropped document");
                Assert.True(TestUtil.WaitFor(() => File.Exists(Path.Combine(outFolder, "dropped.pdf")), 60000));
            }
            finally
            {
                stop.Set();
            }
        }

        [Fact]
        public void QueueFormMergesTheQueueAndProcessesTheMergedFile()
        {
            StartClientEngine();
            OnlySaveAsIntoOutFolder();
            StartMainForm();
            Application.Current.Q.Clear();
            Application.Current.Q.Import(TestPdf.Write(Path.Combine(root, "first.pdf"), "first 1", "first 2"), false);
            Application.Current.Q.Import(TestPdf.Write(Path.Combine(root, "second.pdf"), "second 1"), false);

            ManualResetEvent stop = new ManualResetEvent(false);
            AnswerQuestions("Yes", stop);
            try
            {
                form.Invoke((MethodInvoker)delegate
                {
                    QueueForm queue = new QueueForm(form);
                    queue.Show();
                    ToolStripButton process = (ToolStripButton)typeof(QueueForm).GetField("btnProcess", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(queue);
                    process.PerformClick();
                });
                Assert.True(TestUtil.WaitFor(() => Directory.GetFiles(outFolder, "*.pdf").Length > 0, 60000));
            }
            finally
            {
                stop.Set();
            }
            string[] merged = Directory.GetFiles(outFolder, "*.pdf");
            Assert.Single(merged);
            Assert.Equal(3, PageCount(merged[0]));
            Assert.Empty(Application.Current.Q);
        }

        [Fact]
        public void CommandLineSetsTheCustomConfigAndItsReadOnlyMode()
        {
            string user = "rbclient" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string config = Path.Combine(root, "custom.xml");
            string text = "<configuration><general><copydefstat>true</copydefstat><migrate-stat>false</migrate-stat></general></configuration>";

            // Read-only: the client starts on the custom file and never writes it (a start saves the
            // settings right after loading them, before the tray form).
            File.WriteAllText(config, text);
            string home = Path.Combine(root, "home1");
            Assert.False(RunClient(home, user, () => File.ReadAllText(config) != text, "/configfile=" + config, "/configreadonly=1"));
            Assert.False(File.Exists(UserConfig(home)));

            // Without configreadonly the start saves into the same custom file, not the user's.
            home = Path.Combine(root, "home2");
            Assert.True(RunClient(home, user, () => File.ReadAllText(config).Contains("<action-list>"), "/configfile=" + config));
            Assert.False(File.Exists(UserConfig(home)));
        }

        static string UserConfig(string home)
        {
            return Path.Combine(Path.Combine(Path.Combine(home, ".config"), "renteBex.NET"), "renteBex.xml");
        }

        /// <summary>
        /// Starts renteBex.UI.exe (mono) with its own HOME and user name, waits until its engine has
        /// set up the printer port (the port's settings in HOME's registry), then up to 8 s for done;
        /// ends it and answers done.
        /// </summary>
        static bool RunClient(string home, string user, Func<bool> done, params string[] args)
        {
            Directory.CreateDirectory(home);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "renteBex.UI.exe");
            string portSettings = Path.Combine(home, ".mono/registry/CurrentUser/software/may computer/edocprintpro/rentebex pdf use margins/action/values.xml");
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args));
            psi.UseShellExecute = false;
            psi.EnvironmentVariables["HOME"] = home;
            psi.EnvironmentVariables["USER"] = user;
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(psi))
            {
                try
                {
                    Assert.True(TestUtil.WaitFor(() => File.Exists(portSettings), 90000));
                    return TestUtil.WaitFor(done, 8000);
                }
                finally
                {
                    try { p.Kill(); } catch { }
                    p.WaitForExit(10000);
                }
            }
        }

        public void Dispose()
        {
            if (form != null)
            {
                try
                {
                    form.Invoke((MethodInvoker)delegate
                    {
                        foreach (Form f in Dialogs.OpenForms())
                            if (f != form) f.Close();
                        form.Close();
                        System.Windows.Forms.Application.ExitThread();
                    });
                }
                catch
                {
                }
                uiThread.Join(5000);
            }
            if (Application.IsClient)
            {
                // The client's bribera.dat polling thread has no stop of its own: ended here, so it
                // takes no hand-off of another test.
                FieldInfo f = typeof(renteBexPort).GetField("thHandler", BindingFlags.Instance | BindingFlags.NonPublic);
                Thread t = (Thread)f.GetValue(Application.Current.Port);
                if (t != null)
                {
                    t.Abort();
                    t.Join(5000);
                    f.SetValue(Application.Current.Port, null);
                }
                Application.Current.StopMonitorDropZone();
            }
            // The engine goes back to the server mode of the collection's fixture.
            Application.IsClient = false;
            Application.CustomConfigFile = fixture.ConfigFile;
            Application.CustomConfigFileReadOnly = false;
            Application.Reinitialize();
        }
    }
}
