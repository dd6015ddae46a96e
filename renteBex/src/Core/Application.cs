/*
 * Holds the process-wide application object that loads configuration, stationeries and client
 * actions, and runs stationery and actions over PDF files, in either client or server mode.
 * Current builds it lazily through Reinitialize. Initialize then works in a fixed order: an
 * external check that decides whether the PDF library is unlocked, core objects, configuration
 * load and folder defaults, the stationery collection, the action list, the batch processor and
 * port, and finally the client-only port setup, refresh task and drop-zone monitoring. The static
 * IsClient and IsService flags must be set before first access, because they choose folders, names
 * and which steps run. A background thread watches the monitored folder and raises an event once
 * PDF writes have settled. Static helpers pull embedded variable or batch blocks out of PDF text,
 * and an HTTP remoting channel on loopback exposes a server object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Threading;

using renteBex.Actions;
using renteBex.Actions.Stationery;
using renteBex.Core.Properties;

using NETCommon.Shell;
using PdfNET.Configuration;

using PdfLL;
using PdfNET;


using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;

namespace renteBex.Core
{
    /// <summary>
    /// Singleton reached through Current. The private constructor does nothing, so every real setup
    /// happens in Initialize, which Reinitialize calls right after construction.
    /// </summary>
    public class Application : System.IDisposable
    {
        /// <summary>
        /// Backing field for Current. It stays null until the first access or an explicit
        /// Reinitialize, and Reinitialize replaces it without disposing the previous instance.
        /// </summary>
        private static Application current = null;
        private Application()
        {
        }

        /// <summary>
        /// TCP port used both by RegisterServer to listen and by GetRemotingClient to connect, so
        /// server and client must use the same value. Changing it after RegisterServer does not
        /// rebind the channel that is already registered.
        /// </summary>
        public int port = 8890;

        //custom events
        public event System.EventHandler StationeryChanged;

        /// <summary>
        /// Set by StartMonitorDropZone and reset to null in the thread's own finally block, so a
        /// non-null value means a watcher loop is running or about to start.
        /// </summary>
        private Thread dropZoneThread;
        /// <summary>
        /// Polled by the watcher loop between waits of at most 100 ms, so setting it ends the loop
        /// within roughly one wait interval.
        /// </summary>
        private bool dropThreadCancel = false;
        /// <summary>
        /// Signalled by the watcher thread when it exits, which lets StopMonitorDropZone wait for
        /// shutdown with a timeout.
        /// </summary>
        private ManualResetEvent dropZoneEvent;

        /// <summary>
        /// Raised from the background watcher thread, not the UI thread, with every PDF currently
        /// in the monitored folder once the changes have gone quiet.
        /// </summary>
        public event EventHandler<MonitoredDropZoneEventArgs> MonitoredDropZoneEvent;

        public ActionManager ActionManager { get; private set; }
        public renteBexFolderCollection Folders { get; private set; }
        public renteBexConfig Config { get; private set; }
        public BatchProcessor BatchProcessor { get; private set; }
        public StationeryCollection Stationeries { get; private set; }
        public ActionCollection ClientActions { get; private set; }

        /// <summary>
        /// Created near the end of Initialize in both client and server mode, so it is null while
        /// Initialize is still running.
        /// </summary>
        public FileQueue Q { get; private set; }

        /// <summary>
        /// Must be assigned before Current is first read. Initialize, GetName and the folder
        /// helpers read it to choose between the per-user client paths and the common server paths.
        /// </summary>
        public static bool IsClient { get; set; }
        /// <summary>
        /// When true, Dispose skips saving the configuration.
        /// </summary>
        public static bool IsService { get; set; }
        public static bool InstalledAsService { get; set; }

        /// <summary>
        /// When non-empty, GetConfigFilePath returns this path instead of the file in the
        /// application-data folder.
        /// </summary>
        public static string CustomConfigFile { get; set; }
        public static bool CustomConfigFileReadOnly { get; set; }

        /// <summary>
        /// Gives the folder name under application data, so client and server keep separate
        /// configuration, logs and stationery defaults.
        /// </summary>
        public static string GetName()
        {
            if (!IsClient)
                return "renteBex.NET-Server";

            return "renteBex.NET";
        }

        /// <summary>
        /// Re-reads the stationery files while keeping the current selection by name. Reselecting
        /// goes through the SelectedStationery setter, so OnStationeryChanged runs again and the
        /// port paper size is re-applied. If the name is no longer found, the selection becomes
        /// empty, and the remembered subtype is then dropped.
        /// </summary>
        public void RefreshStationeries()
        {
            string name = (SelectedStationery != null) ? SelectedStationery.FormName : "";
            string subtype = (SelectedStationery != null) ? SelectedStationery.Subtype : "";
            this.Stationeries.ReadFiles(Config.CreateStationeryDefaults());
            SelectedStationery = Stationeries.FindByName(name);
            if ((SelectedStationery != null) && (!string.IsNullOrEmpty(subtype)))
                SelectedStationery.Subtype = subtype;
        }

        /// <summary>
        /// Like RefreshStationeries, except that it can switch folders. A new collection is built
        /// only when the new folder differs from the resolved current folder, and that new
        /// collection is filled from files alone, without the XML section that Initialize reads.
        /// The old subtype is restored only if the reselected stationery still has it.
        /// </summary>
        public void ReloadStationeries(string newfolder)
        {
            string name = (SelectedStationery != null) ? SelectedStationery.FormName : "";
            string subtype = (SelectedStationery != null) ? SelectedStationery.Subtype : "";
            if (!FileName.IsPathEqual(Config.GetSolvedStationeryFolder(), newfolder))
            {
                Config.StationeryFolder = newfolder;
                Stationeries = new StationeryCollection(newfolder);
            }
            this.Stationeries.ReadFiles(Config.CreateStationeryDefaults());
            SelectedStationery = Stationeries.FindByName(name);
            if (SelectedStationery != null)
            {
                if (!string.IsNullOrEmpty(subtype) && SelectedStationery.HasSubtype(subtype))
                    SelectedStationery.Subtype = subtype;
            }
            else
                SelectedStationery = null;
        }

        /// <summary>
        /// Saves the configuration on disposal in client mode only. A service never writes its
        /// configuration back from here.
        /// </summary>
        public void Dispose()
        {
            if (!IsService)
                SaveConfig();
        }

        /// <summary>
        /// Does nothing before Config exists or when a custom file is marked read-only. Otherwise
        /// it writes to the same path Initialize loaded from.
        /// </summary>
        public void SaveConfig()
        {
            if (Config != null)
            {
                if (IsCustomConfigFile && CustomConfigFileReadOnly)
                    return;
                Config.Save(GetConfigFilePath());
            }
        }

        public static bool IsCustomConfigFile
        {
            get
            {
                return !string.IsNullOrEmpty(CustomConfigFile);
            }
        }

        /// <summary>
        /// Applies the configured culture to both formatting and UI resources of the calling thread
        /// only. Other threads, including the drop-zone watcher, keep their own culture. A null
        /// culture leaves the thread unchanged.
        /// </summary>
        public void ChangeLanguage()
        {
            CultureInfo ci = this.Config.GetCulture();
            if (ci != null)
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
        }

        /// <summary>
        /// Picks the per-user folder for the client and the common folder for the server, appends
        /// GetName(), and creates the folder on every call so callers can write into it straight
        /// away.
        /// </summary>
        private string GetAppDataFolder()
        {
            String basepath = (IsClient) ? NETCommon.Shell.Folders.GetAppDataFolder() : NETCommon.Shell.Folders.GetCommonAppDataFolder();
            string folder = System.IO.Path.Combine(basepath, GetName());

            FileName.SafeCreateFolder(folder);
            return folder;
        }

        /// <summary>
        /// Resolves to the custom file when one is set, otherwise to renteBex.xml inside
        /// GetAppDataFolder(). Initialize loads from this path and SaveConfig writes to it.
        /// </summary>
        private string GetConfigFilePath()
        {
            if (IsCustomConfigFile)
                return CustomConfigFile;
            String path = GetAppDataFolder();
            return System.IO.Path.Combine(path, "renteBex.xml");
        }

        /// <summary>
        /// First fallback source for a client that has no per-user configuration yet: a
        /// renteBex.xml next to the entry assembly.
        /// </summary>
        private string GetInstallConfigFilePathClient()
        {
            String path = NETCommon.Shell.Folders.GetEntryAssemblyFolder();
            path = System.IO.Path.Combine(path, "renteBex.xml");
            return path;
        }

        /// <summary>
        /// Second fallback source, used only when the install-folder file is missing. The folder
        /// name here is fixed and does not come from GetName().
        /// </summary>
        private string GetCommonConfigFilePathClient()
        {
            String path = NETCommon.Shell.Folders.GetCommonAppDataFolder();
            path = System.IO.Path.Combine(path, "renteBex.NET\\renteBex.xml");
            return path;
        }

        /// <summary>
        /// Sets the non-public static DefaultCreator property of PdfDocument through reflection.
        /// Any failure, such as the member not existing, is swallowed, and the library default
        /// stays in place.
        /// </summary>
        private static void SetDefaults()
        {
            try
            {
                Type t = typeof(PdfNET.PdfDocument);
                t.InvokeMember("DefaultCreator", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null, null, new object[] { "renteBex.NET - www.vendor.example" });
            }
            catch
            {
            }
        }

        public event EventHandler AutoRefreshStationery;

        /// <summary>
        /// Exceptions thrown by subscribers are swallowed, so a failing handler cannot stop the
        /// refresh task that calls FireAutoRefreshStationery.
        /// </summary>
        protected virtual void OnAutoRefreshStationery(EventArgs e)
        {
            try
            {
                EventHandler evt = AutoRefreshStationery;
                if (evt != null)
                    evt(this, e);
            }
            catch
            {
            }
        }

        internal void FireAutoRefreshStationery()
        {
            OnAutoRefreshStationery(new EventArgs());
        }

        public StationeryRefreshTask StationeryRefreshTask { get; private set; }

        /// <summary>
        /// Builds the refresh task disabled, enables it only through the stationery-refresh XML
        /// section, and wires three named notifications to the handlers below. The task starts only
        /// if the XML left it enabled. Config must already be loaded, which is why Initialize calls
        /// this late and only in client mode.
        /// </summary>
        private void InitStationeryRefreshTask()
        {
            StationeryRefreshTask = new StationeryRefreshTask();
            StationeryRefreshTask.Enabled = false;
            if (Config.StationeryRefresh.XmlElement["stationery-refresh"] != null)
            {
                StationeryRefreshTask.ReadFromXml(Config.StationeryRefresh.XmlElement["stationery-refresh"]);
            }
            StationeryRefreshTask.Application = this;

            StationeryRefreshTask.InitEvent("renteBexNET_NotifyRefreshStationery", new EventHandler(StationeryRefreshHandler));
            StationeryRefreshTask.InitEvent("renteBexNET_NotifySuspendCapture", new EventHandler(SuspendCaptureHandler));
            StationeryRefreshTask.InitEvent("renteBexNET_NotifyResumeCapture", new EventHandler(ResumeCaptureHandler));

            if (StationeryRefreshTask.Enabled)
                StationeryRefreshTask.Start();
        }

        /// <summary>
        /// Forwards the named refresh notification back to the task itself.
        /// </summary>
        private void StationeryRefreshHandler(object sender, EventArgs e)
        {
            StationeryRefreshTask.RefreshStationeryHandler();    
        }

        /// <summary>
        /// Static, so the flag is shared by every Application instance, including one created later
        /// by Reinitialize. The suspend and resume notifications toggle it, and it starts as
        /// enabled.
        /// </summary>
        private static bool captureEnabled = true;
        private void SuspendCaptureHandler(object sender, EventArgs e)
        {
            captureEnabled = false;
        }

        private void ResumeCaptureHandler(object sender, EventArgs e)
        {
            captureEnabled = true;
        }

        public static bool CaptureEnabled { get { return captureEnabled; } }

        /// <summary>
        /// Performs the whole startup sequence. Later steps read objects built by earlier ones:
        /// Config must exist before the path and folder steps, Stationeries and Port before
        /// OnStationeryChanged, and Config.MonitoredFolder before the drop-zone thread starts.
        /// Exceptions from steps without their own handler, such as Config.Load or
        /// ProcessMigrateStat, propagate to the caller of Current or Reinitialize.
        /// </summary>
        private void Initialize()
        {
            Log.Information("Initialize() 1");

            Log.Information("Initialize() 2");
            // Runs before Config exists and depends only on IsClient. On success it calls the two
            // PDF library unlock methods. On failure RefreshAllStationeries sets the library's
            // non-public demoText field instead.
            if (Test())
            {
                Log.Information("Initialize() 3");
                PdfNET.License.Unlock();
                Log.Information("Initialize() 4");
                PdfNET.License.UnlockService();
            }
            else
            {
                Log.Information("Initialize() 5");
                RefreshAllStationeries();
            }
            SetDefaults();
            Log.Information("Initialize() 6");

            Log.Information("Initialize() 7");
            // Called with false on every start, whatever Test() returned.
            PbView.PbViewDoc.Unlock(false);
            Log.Information("Initialize() 8");

            ActionManager = new ActionManager();
            Log.Information("Initialize() 9");
            ClientActions = new ActionCollection(true);
            Log.Information("Initialize() 10");
            Folders = new renteBexFolderCollection(this);
            Log.Information("Initialize() 11");
            Config = new renteBexConfig(this);
            Log.Information("Initialize() 12");

            string configPath = GetConfigFilePath();

            Log.Information("Initialize() 13: " + configPath);

            // A client with no per-user configuration gets a copy of the install-folder file if
            // one exists, otherwise of the common-folder file. If neither exists, Config.Load runs
            // on a missing path. A custom configuration path is checked the same way.
            if (IsClient)
                if (!FileName.SafeFileExists(configPath))
                {
                    string oldpath1 = GetInstallConfigFilePathClient();
                    if (FileName.SafeFileExists(oldpath1))
                        FileName.SafeCopyFile(oldpath1, configPath);
                    else
                    {
                        string oldpath2 = GetCommonConfigFilePathClient();
                        if (FileName.SafeFileExists(oldpath2))
                            FileName.SafeCopyFile(oldpath2, configPath);
                    }
                }

            Log.Information("Initialize() 14");
            Config.Load(configPath);
            Log.Information("Initialize() 15");
            ChangeLanguage();

            // An empty stationery folder setting defaults to a Stationeries subfolder of the
            // application-data folder. A configured one is resolved and created if it is missing.
            if (string.IsNullOrEmpty(Config.StationeryFolder))
            {
                string f = GetAppDataFolder();
                f = System.IO.Path.Combine(f, "Stationeries");
                FileName.SafeCreateFolder(f);
                Config.StationeryFolder = f;
            }
            else
                FileName.SafeCreateFolder(Config.GetSolvedStationeryFolder());

            Log.Information("Initialize() 16");

            // SyncStats runs in both modes. Only the client also migrates PDFs from the older
            // per-user stationery folder, and both must finish before the collection below reads
            // the folder.
            if (IsClient)
            {
                SyncStats();
                MigrateStationeries();
            }
            else
                SyncStats();

            Log.Information("Initialize() 17");
            // Only the client gets a default DropZone folder. A server keeps whatever
            // MonitoredFolder the configuration holds.
            if (IsClient)
            {
                string f = Config.MonitoredFolder;
                if (string.IsNullOrEmpty(f))
                {
                    f = System.IO.Path.Combine(GetAppDataFolder(), "DropZone");
                    FileName.SafeCreateFolder(f);
                    Config.MonitoredFolder = f;
                }
            }

            Stationeries = new StationeryCollection(Config.GetSolvedStationeryFolder());
            Log.Information("Initialize() 18");

            // Both branches end with ReadFiles. When the configuration has a stationeries section,
            // its settings are read first, before the files in the folder are scanned.
            XmlElement ex1 = Config.StationeriesSection.XmlElement["stationeries"];
            if (ex1 != null)
            {
                Stationeries.ReadFromXml(ex1);
                Stationeries.ReadFiles(Config.CreateStationeryDefaults());
            }
            else
                Stationeries.ReadFiles(Config.CreateStationeryDefaults());

            Log.Information("Initialize() 19");
            // Without a saved action-list, the client actions are seeded with defaults: most
            // actions are disabled, and save-as is enabled to write to My Documents under the
            // original name and extension, overwriting, with the save dialog shown.
            XmlElement ex2 = Config.ActionsSection.XmlElement["action-list"];
            if (ex2 != null)
                ClientActions.ReadFromXml(ex2);
            else
            {
                ClientActions["run"].Enabled = false;
                ClientActions["email"].Enabled = false;
                ClientActions["QuickPrint / PrintServer"].Enabled = false;
                ClientActions["email"].SetProperty("EngineTypeInt", 2); // EmailEngineType.Outlook (006)
                ClientActions["email"].SetProperty("Silent", false);
                ClientActions["metadata"].Enabled = false;
                ClientActions["security"].Enabled = false;
                IAction saveAction = ClientActions["saveas"];
                saveAction.Enabled = true;
                saveAction.SetProperty("FolderPath", NETCommon.Shell.Folders.GetMyDocumentsFolder());
                saveAction.SetProperty("FileName", "%ORIGNAME%.%ORIGEXT%");
                saveAction.SetProperty("Overwrite", true);
                saveAction.SetProperty("ShowSaveAs", true);
            }
            Log.Information("Initialize() 20");
            // Any Stationery entry is removed from the client list. ProcessClient applies the
            // stationery separately through AddStationery, between RunVars and Run.
            IAction stationeryAction = this.ClientActions.FindByName("Stationery");
            if (stationeryAction != null)
                this.ClientActions.Remove(stationeryAction);
            Log.Information("Initialize() 21");
            Config.LoadFolders();

            // The log folder falls back to the common application-data folder in both modes,
            // unlike the client's per-user folders.
            if (string.IsNullOrEmpty(Config.LogFolder))
            {
                string x = NETCommon.Shell.Folders.GetCommonAppDataFolder();
                x = System.IO.Path.Combine(x, GetName());

                FileName.SafeCreateFolder(x);
                Config.LogFolder = x;
            }

            Log.Information("Initialize() 22");
            // This default always uses the per-user application-data folder, even in server mode.
            if (string.IsNullOrEmpty(Config.FileCaptureFolder))
            {
                Config.FileCaptureFolder = System.IO.Path.Combine(NETCommon.Shell.Folders.GetAppDataFolder(), string.Format("{0}\\FileCapture", GetName()));
                FileName.SafeCreateFolder(Config.FileCaptureFolder);
            }

            Log.Information("Initialize() 23");
            // The action XML defaults to renteBexActions.xml in the mode's application-data
            // folder.
            if (string.IsNullOrEmpty(Config.ActionXmlFileName))
                Config.ActionXmlFileName = "renteBexActions.xml";

            if (string.IsNullOrEmpty(Config.ActionXmlFolder))
                Config.ActionXmlFolder = GetAppDataFolder();

            Log.Information("Initialize() 24");
            BatchProcessor = new BatchProcessor(this);

            Log.Information("Initialize() 25");
            // Port is created for both modes, but only the client initialises and configures it.
            // OnStationeryChanged later returns early when the port does not exist.
            Port = new renteBexPort(this);
            Log.Information("Initialize() 26");

            if (IsClient)
            {
                Log.Information("Initialize() 27");

                // Port configuration and monitoring run only when Port.Init() succeeds.
                // GetWaitMode() chooses between the wait and async capture modes.
                if (Port.Init())
                {
                    Log.Information("Initialize() 28");
                    Port.ConfigurePort();
                    Log.Information("Initialize() 29");
                    Port.ConfigurePortMonitoring((Port.GetWaitMode()) ? enmCaptureMode.wait : enmCaptureMode.async);
                }
                Log.Information("Initialize() 30");
                // Pushes the saved selection's paper size to the port at startup. This requires
                // Stationeries and Port to be set above.
                OnStationeryChanged(this.SelectedStationery);
                Log.Information("Initialize() 31");
                InitStationeryRefreshTask();
                Log.Information("Initialize() 32");
            }
            Q = new FileQueue();
            // The drop-zone watcher starts only for a client whose configuration has monitoring
            // enabled.
            if (IsClient)
            {
                if (Config.MonitoredFolderEnabled)
                    StartMonitorDropZone();
            }
        }

        /// <summary>
        /// Body of the watcher thread. It collects Created and Changed notifications for *.pdf
        /// files and fires one event after every pending file has been quiet for more than 1.5
        /// seconds. For example, with writes to a.pdf at 0.0 s and again at 1.0 s, the 100 ms
        /// timeouts at 2.0 s still see 1.0 s of quiet and keep waiting. At about 2.6 s every entry
        /// qualifies, so the dictionaries are cleared and the event is raised.
        /// </summary>
        private void DropZoneThreadProc(object data)
        {
            try
            {
                try
                {
                    // Reads the folder through Current, not through this instance. If the folder
                    // is missing or invalid, the constructor throws, the outer catch swallows it,
                    // and the thread ends at once through the finally block.
                    string folder = Current.Config.MonitoredFolder;
                    using (FileSystemWatcher watcher = new FileSystemWatcher(folder, "*.pdf"))
                    {
                        // Kept on, so that changes between two WaitForChanged calls are not lost.
                        watcher.EnableRaisingEvents = true;
                        // Each WaitForChanged call returns within 100 ms even when nothing
                        // changes, so the loop can re-check both the cancel flag and the quiet
                        // timer.
                        int waitTimeout = 100;
                        double quietSeconds = 1.5;

                        DateTime lastEv = DateTime.Now;
                        // Both dictionaries are keyed by the lower-cased file name, so changes
                        // that differ only in case are merged. changedNames keeps the last
                        // spelling seen and changeTimes keeps the time of the last change.
                        Dictionary<string, string> changedNames = new Dictionary<string, string>();
                        Dictionary<string, DateTime> changeTimes = new Dictionary<string, DateTime>();

                        while (!dropThreadCancel)
                        {
                            try
                            {
                                WaitForChangedResult result = watcher.WaitForChanged(WatcherChangeTypes.Created | WatcherChangeTypes.Changed, waitTimeout);
                                if (result.TimedOut)
                                {
                                    int quietCount = 0;
                                    DateTime now = DateTime.Now;
                                    foreach (KeyValuePair<string, DateTime> pair in changeTimes)
                                        if ((now - pair.Value).TotalSeconds > quietSeconds)
                                            quietCount++;
                                    // When nothing is pending, both counts are 0, so this branch
                                    // also runs on idle timeouts. It then just clears empty
                                    // dictionaries and fires nothing.
                                    if (quietCount == changeTimes.Count)
                                    {
                                        List<string> keys = new List<string>();
                                        foreach (KeyValuePair<string, string> pair in changedNames)
                                            keys.Add(Path.Combine(folder, pair.Value));
                                        changedNames.Clear();
                                        changeTimes.Clear();
                                        if (keys.Count > 0)
                                        {
                                            try
                                            {
                                                // The event carries every PDF now in the folder, not
                                                // only the changed ones. The list of changed paths
                                                // is used only if listing the folder fails.
                                                string [] pdfFiles = Directory.GetFiles(folder, "*.pdf");
                                                FireMonitoredDropZoneEvent(pdfFiles);
                                            }
                                            catch
                                            {
                                                FireMonitoredDropZoneEvent(keys.ToArray());
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    string k = result.Name.ToLower();
                                    lastEv = DateTime.Now;
                                    changedNames[k] = result.Name;
                                    changeTimes[k] = lastEv;
                                }
                            }
                            catch
                            {
                                // Any failure while waiting or dispatching is swallowed, and the
                                // loop sleeps 100 ms before trying again.
                                System.Threading.Thread.Sleep(100);
                            }
                        }
                    }
                }
                catch { }
            }
            finally
            {
                // Runs however the thread ends, so that StartMonitorDropZone can start a new
                // thread and StopMonitorDropZone's wait is released.
                dropZoneThread = null;
                try
                {
                    if (dropZoneEvent != null)
                        dropZoneEvent.Set();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Exceptions thrown by subscribers are swallowed here, so the watcher loop keeps running
        /// after a handler fails.
        /// </summary>
        protected virtual void OnMonitoredDropZoneEvent(MonitoredDropZoneEventArgs e)
        {
            try
            {
                EventHandler<MonitoredDropZoneEventArgs> evt = MonitoredDropZoneEvent;
                if (evt != null)
                    evt(this, e);
            }
            catch
            {
            }
        }

        private void FireMonitoredDropZoneEvent(string[] files)
        {
            OnMonitoredDropZoneEvent(new MonitoredDropZoneEventArgs(files));
        }

        /// <summary>
        /// Does nothing if a watcher thread is already set. Otherwise it clears the cancel flag and
        /// starts a background thread, which cannot keep the process alive, then pauses the caller
        /// for 100 ms.
        /// </summary>
        public void StartMonitorDropZone()
        {
            if (dropZoneThread != null)
                return;
            dropThreadCancel = false;
            dropZoneEvent = new ManualResetEvent(false);
            dropZoneThread = new Thread(new ParameterizedThreadStart(DropZoneThreadProc));
            dropZoneThread.IsBackground = true;
            dropZoneThread.Start(dropZoneEvent);
            System.Threading.Thread.Sleep(100);
        }

        /// <summary>
        /// Sets the cancel flag and waits at most one second for the thread's exit signal. It
        /// returns after that timeout even if the thread is still running, and dropZoneThread is
        /// cleared only by the thread itself.
        /// </summary>
        public void StopMonitorDropZone()
        {
            if (dropZoneThread == null)
                return;
            try
            {

                dropThreadCancel = true;
                dropZoneEvent.WaitOne(1000, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the full paths of the PDFs in the monitored folder, oldest last-write time
        /// first. A server, a client with monitoring disabled, or any I/O failure gets an empty
        /// array instead of an exception.
        /// </summary>
        public string[] GetFilesFromDropZone()
        {
            if (IsClient && Config.MonitoredFolderEnabled)
            {
                try
                {
                    List<FileInfo> fis = new List<FileInfo>();
                    string folder = Config.MonitoredFolder;
                    string[] files = Directory.GetFiles(folder, "*.pdf");
                    foreach (string path in files)
                    {
                        FileInfo fi = new FileInfo(path);
                        fis.Add(fi);
                    }
                    fis.Sort(delegate(FileInfo f1, FileInfo f2) { return f1.LastWriteTime.CompareTo(f2.LastWriteTime); });
                    List<string> fileList = new List<string>();
                    foreach (FileInfo fi in fis)
                        fileList.Add(fi.FullName);
                    return fileList.ToArray();
                }
                catch 
                {
                    return new string[] { };
                }
            }
            return new string[] { };
        }

        /// <summary>
        /// Lazily creates and initialises the singleton on first read. If Initialize throws,
        /// current has already been assigned, so later reads return the partly initialised instance
        /// without retrying.
        /// </summary>
        public static Application Current
        {
            get
            {
                if (current == null)
                {
                    Log.Information("initializing Application.Current");
                    Reinitialize();
                }
                return current;
            }
        }

        /// <summary>
        /// Replaces the singleton with a new, fully initialised instance. The previous instance is
        /// neither disposed nor saved, and its drop-zone thread, port setup and event subscribers
        /// stay with it.
        /// </summary>
        public static void Reinitialize()
        {
            Log.Information("Reinitialize");
            current = new Application();
            current.Initialize();
        }

        /// <summary>
        /// One-time copy of the bundled stationery PDFs from the program folder into the stationery
        /// folder. IsProtected is always true, so only the CopyDefStat flag decides whether it
        /// runs. The finally block sets the flag even when the copy fails, so there is never a
        /// second attempt.
        /// </summary>
        private void SyncStats()
        {
            if (!IsProtected)
                return;
            if (Config.CopyDefStat)
                return;
            try
            {
                string src = System.IO.Path.Combine(NETCommon.Shell.Folders.GetCurrentProcessFolder(), "Stationeries");
                string dst = Config.GetSolvedStationeryFolder();
                string[] files = System.IO.Directory.GetFiles(src, "*.pdf");
                foreach (string f in files)
                {
                    string dstF = System.IO.Path.Combine(dst, System.IO.Path.GetFileName(f));
                    FileName.SafeCopyFile(f, dstF);
                }
            }
            catch { }
            finally
            {
                Config.CopyDefStat = true;
            }
        }

        /// <summary>
        /// Processing order: RunVars first fills the context's variables, then the stationery is
        /// applied, or PdfDocument.InitDefaults is called when stat is null, then the enabled
        /// client actions run. The enabled array is passed unchanged to both RunVars and Run.
        /// Errors from AddStationery are collected in the returned context's Errors, not thrown.
        /// </summary>
        public ActionContext ProcessClient(string filePath, Stationery stat, string subtype, bool[] enabled)
        {
            ActionContext ctx = new ActionContext();
            ctx.Init(filePath);
            ctx.IsBatch = false;
            ctx.Stationeries = this.Stationeries;
            this.ClientActions.RunVars(filePath, ctx, enabled);
            if (stat != null)
                AddStationery(filePath, ctx, stat, subtype);
            else
            {
                PdfNET.PdfDocument.InitDefaults(filePath);
            }
            this.ClientActions.Run(filePath, ctx, enabled);
            return ctx;
        }

        public ActionContext ProcessClient(string filePath, Stationery stat, bool[] enabled)
        {
            return ProcessClient(filePath, stat, null, enabled);
        }

        public ActionContext ProcessClient(string filePath, Stationery stat)
        {
            return ProcessClient(filePath, stat, null);
        }

        public static renteBex.SplitByText.TextSearchOptions SplitTextOptions { get; set; }

        public void AddStationery(string filePath, ActionContext context, Stationery stat)
        {
            AddStationery(filePath, context, stat, null);
        }

        public void AddStationery(string filePath, Stationery stat)
        {
            AddStationery(filePath, stat, null);
        }

        /// <summary>
        /// Applies a stationery on its own, outside ProcessClient. It builds a fresh context, runs
        /// only the variable step with a null enabled array, then applies the stationery. It
        /// returns true when no errors were collected.
        /// </summary>
        public bool AddStationery(string filePath, Stationery stat, string subtype)
        {
            ActionContext ctx = new ActionContext();
            ctx.IsBatch = false;
            ctx.Stationeries = this.Stationeries;
            this.ClientActions.RunVars(filePath, ctx, null);
            AddStationery(filePath, ctx, stat, subtype);
            return (ctx.Errors.Count == 0);
        }

        /// <summary>
        /// Temporarily switches the shared Stationery object to the requested subtype and switches
        /// it back in the finally block. A null or empty subtype leaves the object untouched.
        /// Failures while setting or running the action are added to context.Errors, but exceptions
        /// from CreateInstanceOf or Init propagate. Done runs before the action is disposed by the
        /// using block.
        /// </summary>
        public void AddStationery(string filePath, ActionContext context, Stationery stat, string subtype)
        {
            string oldstsubtype = stat.Subtype;

            if (!string.IsNullOrEmpty(subtype))
                stat.Subtype = subtype;

            try
            {
                using (IAction action = this.ActionManager.CreateInstanceOf("stationery"))
                {
                    action.Init();
                    try
                    {
                        action.SetProperty("Stationery", stat);
                        action.Run(filePath, context);
                    }
                    catch (Exception ex)
                    {
                        context.Errors.Add(new ActionException(String.Format(Resources.strFmtErrorExecutingAction, action.Name), ex));
                    }
                    finally
                    {
                        action.Done();
                    }
                }
            }
            finally
            {
                if (!string.IsNullOrEmpty(subtype))
                    stat.Subtype = oldstsubtype;
            }
        }

        public void MigrateStationeries()
        {
            ProcessMigrateStat();
        }

        /// <summary>
        /// One-time migration of PDFs from the older per-user renteBex\Stationery folder into the
        /// resolved stationery folder. The finally block clears MigrateStat on every path,
        /// including the early return when the old folder is missing. There is no catch, so an I/O
        /// exception still propagates to Initialize.
        /// </summary>
        public void ProcessMigrateStat()
        {
            if (!Config.MigrateStat)
                return;
            try
            {
                string oFolder = NETCommon.Shell.Folders.GetAppDataFolder();
                oFolder = System.IO.Path.Combine(oFolder, @"renteBex\Stationery");
                if (!FileName.SafeFolderExists(oFolder))
                    return;

                string[] files = System.IO.Directory.GetFiles(oFolder, "*.pdf");
                foreach (string f in files)
                {
                    string dst = FileName.ChangeFolderOfFile(f, Config.GetSolvedStationeryFolder());
                    FileName.SafeCopyFile(f, dst);
                }
            }
            finally
            {
                this.Config.MigrateStat = false;
            }
        }

        /// <summary>
        /// XmlResolver is set to null, so DTDs and external entities are not fetched while loading.
        /// Parse errors propagate to the caller.
        /// </summary>
        public Batch CreateBatchFromFile(string filePath)
        {
            Batch b = new Batch(this);
            XmlDocument dox = new XmlDocument();
            dox.XmlResolver = null;
            dox.Load(filePath);
            b.ReadFromXml(dox.DocumentElement);
            return b;
        }

        public Batch CreateBatchFromXml(string xml)
        {
            Batch b = new Batch(this);
            XmlDocument dox = new XmlDocument();
            dox.XmlResolver = null;
            dox.LoadXml(xml);
            b.ReadFromXml(dox.DocumentElement);
            return b;
        }

        public static void DeleteBatchPages(string filePath, int startPage, int endPage)
        {
            renteBexFolder.DeleteBatchPagesFromFile(filePath, startPage, endPage);
        }

        public static Dictionary<string, string> ExtractVariablesFromPdf(string pdfPath, out int startPage, out int endPage)
        {
            string text = "";
            startPage = -1;
            endPage = -1;
            try
            {
                using (PdfReader reader = new PdfReader(pdfPath))
                {
                    bool foundBatch = false;
                    int pageNumber = 1;
                    int beginPos = -1;
                    int endPos = -1;
                    foreach (PdfPage page in reader.GetPages())
                    {
                        ExtractedContent ex = page.Contents.ExtractText(DecodeOptions.RawText);
                        string t = "";
                        foreach (TextChunk tc in ex.TextChunks)
                            t += tc.ToString();
                        text += t;

                        // Positions are searched in the accumulated text, not the single page. A
                        // marker split across two pages is still found, and it is attributed to
                        // the page on which its text completes.
                        if (!foundBatch)
                            if ((beginPos = text.IndexOf("@@BEGIN_VAR@@")) >= 0)
                            {
                                foundBatch = true;
                                startPage = pageNumber;
                            }
                        if ((endPos = text.IndexOf("@@END_VAR@@")) >= 0)
                        {
                            endPage = pageNumber;
                            break;
                        }
                        pageNumber++;
                    }
                    if (beginPos == -1 || endPos == -1)
                        return null;
                    // If the end marker comes before the begin marker, the length here is negative
                    // and Substring throws, which the outer catch turns into a null result.
                    text = text.Substring(beginPos, endPos - beginPos + "@@END_VAR@@".Length);
                }
                text = text.Replace("@@BEGIN_VAR@@", "").Replace("@@END_VAR@@", "").Replace("@@", "|");
                Dictionary<string, string> ht = new Dictionary<string, string>();
                foreach (string pg in text.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string pg2 = pg.Trim('\n', '\r');
                    string pg3 = pg2.Trim('\r', '\n').Trim();
                    // The key is everything before the first '{' and the value lies between that
                    // brace and the last '}'. Entries without that pair are skipped. A '}' with no
                    // '{' makes Substring throw, so the whole result becomes null. A duplicate key
                    // keeps its last value.
                    int i = pg3.IndexOf('{');
                    int j = pg3.LastIndexOf('}');
                    if (i < j)
                    {
                        string key = pg3.Substring(0, i);
                        string value = pg3.Substring(i + 1, j - i - 1);
                        ht[key] = value;
                    }
                }
                return ht;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same page scan as ExtractVariablesFromPdf, but the start is the first &lt;batch&gt; or,
        /// failing that, &lt;?xml. The result is the raw text from that start through
        /// &lt;/batch&gt;, with no parsing. It returns null when either end is missing or on any
        /// error.
        /// </summary>
        public static string ExtractBatchFromPdf(string pdfPath, out int startPage, out int endPage)
        {
            string text = "";
            startPage = -1;
            endPage = -1;
            try
            {
                using (PdfReader reader = new PdfReader(pdfPath))
                {
                    bool foundBatch = false;
                    int pageNumber = 1;
                    int beginPos = -1;
                    int endPos = -1;
                    foreach (PdfPage page in reader.GetPages())
                    {
                        ExtractedContent ex = page.Contents.ExtractText(DecodeOptions.RawText);
                        string t = "";
                        foreach (TextChunk tc in ex.TextChunks)
                            t += tc.ToString();
                        text += t;

                        if (!foundBatch)
                            if ((beginPos = text.IndexOf("<batch>")) >= 0)
                            {
                                foundBatch = true;
                                startPage = pageNumber;
                            }
                            else if ((beginPos = text.IndexOf("<?xml")) >= 0)
                            {
                                foundBatch = true;
                                startPage = pageNumber;
                            }
                        if ((endPos = text.IndexOf("</batch>")) >= 0)
                        {
                            endPage = pageNumber;
                            break;
                        }
                        pageNumber++;
                    }
                    if (beginPos == -1 || endPos == -1)
                        return null;
                    text = text.Substring(beginPos, endPos - beginPos + "</batch>".Length);
                }
                return text;
            }
            catch
            {
                return null;
            }
        }

        public renteBexPort Port { get; private set; }

        /// <summary>
        /// Stored only as a name in Config, so the selection survives a reload of the collection
        /// and is saved with the configuration.
        /// </summary>
        public string SelectedStationeryName
        {
            get { return this.Config.SelectedStationery; }
            set { this.Config.SelectedStationery = value; }
        }

        /// <summary>
        /// Applies to the client only, and only when the port exists, so in other cases
        /// StationeryChanged is never raised. A stationery with a known size sets the port paper
        /// size and margins, and the final flag is true when the stationery skips different
        /// orientations or has an alternate file. Otherwise the application's own paper size is
        /// used.
        /// </summary>
        protected void OnStationeryChanged(Stationery stationery)
        {
            if (!IsClient)
                return;
            if (!this.Port.IsPortExists())
                return;
            if (stationery != null)
            {
                SizeF sz = stationery.GetStationerySize();
                if (sz != SizeF.Empty)
                {
                    this.Port.ChangePaperSize(sz.Width, sz.Height,
                        stationery.PrinterMargins.Left, stationery.PrinterMargins.Top, stationery.PrinterMargins.Right, stationery.PrinterMargins.Bottom,
                        stationery.SkipDifferentOrientation || stationery.HasAltFilePath());
                }
                else
                    this.Port.UseApplicationPaperSize();
            }
            else
                this.Port.UseApplicationPaperSize();
            try
            {
                // Handler exceptions are swallowed so that a failing subscriber cannot undo a
                // selection change.
                EventHandler evt = StationeryChanged;
                if (evt != null)
                    evt(this, new EventArgs());
            }
            catch
            {
            }
        }

        /// <summary>
        /// The getter resolves the stored name on each read, so it returns null when the name is
        /// empty or no longer matches a file. The setter stores FormName, or an empty name for
        /// null, and then re-applies the paper size even when the value has not changed.
        /// </summary>
        public Stationery SelectedStationery
        {
            get { return Stationeries.FindByName(SelectedStationeryName); }
            set
            {
                if (value == null)
                    SelectedStationeryName = "";
                else
                    SelectedStationeryName = value.FormName;
                OnStationeryChanged(value);
            }
        }

        /// <summary>
        /// An unknown name resolves to null and clears the selection.
        /// </summary>
        public void SelectStationeryByName(string name)
        {
            SelectedStationery = Stationeries.FindByName(name);
        }

        /// <summary>
        /// Scans every .pmdx file in the stationery folder for mdx-field elements and returns their
        /// names prefixed with ExtrVar., without duplicates and in the order first seen. Unreadable
        /// files are skipped, and a missing folder gives an empty array.
        /// </summary>
        public string[] GetVariableNames()
        {
            List<string> fieldNames = new List<string>();
            try
            {
                string iFolder = Config.GetSolvedStationeryFolder();
                string[] files = System.IO.Directory.GetFiles(iFolder, "*.pmdx");
                foreach (string f in files)
                {
                    try
                    {
                        XmlDocument dox = new XmlDocument();
                        dox.XmlResolver = null;
                        dox.Load(f);
                        foreach (XmlElement xe in dox.DocumentElement.GetElementsByTagName("mdx-field"))
                        {
                            string fname = "ExtrVar." + xe.Attributes["name"].Value;
                            if (!fieldNames.Contains(fname))
                                fieldNames.Add(fname);
                        }
                    }
                    catch { }
                }
            }
            catch { }
            return fieldNames.ToArray();
        }

        /// <summary>
        /// Loads mcl1.dll from the GetMAYComputerFolder() folder, creates m1.M1 with the three
        /// arguments, and invokes its V method. It returns true only when the result converts to 2
        /// or 3. Any load, reflection or conversion failure gives false.
        /// </summary>
        private static bool Test(string appID, int i0, int i1)
        {
            try
            {
                Assembly mcl1 = Assembly.LoadFile(System.IO.Path.Combine(NETCommon.Shell.Folders.GetMAYComputerFolder(), "mcl1.dll"));
                if (mcl1 == null)
                    return false;
                object o = mcl1.CreateInstance("m1.M1", true, BindingFlags.CreateInstance, null, new object[] { appID, i0, i1 }, CultureInfo.InvariantCulture, null);
                object r = o.GetType().InvokeMember("V", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public, null, o, new object[0]);
                int result = Convert.ToInt32(r);
                return (result == 2) || (result == 3);
            }
            catch
            {
                return false;
            }
        }

        internal static bool TestClient()
        {
            return renteBex.Core.Application.Test("2PC", 0, 4);
        }

        internal static bool TestServer()
        {
            return renteBex.Core.Application.Test("2IS", 0, 4);
        }

        /// <summary>
        /// Picks the server or client variant from IsClient, so IsClient must be set before
        /// Initialize calls it.
        /// </summary>
        internal static bool Test()
        {
            return (!IsClient) ? TestServer() : TestClient();
        }

        /// <summary>
        /// Sets the non-public static demoText field of the PdfNET.PdfDemo type through reflection.
        /// Failures, including the type not being found, are swallowed.
        /// </summary>
        internal static void RefreshAllStationeries()
        {
            
            try
            {
                Assembly assembly = Assembly.Load("PdfNET");
                Type t = assembly.GetType("PdfNET.PdfDemo", false, true);
                t.InvokeMember("demoText", System.Reflection.BindingFlags.SetField | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null, null, new object[] { "renteBex.NET DEMO - www.vendor.example" });
            }
            catch
            {
            }
        }

        /// <summary>
        /// Repeats the startup check and, on success, calls the same two unlock methods as
        /// Initialize. On failure it only returns false and does not touch demoText.
        /// </summary>
        public bool ProcessRefreshStationeries()
        {
            if (Test())
            {
                PdfNET.License.Unlock();
                PdfNET.License.UnlockService();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always true, which is why SyncStats never returns at its first check.
        /// </summary>
        public bool IsProtected
        {
            get { return true; }
        }

        HttpChannel channel;

        public void RegisterServer()
        {
            try
            {
                IDictionary props = new Hashtable();
                props["port"] = port;
                props["bindTo"] = "127.0.0.1";
                channel = new HttpChannel(props, null, null);
                ChannelServices.RegisterChannel(channel, false);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(renteBexServerRemoting), "renteBexServerRemoting", WellKnownObjectMode.Singleton);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Errors are swallowed, including calling this when RegisterServer never created a
        /// channel.
        /// </summary>
        public void UnregisterServer()
        {
            try
            {
                ChannelServices.UnregisterChannel(channel);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a proxy for the server object at localhost on the same port field. The as cast
        /// yields null if the returned object is not a renteBexServerRemoting.
        /// </summary>
        public renteBexServerRemoting GetRemotingClient()
        {
            string url = String.Format("http://localhost:{0}/renteBexServerRemoting", port);

            object remoteObject = Activator.GetObject(typeof(renteBexServerRemoting), url);

            return remoteObject as renteBexServerRemoting;
        }
    }
}
