/*
 * Runs the server's main window over a folder list bound to Application.Current.Folders, in one of
 * two modes chosen by Program.IsService. In-process mode drives Application.Current.BatchProcessor
 * directly: its events are queued by the handler, drained by a background thread and marshalled
 * onto the UI thread to update the status bar. Service mode goes through SvcController for start,
 * stop and status, and through the remoting client for file and error counts. EnableButtons
 * recomputes every button and label on each Application.Idle; tray and context menu items mirror
 * toolbar buttons through EnabledChanged handlers, so their clicks just forward with PerformClick.
 * Closing asks for confirmation, saves config, then exits from a worker thread.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;

using renteBex.Core;
using NETCommon;
using NETCommon.UI.Utils;
using Application = renteBex.Core.Application;

namespace renteBex.UI
{
    public partial class MainFormServer : Form
    {
        /// <summary>
        /// Wraps EnableButtons so CallEnableButtons can pass it to Invoke from a non-UI thread.
        /// </summary>
        public delegate void EnableButtonsDelegate();
        /// <summary>
        /// Must be created before the first EnableButtons call, because GetIsStarted and
        /// GetServiceInfo read the service status through it in service mode.
        /// </summary>
        SvcController svc;
        /// <summary>
        /// Becomes true only once ProcessLoad has run; ctxAppExit_Click picks the close path or the
        /// direct exit from it.
        /// </summary>
        bool wasLoaded;
        // Set once the exit is confirmed: mono's Application.Exit raises Closing on every open form
        // again, and a cancel there would stop the exit.
        bool exiting;

        /// <summary>
        /// Producer is BatchProcessor_BatchProcessorEvent on the processor's side; the only
        /// consumer is the ProcessBatchProcessorEvents thread. It decouples the processor from
        /// UI-thread Invoke calls.
        /// </summary>
        ThreadSafeQueue<BatchProcessorEventArgs> events = new ThreadSafeQueue<BatchProcessorEventArgs>();

        public MainFormServer()
        {
            InitializeComponent();

            gridFolders.Init(Application.Current.Folders);
            // Each handler copies a toolbar button's Enabled onto its menu twin. EnableButtons
            // then sets only the toolbar buttons, and the menus follow.
            btnStart.EnabledChanged += delegate(object sender, EventArgs e) { ctxAppStart.Enabled = btnStart.Enabled; };
            btnStop.EnabledChanged += delegate(object sender, EventArgs e) { ctxAppStop.Enabled = btnStop.Enabled; };
            btnAddFolder.EnabledChanged += delegate(object sender, EventArgs e) { ctxFoldersAdd.Enabled = btnAddFolder.Enabled; };
            // Opening a folder follows the Edit button, so it needs the same single selection and
            // stopped state.
            btnEditFolder.EnabledChanged += delegate(object sender, EventArgs e) { ctxFoldersEdit.Enabled = btnEditFolder.Enabled; ctxFoldersOpen.Enabled = btnEditFolder.Enabled; };
            btnRemoveFolder.EnabledChanged += delegate(object sender, EventArgs e) { ctxFolderRemove.Enabled = btnRemoveFolder.Enabled; };

            labelCurrentFile.Text = "";

            svc = new SvcController(this);
            try
            {
                // The first refresh runs before the form is shown; any failure is swallowed so
                // construction still completes.
                EnableButtons();
            }
            catch { }
        }

        public void ShowBallon(String text, ToolTipIcon icon)
        {
            // With no Nif on the tray icon, the balloon is silently skipped. 500 is the tip
            // timeout in milliseconds.
            if (this.trayIcon1.Nif != null)
            {
                this.trayIcon1.Nif.BalloonTipText = text;
                this.trayIcon1.Nif.BalloonTipTitle = "renteBex.NET-Server";
                this.trayIcon1.Nif.BalloonTipIcon = icon;
                this.trayIcon1.Nif.ShowBalloonTip(500);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ProcessLoad();
        }

        void ProcessLoad()
        {
            try
            {
                // Idle fires whenever the UI message queue empties, so button state is refreshed
                // continually rather than after specific actions.
                System.Windows.Forms.Application.Idle += new EventHandler(Application_Idle);
                if (!Program.IsService)
                {
                    // Progress events and the draining thread exist only in-process; in service
                    // mode the processor runs in the other process, and counts come from remoting
                    // instead.
                    Application.Current.BatchProcessor.BatchProcessorEvent += new EventHandler<BatchProcessorEventArgs>(BatchProcessor_BatchProcessorEvent);
                    Thread t = new Thread(new ThreadStart(ProcessBatchProcessorEvents));
                    // Background, so this endless loop does not keep the process alive on exit.
                    t.IsBackground = true;
                    t.Start();
                }

                // Autostart needs the config flag, in-process mode and at least one folder;
                // btnStart_Click ignores its sender and args, so nulls are fine.
                if (Application.Current.Config.AutoStartProcessing && !Program.IsService && Application.Current.Folders.Count > 0)
                {
                    btnStart_Click(null, null);
                }
            }
            finally
            {
                // In finally so a failing autostart still marks the form loaded and Exit goes
                // through Close.
                wasLoaded = true;
            }
        }

        IntPtr GetHandleFunction()
        {
            try
            {
                // Runs on the UI thread via Invoke from GetHandle; any failure, for example a
                // disposed form, yields IntPtr.Zero.
                return this.Handle;
            }
            catch
            {
                return IntPtr.Zero;
            }
        }

        IntPtr GetHandle()
        {
            try
            {
                // Reading Handle from the background thread is routed to the UI thread. Zero
                // signals the form has no usable window and the event should not be invoked.
                if (InvokeRequired)
                {
                    GetHandleDelegate d = new GetHandleDelegate(GetHandleFunction);
                    return (IntPtr)this.Invoke(d);
                }
                return this.Handle;
            }
            catch
            {
                return IntPtr.Zero;
            }
        }

        delegate void ProcessBatchProcessorEventsDelegate(BatchProcessorEventArgs e);
        delegate IntPtr GetHandleDelegate();

        /// <summary>
        /// Runs on the UI thread. Only begin and end of a file change the label; other event types
        /// are ignored.
        /// </summary>
        void ProcessBatchProcessorEventsFunction(BatchProcessorEventArgs e)
        {
            switch(e.Type)
            {
                case BatchProcessorEventType.BeginFileProcess:
                    labelCurrentFile.Text = String.Format(Properties.Resources.strFmtCurrentFile, e.FilePath);
                    break;

                case BatchProcessorEventType.EndFileProcess:
                    labelCurrentFile.Text = "";
                    break;


            }
        }

        void ProcessBatchProcessorEvents()
        {
            for ( ; ; )
            {
                try
                {
                    // A null result is treated as an empty queue: the loop sleeps 100 ms and polls
                    // again.
                    BatchProcessorEventArgs e = events.Dequeue();
                    if (e == null)
                    {
                        Thread.Sleep(100);
                        continue;
                    }
                    // If the handle is zero, the dequeued event is dropped and the loop moves on;
                    // there is no retry.
                    if (GetHandle() != IntPtr.Zero)
                    {
                        ProcessBatchProcessorEventsDelegate d = new ProcessBatchProcessorEventsDelegate(ProcessBatchProcessorEventsFunction);
                        // Invoke blocks this thread until the label update has run on the UI
                        // thread, so events are applied in queue order.
                        this.Invoke(d, e);
                        continue;
                    }
                }
                catch (ThreadAbortException)
                {
                    break;
                }
                catch { }
            }
        }

        void BatchProcessor_BatchProcessorEvent(object sender, BatchProcessorEventArgs e)
        {
            events.Enqueue(e, true);
        }

        void Application_Idle(object sender, EventArgs e)
        {
            try
            {
                EnableButtons();
            }
            catch { }
        }

        /// <summary>
        /// Any exception, such as an unreachable service, counts as not started, which enables
        /// Start.
        /// </summary>
        bool GetIsStarted()
        {
            try
            {
                if (Program.IsService)
                {
                    return svc.GetStatus() == SvcStatus.Started;
                }

                return Application.Current.BatchProcessor.IsStarted;

            }
            catch
            {
                return false;
            }
        }

        int GetTotalFilesInQueue()
        {
            try
            {
                // In service mode the queue lives in the service, so 0 is returned here and
                // EnableButtons overwrites it via GetServiceInfo.
                if( Program.IsService )
                {
                    return 0;
                }

                return Application.Current.BatchProcessor.GetTotalFilesInQueue();
            }
            catch
            {
                return 0;
            }
        }

        int GetErrorsCount()
        {
            try
            {
                if (Program.IsService)
                {
                    return 0;
                }

                return Application.Current.BatchProcessor.ErrorCount;
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Both outputs start at 0 and stay 0 unless the service reports Started. If the second
        /// remoting call throws, totalFiles keeps the value already read and errors stays 0.
        /// </summary>
        void GetServiceInfo(out int totalFiles, out int errors)
        {
            totalFiles = errors = 0;
            try
            {
                if( svc.GetStatus() != SvcStatus.Started )
                {
                    return;
                }
                
                renteBexServerRemoting remote = Application.Current.GetRemotingClient();
                totalFiles = remote.GetTotalFilesInQueue();
                errors = remote.GetErrorsCount();
            }
            catch { }
        }

        public void FirstStart()
        {
            this.Show();

            // A one-shot timer: the tick stops and disposes it, so minimizing happens once, 100 ms
            // after the window was shown.
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate(object sender, EventArgs e)
            {
                (sender as System.Windows.Forms.Timer).Stop();
                (sender as System.Windows.Forms.Timer).Dispose();
                this.WindowState = FormWindowState.Minimized;
            };
            t.Start();
        }

        /// <summary>
        /// Example: not started, 2 folders, one selected row gives Start on, Stop off, Add, Edit
        /// and Remove on. After Start, only Stop stays on among these, and the errors label shows
        /// the count.
        /// </summary>
        internal void EnableButtons()
        {
            bool isService = Program.IsService;
            bool isStarted = GetIsStarted();
            int totalFiles = GetTotalFilesInQueue();
            int errors = GetErrorsCount();

            if (isService)
            {
                GetServiceInfo(out totalFiles, out errors);
            }

            bool hasFolders = Application.Current.Folders.Count > 0;

            // Both Start and Stop are off when there are no folders, matching the early return in
            // their click handlers.
            btnStart.Enabled = !isStarted && hasFolders;
            btnStop.Enabled = isStarted && hasFolders;
            btnAddFolder.Enabled = !isStarted;
            btnRemoveFolder.Enabled = !isStarted && gridFolders.GetSelectedCount() == 1;
            btnEditFolder.Enabled = !isStarted && gridFolders.GetSelectedCount() == 1;

            labelFolders.Text = String.Format(Properties.Resources.strFmtFolders, Application.Current.Folders.Count);
            labelTotalFiles.Text = String.Format(Properties.Resources.strFmtFiles, totalFiles);


            if (!isStarted)
            {
                labelCurrentFile.Text = "";
            }

            if (!isStarted)
            {
                labelErrors.Text = "";
            }
            else
            {
                labelErrors.Text = Properties.Resources.strErrors + ": " + errors.ToString();
            }

            if (!isStarted)
            {
                labelCurrentFile.Text = "";
            }

            // The log can be cleared only while processing is stopped.
            mnuClearLog.Enabled = !isStarted;

            // A started service disables Settings and returns early; every other case enables it.
            if (isService)
            {
                if (isStarted)
                {
                    btnSettings.Enabled = false;
                    return;
                }
            }

            btnSettings.Enabled = true;

        }

        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            FolderForm frm = new FolderForm(null);
            // Config is saved only when the dialog returns OK; cancelling leaves it untouched.
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            Application.Current.SaveConfig();
        }

        private void gridFolders_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-click editing is blocked while running in either mode; ProcessEditFolder
            // itself checks only the in-process processor.
            if (GetIsStarted())
            {
                return;
            }

            ProcessEditFolder();
        }

        private void ProcessEditFolder()
        {
            if (Application.Current.BatchProcessor.IsStarted)
            {
                return;
            }

            renteBexFolder folder = gridFolders.GetSelectedObject() as renteBexFolder;
            if (folder == null)
            {
                return;
            }

            FolderForm frm = new FolderForm(folder);
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Refreshes the edited row in the grid before saving, so the displayed values match
            // what is written.
            gridFolders.RefreshCurrentItem(folder);
            Application.Current.SaveConfig();
        }

        private void btnEditFolder_Click(object sender, EventArgs e)
        {
            ProcessEditFolder();
        }

        private void gridFolders_SelectionChanged(object sender, EventArgs e)
        {

        }

        private void btnRemoveFolder_Click(object sender, EventArgs e)
        {
            ProcessRemoveFolder();
        }

        private void ProcessRemoveFolder()
        {
            renteBexFolder folder = gridFolders.GetSelectedObject() as renteBexFolder;
            if (folder == null)
            {
                return;
            }

            // Nothing changes unless the user answers Yes; the grid removes its current row and
            // config is then saved.
            if (AppMessageBox.AskYesNo(Properties.Resources.strAskRemoveFolder) != DialogResult.Yes)
            {
                return;
            }

            gridFolders.RemoveCurrent();
            Application.Current.SaveConfig();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {

            if (Application.Current.Folders.Count == 0)
            {
                return;
            }

            // Config is written before starting in both modes. In service mode there is no
            // CallEnableButtons; the next Idle pass refreshes the buttons.
            Application.Current.SaveConfig();

            if (Program.IsService)
            {
                svc.Start();
                return;
            }

            Application.Current.BatchProcessor.Start();

            CallEnableButtons();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            if (Application.Current.Folders.Count == 0)
            {
                return;
            }

            Application.Current.SaveConfig();

            if (Program.IsService)
            {
                svc.Stop();
                return;
            }

            // The stop runs on a pool thread so the UI thread stays free; CallEnableButtons then
            // marshals the refresh back through Invoke.
            ThreadPool.QueueUserWorkItem(
                delegate
                {
                    Application.Current.BatchProcessor.Stop(5);
                    CallEnableButtons();
                }, null);
        }

        /// <summary>
        /// Safe to call from any thread: it invokes onto the UI thread when needed, and swallows
        /// errors, such as a disposed form.
        /// </summary>
        public void CallEnableButtons()
        {
            try
            {
                EnableButtonsDelegate d = new EnableButtonsDelegate(this.EnableButtons);
                if (this.InvokeRequired)
                {
                    this.Invoke(d);
                    return;
                }
                d();
            }
            catch { }
        }

        void ScheduleExit()
        {

            // Stopping runs off the UI thread; exiting is set before Application.Exit so the
            // resulting Closing passes straight through OnClosing.
            ThreadPool.QueueUserWorkItem(
                delegate
                {
                    if (!Program.IsService)
                    {
                        Application.Current.BatchProcessor.Stop(5);
                    }
                    exiting = true;
                    System.Windows.Forms.Application.Exit();
                }, null);

        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (exiting)
            {
                base.OnClosing(e);
                return;
            }

            // Answering No cancels the close and leaves everything running.
            if (AppMessageBox.AskYesNo(Properties.Resources.strAskCloseServer) != DialogResult.Yes)
            {
                e.Cancel = true;
                base.OnClosing(e);
                return;
            }

            try
            {
                Application.Current.SaveConfig();
            }
            catch { }

            ScheduleExit();

            // The close is cancelled here; the form really closes later when ScheduleExit's worker
            // calls Application.Exit. The tray icon is removed at once so it disappears as soon as
            // the exit is confirmed.
            e.Cancel = true;
            this.trayIcon1.Dispose();
        }

        private void ctxAppStart_Click(object sender, EventArgs e)
        {
            // Forwards to the toolbar button, whose Enabled this item mirrors, so both entry
            // points share one handler.
            btnStart.PerformClick();
        }

        private void ctxAppStop_Click(object sender, EventArgs e)
        {
            btnStop.PerformClick();
        }

        /// <summary>
        /// Before OnLoad has finished, Close would not go through the confirm and save path, so
        /// exit is scheduled directly. After it, OnClosing removes the tray icon once the exit is
        /// confirmed.
        /// </summary>
        private void ctxAppExit_Click(object sender, EventArgs e)
        {
            if (wasLoaded)
            {
                this.Close();
            }
            else
            {
                ScheduleExit();
                this.trayIcon1.Dispose();
            }
        }


        private void ctxFoldersAdd_Click(object sender, EventArgs e)
        {
            btnAddFolder.PerformClick();
        }

        private void ctxFoldersEdit_Click(object sender, EventArgs e)
        {
            btnEditFolder.PerformClick();
        }

        private void ctxFolderRemove_Click(object sender, EventArgs e)
        {
            btnRemoveFolder.PerformClick();
        }

        private void ctxFoldersOpen_Click(object sender, EventArgs e)
        {
            renteBexFolder folder = gridFolders.GetSelectedObject() as renteBexFolder;
            if (folder == null)
            {
                return;
            }

            try
            {
                // Starts the folder path through the shell; the using only releases the returned
                // Process object, and launch failures are ignored.
                using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(folder.FolderPath)) { }
            }
            catch { }

        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            Core.UI.GeneralSettingsForm frm = new Core.UI.GeneralSettingsForm(Program.IsService);
            frm.ShowDialog();

            // Config is saved whatever the dialog result.
            Application.Current.SaveConfig();
        }

        private void mnuViewLog_Click(object sender, EventArgs e)
        {
            try
            {
                // Trailing backslashes are trimmed so joining with "\\notepad.exe" does not double
                // the separator; the log file path is passed as notepad's argument.
                string systemFolder = Environment.GetFolderPath(Environment.SpecialFolder.System).TrimEnd('\\');
                using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(systemFolder + "\\notepad.exe", Log.LogFilePath)) { }
            }
            catch (Exception) { }
        }

        private void mnuClearLog_Click(object sender, EventArgs e)
        {
            
            // Clearing happens only on a Yes answer; EnableButtons keeps this item disabled while
            // processing runs.
            if (AppMessageBox.AskYesNo(renteBex.UI.Properties.Resources.strAskClearLog) != DialogResult.Yes)
            {
                return;
            }
            Log.Clear();
        }

        private void mnuConfig_Click(object sender, EventArgs e)
        {
            // Hands the click to the tray icon's own click handling rather than opening a dialog
            // here.
            this.trayIcon1.ProcessClick();
        }

        private void mnuInfo_Click(object sender, EventArgs e)
        {
            Core.UI.GeneralSettingsForm frm = new Core.UI.GeneralSettingsForm(Program.IsService);

            // Opens the same settings form as btnSettings, in info mode and centered on screen,
            // then saves config as that handler does.
            frm.ShowInfo = true;
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowDialog();

            Application.Current.SaveConfig();

        }



    }
}
