/*
 * Receives PDF files from a print port, a drop zone or the file queue and sends each through batch
 * discovery and processing, while a tray icon gives the user menus for stationeries, options and
 * queues. A port or drop-zone file goes through ReceiveFileUI, which either imports it into the
 * file queue or passes it to ReceiveFile. ReceiveFile copies or moves the file into a per-user
 * temp folder and posts it to the thread pool, which marshals ProcessFile back onto the UI thread.
 * ProcessFile builds a Batch from embedded or external XML, or falls back to the selected
 * stationery, shows the processing form, and always ends by calling MakeReady. Background threads
 * and Windows Forms timers handle temp-file cleanup, stationery refresh and one-shot drop-zone
 * pickup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using renteBex.Actions;
using renteBex.Actions.Stationery;
using renteBex.Core;
using Application = renteBex.Core.Application;
using NS = NETCommon.Shell;
using NU = NETCommon.UI;
using NUU = NETCommon.UI.Utils;

namespace renteBex.UI
{
    // Notes:
    // Always show a MainForm, we need at least a form to
    // because it's easier and standard to handle it
    // there are code that requires a form to be visible
    // it is not our priority to search the source of error
    // for the application to work without a form visible
    // it works just like Adobe...just a MainForm with custom
    // name
    public class MainFormClient : Form
    {
        /// <summary>
        /// Holds the three values ReceiveFile passes to QueueFileProcessed, because a thread-pool
        /// WaitCallback accepts only one object argument.
        /// </summary>
        private class QueueFileData
        {
            public string FilePath { get; set; }
            public bool FromQueue { get; set; }
            public bool FromPort { get; set; }

            public QueueFileData()
            {
                this.FilePath = "";
                this.FromQueue = false;
                this.FromPort = false;
            }
        }

        #region Member Variables (32)

        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose; the tray context menu
        /// is registered in it through its constructor.
        /// </summary>
        private IContainer components;
        private NU.TrayIcon trayIcon;
        private ContextMenuStrip ctxTray;
        private ToolStripMenuItem mnuStationeries;
        private ToolStripSeparator aToolStripMenuItem;
        private ToolStripMenuItem mnuExit;
        private ToolStripMenuItem mnuConfig;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem mnuAskForOptions;
        private ToolStripSeparator aToolStripMenuItem1;
        private ToolStripMenuItem mnuInfo;
        private ToolStripSeparator aToolStripMenuItem2;
        private ToolStripSeparator aToolStripMenuItem3;
        private ToolStripMenuItem mnuShowDropZone;
        private ToolStripMenuItem mnuEnableFileQueue;
        private ToolStripMenuItem mnuShowFileQueue;
        /// <summary>
        /// Null whenever no drop zone window exists; the window's Disposed handler resets it so the
        /// next ShowDropZone builds a new one.
        /// </summary>
        private DropZoneForm frmDropZone;
        /// <summary>
        /// Null whenever no queue window exists; reset by the window's Disposed handler, so
        /// ShowFileQueue creates a fresh form after the old one closes.
        /// </summary>
        private QueueForm frmQueue;
        private delegate void AutoRefreshStationeryDelegate();
        /// <summary>
        /// Non-null only while mnuConfig_Click has its configuration dialog open; refreshTimer_Tick
        /// reads it to push refreshed stats to that dialog.
        /// </summary>
        private Form configForm;
        private StatusStrip mainStatusStrip;
        private ToolStrip mainToolStrip;
        private ToolStripLabel toolStripLabel1;
        private ToolStripComboBox cmb;

        /// <summary>
        /// 100 ms UI-thread timer that polls shouldRefresh; see refreshTimer_Tick.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        /// <summary>
        /// Set by AutoRefreshStationery and cleared by refreshTimer_Tick after it rebuilds the
        /// stationery menu and tooltip, so several refresh events between two ticks produce a
        /// single rebuild.
        /// </summary>
        private bool shouldRefresh;
        /// <summary>
        /// Background thread started by PeriodicallyDeleteFiles; it loops for the life of the
        /// process.
        /// </summary>
        private System.Threading.Thread thDeleteTempFiles;
        /// <summary>
        /// Paths of files copied by ReceiveFile; every access goes through Enqueue or Dequeue,
        /// which lock on this instance because both the UI thread and other threads may reach it.
        /// </summary>
        private Queue<string> receivedFiles = new Queue<string>();

        #endregion Member Variables

        #region Windows Form Designer generated code

        /// <summary>
        /// components holds the tray context menu, so disposing it here releases the menu together
        /// with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The tray context menu lists its items in display order. mnuStationeries has no Click
        /// handler; ShowStationeries fills its drop-down at run time. Each menu item's Click is
        /// wired to the matching handler further down.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainFormClient));
            this.mainStatusStrip = new StatusStrip();
            this.mainToolStrip = new ToolStrip();
            this.toolStripLabel1 = new ToolStripLabel();
            this.cmb = new ToolStripComboBox();
            this.trayIcon = new NU.TrayIcon();
            this.ctxTray = new ContextMenuStrip(this.components);
            this.mnuAskForOptions = new ToolStripMenuItem();
            this.aToolStripMenuItem3 = new ToolStripSeparator();
            this.mnuShowDropZone = new ToolStripMenuItem();
            this.mnuEnableFileQueue = new ToolStripMenuItem();
            this.mnuShowFileQueue = new ToolStripMenuItem();
            this.aToolStripMenuItem1 = new ToolStripSeparator();
            this.mnuStationeries = new ToolStripMenuItem();
            this.aToolStripMenuItem = new ToolStripSeparator();
            this.mnuConfig = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.mnuInfo = new ToolStripMenuItem();
            this.aToolStripMenuItem2 = new ToolStripSeparator();
            this.mnuExit = new ToolStripMenuItem();
            this.mainToolStrip.SuspendLayout();
            this.ctxTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainStatusStrip
            // 
            this.mainStatusStrip.AccessibleDescription = null;
            this.mainStatusStrip.AccessibleName = null;
            resources.ApplyResources(this.mainStatusStrip, "mainStatusStrip");
            this.mainStatusStrip.BackgroundImage = null;
            this.mainStatusStrip.Font = null;
            this.mainStatusStrip.Name = "mainStatusStrip";
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.AccessibleDescription = null;
            this.mainToolStrip.AccessibleName = null;
            resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
            this.mainToolStrip.BackgroundImage = null;
            this.mainToolStrip.Font = null;
            this.mainToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            this.mainToolStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripLabel1,
                this.cmb});
            this.mainToolStrip.Name = "mainToolStrip";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AccessibleDescription = null;
            this.toolStripLabel1.AccessibleName = null;
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            this.toolStripLabel1.BackgroundImage = null;
            this.toolStripLabel1.Name = "toolStripLabel1";
            // 
            // cmb
            // 
            this.cmb.AccessibleDescription = null;
            this.cmb.AccessibleName = null;
            resources.ApplyResources(this.cmb, "cmb");
            this.cmb.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb.Name = "cmb";
            // 
            // trayIcon
            // 
            this.trayIcon.ContextMenuStrip = this.ctxTray;
            this.trayIcon.Form = null;
            this.trayIcon.Icon = ((Icon)(resources.GetObject("trayIcon.Icon")));
            this.trayIcon.Text = "";
            // 
            // ctxTray
            // 
            this.ctxTray.AccessibleDescription = null;
            this.ctxTray.AccessibleName = null;
            resources.ApplyResources(this.ctxTray, "ctxTray");
            this.ctxTray.BackgroundImage = null;
            this.ctxTray.Font = null;
            this.ctxTray.Items.AddRange(new ToolStripItem[] {
                this.mnuAskForOptions,
                this.aToolStripMenuItem3,
                this.mnuShowDropZone,
                this.mnuEnableFileQueue,
                this.mnuShowFileQueue,
                this.aToolStripMenuItem1,
                this.mnuStationeries,
                this.aToolStripMenuItem,
                this.mnuConfig,
                this.toolStripSeparator2,
                this.mnuInfo,
                this.aToolStripMenuItem2,
                this.mnuExit});
            this.ctxTray.Name = "ctxTray";
            // 
            // mnuAskForOptions
            // 
            this.mnuAskForOptions.AccessibleDescription = null;
            this.mnuAskForOptions.AccessibleName = null;
            resources.ApplyResources(this.mnuAskForOptions, "mnuAskForOptions");
            this.mnuAskForOptions.BackgroundImage = null;
            this.mnuAskForOptions.Name = "mnuAskForOptions";
            this.mnuAskForOptions.ShortcutKeyDisplayString = null;
            this.mnuAskForOptions.Click += new EventHandler(this.mnuAskForOptions_Click);
            // 
            // aToolStripMenuItem3
            // 
            this.aToolStripMenuItem3.AccessibleDescription = null;
            this.aToolStripMenuItem3.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem3, "aToolStripMenuItem3");
            this.aToolStripMenuItem3.Name = "aToolStripMenuItem3";
            // 
            // mnuShowDropZone
            // 
            this.mnuShowDropZone.AccessibleDescription = null;
            this.mnuShowDropZone.AccessibleName = null;
            resources.ApplyResources(this.mnuShowDropZone, "mnuShowDropZone");
            this.mnuShowDropZone.BackgroundImage = null;
            this.mnuShowDropZone.Name = "mnuShowDropZone";
            this.mnuShowDropZone.ShortcutKeyDisplayString = null;
            this.mnuShowDropZone.Click += new EventHandler(this.mnuShowDropZone_Click);
            // 
            // mnuEnableFileQueue
            // 
            this.mnuEnableFileQueue.AccessibleDescription = null;
            this.mnuEnableFileQueue.AccessibleName = null;
            resources.ApplyResources(this.mnuEnableFileQueue, "mnuEnableFileQueue");
            this.mnuEnableFileQueue.BackgroundImage = null;
            this.mnuEnableFileQueue.Name = "mnuEnableFileQueue";
            this.mnuEnableFileQueue.ShortcutKeyDisplayString = null;
            this.mnuEnableFileQueue.Click += new EventHandler(this.mnuEnableFileQueue_Click);
            // 
            // mnuShowFileQueue
            // 
            this.mnuShowFileQueue.AccessibleDescription = null;
            this.mnuShowFileQueue.AccessibleName = null;
            resources.ApplyResources(this.mnuShowFileQueue, "mnuShowFileQueue");
            this.mnuShowFileQueue.BackgroundImage = null;
            this.mnuShowFileQueue.Name = "mnuShowFileQueue";
            this.mnuShowFileQueue.ShortcutKeyDisplayString = null;
            this.mnuShowFileQueue.Click += new EventHandler(this.mnuShowFileQueue_Click);
            // 
            // aToolStripMenuItem1
            // 
            this.aToolStripMenuItem1.AccessibleDescription = null;
            this.aToolStripMenuItem1.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem1, "aToolStripMenuItem1");
            this.aToolStripMenuItem1.Name = "aToolStripMenuItem1";
            // 
            // mnuStationeries
            // 
            this.mnuStationeries.AccessibleDescription = null;
            this.mnuStationeries.AccessibleName = null;
            resources.ApplyResources(this.mnuStationeries, "mnuStationeries");
            this.mnuStationeries.BackgroundImage = null;
            this.mnuStationeries.Name = "mnuStationeries";
            this.mnuStationeries.ShortcutKeyDisplayString = null;
            // 
            // aToolStripMenuItem
            // 
            this.aToolStripMenuItem.AccessibleDescription = null;
            this.aToolStripMenuItem.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem, "aToolStripMenuItem");
            this.aToolStripMenuItem.Name = "aToolStripMenuItem";
            // 
            // mnuConfig
            // 
            this.mnuConfig.AccessibleDescription = null;
            this.mnuConfig.AccessibleName = null;
            resources.ApplyResources(this.mnuConfig, "mnuConfig");
            this.mnuConfig.BackgroundImage = null;
            this.mnuConfig.Name = "mnuConfig";
            this.mnuConfig.ShortcutKeyDisplayString = null;
            this.mnuConfig.Click += new EventHandler(this.mnuConfig_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.AccessibleDescription = null;
            this.toolStripSeparator2.AccessibleName = null;
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // mnuInfo
            // 
            this.mnuInfo.AccessibleDescription = null;
            this.mnuInfo.AccessibleName = null;
            resources.ApplyResources(this.mnuInfo, "mnuInfo");
            this.mnuInfo.BackgroundImage = null;
            this.mnuInfo.Name = "mnuInfo";
            this.mnuInfo.ShortcutKeyDisplayString = null;
            this.mnuInfo.Click += new EventHandler(this.mnuInfo_Click);
            // 
            // aToolStripMenuItem2
            // 
            this.aToolStripMenuItem2.AccessibleDescription = null;
            this.aToolStripMenuItem2.AccessibleName = null;
            resources.ApplyResources(this.aToolStripMenuItem2, "aToolStripMenuItem2");
            this.aToolStripMenuItem2.Name = "aToolStripMenuItem2";
            // 
            // mnuExit
            // 
            this.mnuExit.AccessibleDescription = null;
            this.mnuExit.AccessibleName = null;
            resources.ApplyResources(this.mnuExit, "mnuExit");
            this.mnuExit.BackgroundImage = null;
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.ShortcutKeyDisplayString = null;
            this.mnuExit.Click += new EventHandler(this.mnuExit_Click);
            // 
            // MainFormClient
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.mainStatusStrip);
            this.Name = "MainFormClient";
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.ctxTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Received Files (2)

        /// <summary>
        /// Appends a received file path under the queue lock; Dequeue is its only consumer.
        /// </summary>
        private void Enqueue(string file)
        {
            lock (this.receivedFiles)
            {
                this.receivedFiles.Enqueue(file);
            }
        }

        /// <summary>
        /// Returns the oldest queued path, or an empty string when the queue is empty or the
        /// dequeue throws, so callers check with string.IsNullOrEmpty instead of catching.
        /// </summary>
        private string Dequeue()
        {
            try
            {
                lock (this.receivedFiles)
                {
                    if (this.receivedFiles.Count > 0)
                    {
                        return this.receivedFiles.Dequeue();
                    }

                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        #endregion Received Files

        #region Constructors (1)

        public MainFormClient()
        {
            // Must run first: every later step touches controls that InitializeComponent creates.
            this.InitializeComponent();

            Log.Information("MainFormClient() 1");
            // Fills the stationery submenu before the combo box extension and the tray icon text
            // read the current stationery state.
            this.ShowStationeries();
            Log.Information("MainFormClient() 2");
            StationeryComboBoxExtension ext = new StationeryComboBoxExtension(this.cmb.ComboBox);
            Log.Information("MainFormClient() 3");
            // Keeps the extension object reachable at least until this point; nothing else here
            // stores a reference to it.
            GC.KeepAlive(ext);
            Log.Information("MainFormClient() 4");
            // Port, stationery and refresh events may be raised off the UI thread, so each handler
            // checks InvokeRequired before touching controls.
            Application.Current.Port.EndDocPort +=
                new EventHandler<renteBexPortEventArgs>(this.Port_EndDocPort);
            Log.Information("MainFormClient() 5");
            Application.Current.StationeryChanged +=
                new EventHandler(this.Current_StationeryChanged);
            Log.Information("MainFormClient() 6");
            Application.Current.AutoRefreshStationery +=
                new EventHandler(this.Current_AutoRefreshStationery);
            Log.Information("MainFormClient() 7");
            this.UpdateIcon();
            Log.Information("MainFormClient() 8");

            this.trayIcon.DoubleClick += new EventHandler(this.trayIcon_DoubleClick);
            Log.Information("MainFormClient() 9");
            this.mnuAskForOptions.Checked = Application.Current.Config.AskOptions;
            Log.Information("MainFormClient() 10");

            // Runs one cleanup pass at once on its own background thread; PeriodicallyDeleteFiles
            // below starts a second thread that also cleans immediately and then every ten
            // minutes.
            DeleteTempFilesAsync();
            Log.Information("MainFormClient() 11");

            PeriodicallyDeleteFiles();

            // Stationery refresh requests only set a flag; this timer applies them on the UI
            // thread at most every 100 ms.
            refreshTimer = new System.Windows.Forms.Timer();
            refreshTimer.Interval = 100;
            refreshTimer.Tick += new EventHandler(this.refreshTimer_Tick);
            refreshTimer.Start();

            // Restores the drop zone window when the saved configuration says it was visible;
            // ShowDropZone also writes the setting back to true.
            if (Application.Current.Config.ShowDropZone)
            {
                this.ShowDropZone();
                this.mnuShowDropZone.Checked = true;
            }

            this.mnuEnableFileQueue.Checked = Application.Current.Config.EnableFileQueue;

            // Monitored drop-zone files arrive through this event and are treated as files to
            // delete after import (see Current_MonitoredDropZoneEvent).
            Application.Current.MonitoredDropZoneEvent += Current_MonitoredDropZoneEvent;

            // The two body rectangles are stored as AppDomain data under fixed keys;
            // ExitApplication reads the same keys back and saves them into the configuration, so
            // whatever is stored under them at exit is what gets persisted. Failures here are
            // ignored, leaving the keys unset.
            try
            {
                Rectangle bodyRect;

                bodyRect = Application.Current.Config.HtmlBodyRect;
                AppDomain.CurrentDomain.SetData("HtmlBodyRect", bodyRect);

                bodyRect = Application.Current.Config.TextBodyRect;
                AppDomain.CurrentDomain.SetData("TextBodyRect", bodyRect);
            }
            catch
            {
            }
        }

        #endregion Constructors

        #region Delegate and events

        /// <summary>
        /// Delegate shapes used with Control.Invoke to run ProcessFile, UpdateIcon and
        /// ReceiveFilesFromMonitoredDropZone on the UI thread.
        /// </summary>
        private delegate void ProcessFileDelegate(string file, bool fromQueue, bool fromPort);
        private delegate void UpdateIconDelegate();
        private delegate void ReceiveFilesFromMonitoredDropZoneDelegate(string[] files);

        /// <summary>
        /// Passes true as deleteImportedFile, so files picked up from the monitored drop zone are
        /// imported with deletion of the original requested.
        /// </summary>
        private void ReceiveFilesFromMonitoredDropZone(string[] files)
        {
            this.ReceiveFilesUI(files, true);
        }

        /// <summary>
        /// Raised by the application's drop-zone monitor, possibly on a worker thread; Invoke
        /// blocks that thread until the UI thread has handled the files. Exceptions, including
        /// those from the dialogs shown while receiving, are swallowed so the monitor keeps
        /// running.
        /// </summary>
        private void Current_MonitoredDropZoneEvent(object sender, MonitoredDropZoneEventArgs e)
        {
            try
            {
                ReceiveFilesFromMonitoredDropZoneDelegate d = this.ReceiveFilesFromMonitoredDropZone;

                if (InvokeRequired)
                {
                    this.Invoke(d, new object[] { e.Files });
                }
                else
                {
                    d(e.Files);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the queue window on first use and brings an existing one to the front otherwise,
        /// so at most one queue window exists at a time.
        /// </summary>
        private void ShowFileQueue()
        {
            if (this.frmQueue == null)
            {
                this.frmQueue = new QueueForm(this);
                // Clearing the field on disposal is what lets a later call create a new window
                // after the user closes this one.
                this.frmQueue.Disposed += delegate(Object o, EventArgs e)
                {
                    this.frmQueue = null;
                };

                this.frmQueue.Show();
            }
            else
            {
                this.frmQueue.Activate();
                this.frmQueue.SetForeground();
            }
        }

        /// <summary>
        /// Closing a modeless form disposes it, which triggers the Disposed handler set in
        /// ShowFileQueue and clears frmQueue.
        /// </summary>
        private void HideFileQueue()
        {
            if (this.frmQueue != null)
            {
                this.frmQueue.Close();
            }
        }

        /// <summary>
        /// Same single-instance pattern as ShowFileQueue. The drop zone is kept TopMost so it stays
        /// above other windows as a drag target. The visible state is also persisted in the
        /// configuration and mirrored in the menu check mark.
        /// </summary>
        private void ShowDropZone()
        {
            if (this.frmDropZone == null)
            {
                this.frmDropZone = new DropZoneForm(this);
                this.frmDropZone.TopMost = true;
                this.frmDropZone.Disposed += delegate(Object o, EventArgs e)
                {
                    this.frmDropZone = null;
                };

                this.frmDropZone.Show();
            }
            else
            {
                this.frmDropZone.Activate();
            }

            Application.Current.Config.ShowDropZone = true;
            this.mnuShowDropZone.Checked = true;
        }

        /// <summary>
        /// Closes the window if open and records the hidden state in both the configuration and the
        /// menu.
        /// </summary>
        private void HideDropZone()
        {
            if (this.frmDropZone != null)
            {
                this.frmDropZone.Close();
            }

            Application.Current.Config.ShowDropZone = false;
            this.mnuShowDropZone.Checked = false;
        }

        /// <summary>
        /// Marshals to the UI thread when needed; the target only raises the shouldRefresh flag, so
        /// the actual rebuild happens on the next refreshTimer tick.
        /// </summary>
        private void Current_AutoRefreshStationery(object sender, EventArgs e)
        {
            try
            {
                if (InvokeRequired)
                {
                    AutoRefreshStationeryDelegate d = new AutoRefreshStationeryDelegate(AutoRefreshStationery);
                    this.Invoke(d);
                }
                else
                {
                    AutoRefreshStationery();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Double-clicking the tray icon runs exactly the same path as choosing the configuration
        /// menu item.
        /// </summary>
        private void trayIcon_DoubleClick(object sender, EventArgs e)
        {
            this.mnuConfig.PerformClick();
        }

        private void AutoRefreshStationery()
        {
            this.shouldRefresh = true;
        }

        /// <summary>
        /// Returns at once when no refresh is pending. Otherwise it stops the timer during the
        /// rebuild and restarts it in finally, so polling continues even when the rebuild throws;
        /// the outer finally clears the flag in every case, including after a failed rebuild.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            if (!this.shouldRefresh)
            {
                return;
            }

            try
            {
                var t = sender as System.Windows.Forms.Timer;
                t.Stop();

                try
                {
                    this.ShowStationeries();
                    this.UpdateIcon();

                    // The dialog is only notified when it is the client configuration form and is
                    // currently open (configForm is cleared when it closes).
                    var cfg = this.configForm as ClientConfigForm;
                    if (cfg != null)
                    {
                        cfg.NotifyRefreshStats();
                    }
                }
                catch
                {
                }
                finally
                {
                    t.Start();
                }
            }
            finally
            {
                this.shouldRefresh = false;
            }
        }

        /// <summary>
        /// Stationery selection changes only affect the tooltip, so only UpdateIcon is marshaled
        /// here; the menu is rebuilt through the auto-refresh path.
        /// </summary>
        private void Current_StationeryChanged(object sender, EventArgs e)
        {
            try
            {
                if (InvokeRequired)
                {
                    UpdateIconDelegate d = new UpdateIconDelegate(UpdateIcon);
                    this.Invoke(d);
                }
                else
                {
                    UpdateIcon();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The tooltip text always starts with "renteBex.NET", followed by the stationery form name
        /// and, if one is present, the subtype's display name.
        /// </summary>
        private void UpdateIcon()
        {
            // Resetting the text first means repeated calls never append the name and subtype more
            // than once.
            this.trayIcon.Text = "renteBex.NET";

            if (Application.Current.SelectedStationery != null)
            {
                string name = Application.Current.SelectedStationery.FormName;
                string subtype = Application.Current.SelectedStationery.Subtype;

                this.trayIcon.Text += " " + name;

                if (!string.IsNullOrEmpty(subtype))
                {
                    this.trayIcon.Text += " " + StationerySubtype.Name2DisplayName(subtype);
                }
            }
        }

        /// <summary>
        /// Builds port event arguments for the given path and calls Port_EndDocPort directly,
        /// driving the same code path as a real end-of-document port event.
        /// </summary>
        private void TestEndDocPort(string file)
        {
            renteBexPortEventArgs args = new renteBexPortEventArgs();
            args.FilePath = file;

            this.Port_EndDocPort(this, args);
        }

        /// <summary>
        /// The fixed sample file is copied to a second path first because the port path moves its
        /// input, so the sample itself is kept for the next run.
        /// </summary>
        private void TestEndDocPort()
        {
            string test = "D:\\Tests\\rentebex.pdf";
            string inputFile = "d:\\tests\\rentebex2.pdf";

            NS.FileName.SafeCopyFile(test, inputFile, true);
            this.TestEndDocPort(inputFile);
        }

        /// <summary>
        /// Lets the user pick a PDF; an empty result means the dialog was cancelled and nothing
        /// happens. The pick is copied to a fixed input path before simulating the port for the
        /// same reason as in TestEndDocPort().
        /// </summary>
        private void TestEndDocPortEx()
        {
            string file = NUU.FileFolderSelection.GetOpenFileName("*.pdf|*.pdf");

            if (string.IsNullOrEmpty(file))
            {
                return;
            }

            string inputFile = "d:\\tests\\rentebexInput.pdf";

            NS.FileName.SafeCopyFile(file, inputFile, true);
            this.TestEndDocPort(inputFile);
        }
        #region Port (2)

        /// <summary>
        /// Stages a file in a fresh temp folder and schedules its processing. Port files are moved,
        /// any other source is copied; on success the path is queued and handed to the thread pool,
        /// and on any failure MakeReady is called here because ProcessFile, whose finally normally
        /// does it, will not run.
        /// </summary>
        public void ReceiveFile(string filePath, bool fromPort, bool fromQueue)
        {
            renteBexLogEntry eo1 = new renteBexLogEntry();

            eo1.FilePath = filePath;
            eo1.Format = "ReceiveFile port: {0}, queue: {1}";
            eo1.Params = new object[] { fromPort, fromQueue };
            Log.Information(eo1);

            DateTime dt = DateTime.Now;
            // Folder name is "tmp_" followed by the local time's year, month, day, hour, minute,
            // second and millisecond, concatenated without separators or padding; DeleteTempFiles
            // later removes empty folders matching "tmp_*".
            string tmpFolder = string.Format("tmp_{0}{1}{2}{3}{4}{5}{6}",
                dt.Year, dt.Month, dt.Day,
                dt.Hour, dt.Minute, dt.Second, dt.Millisecond);

            string sysTmp = Path.GetTempPath();
            // Staging happens under the system temp path plus the user name, the same root
            // DeleteTempFiles scans.
            string userTemp = Path.Combine(sysTmp, Environment.UserName);
            string filePath2 = Path.Combine(userTemp, tmpFolder);

            bool folderCreated = NS.FileName.SafeCreateFolder(filePath2);
            Log.Information("Destination temp folder: {0}", filePath2);

            // A failed folder creation is only logged; the move or copy below then fails and leads
            // to MakeReady.
            if (!folderCreated)
            {
                Log.Error("Failed to create tmp folder: {0}", filePath2);
            }

            string bodyWoExt = Path.GetFileNameWithoutExtension(filePath);

            // Solve for XML output bulk printing
            // Remove page numbers from files so they do not interfere with clean up
            int underscore = bodyWoExt.IndexOf('$');
            // Despite its name, underscore holds the index of '$'. Everything before '$' is always
            // dropped; the trailing "_N" is removed only when N is the prefix plus one. Example:
            // "3$report_4" gives item "3", rest "report_4", page "4", and 3 + 1 == 4, so the name
            // becomes "report". "3$report_7" keeps "report_7", and "x$report_4" keeps "report_4"
            // because "x" does not parse.
            if (underscore >= 0)
            {
                try
                {
                    string item = bodyWoExt.Substring(0, underscore);
                    bodyWoExt = bodyWoExt.Substring(underscore + 1);

                    int underscorePage = bodyWoExt.LastIndexOf('_');
                    if (underscorePage > 0)
                    {
                        string page = bodyWoExt.Substring(underscorePage + 1);
                        int itemId = 0;
                        int pageId = 0;

                        if (int.TryParse(item, out itemId)
                            && int.TryParse(page, out pageId)
                            && itemId + 1 == pageId)
                        {
                            bodyWoExt = bodyWoExt.Substring(0, underscorePage);
                        }
                    }
                }
                catch
                {
                }
            }
            // The staged copy always gets a .pdf extension, whatever the source extension was.
            string filePath3 = bodyWoExt + ".pdf";

            filePath3 = Path.Combine(filePath2, filePath3);
            Log.Information("Destination filepath: {0}", filePath3);

            // Replaces the path with one that does not yet exist, so two files with the same body
            // name in one temp folder do not overwrite each other.
            filePath3 = NS.FileName.GetUniquePath(filePath3, 2000);
            Log.Information("Destination unique filepath: {0}", filePath3);

            // A port file is moved, so the spool file disappears from its original location; files
            // from other sources are copied with overwrite allowed and stay where they were.
            bool copied = fromPort ?
                NS.FileName.SafeMoveFile(filePath, filePath3) :
                NS.FileName.SafeCopyFile(filePath, filePath3, true);

            if (copied)
            {
                renteBexLogEntry eo = new renteBexLogEntry();

                eo.FilePath = filePath3;
                eo.Format = fromPort ? "File moved to new destination" : "File copied to new destination";

                Log.Information(eo);
            }
            else
            {
                Log.Error("Failed to copy/move file from {0} to {1}",
                    filePath, filePath3);
            }

            if (copied)
            {
                // The path is also placed on receivedFiles; t_Tick is the method that dequeues
                // from it.
                this.Enqueue(filePath3);
                renteBexLogEntry eo2 = new renteBexLogEntry();
                eo2.FilePath = filePath3;
                eo2.Format = "Schedule file processing";
                Log.Information(eo2);

                try
                {
                    QueueFileData data = new QueueFileData();
                    data.FilePath = filePath3;
                    data.FromQueue = fromQueue;
                    data.FromPort = fromPort;

                    // The work item runs QueueFileProcessed on a pool thread, which marshals
                    // ProcessFile back to the UI thread; this lets ReceiveFile return before
                    // processing starts.
                    bool added = ThreadPool.QueueUserWorkItem(
                        new WaitCallback(this.QueueFileProcessed),
                        data);

                    // A refused work item means ProcessFile will never run, so readiness is
                    // signalled here instead.
                    if (!added)
                    {
                        renteBexLogEntry eo3 = new renteBexLogEntry();
                        eo3.FilePath = filePath3;
                        eo3.Format = "Not queued";
                        Log.Error(eo3);

                        MakeReady();
                    }
                    else
                    {
                        renteBexLogEntry eo4 = new renteBexLogEntry();
                        eo4.Format = "Queued";
                        eo4.FilePath = filePath3;
                        Log.Information(eo4);
                    }
                }
                catch (Exception)
                {
                    MakeReady();
                }
            }
            else
            {
                MakeReady();
            }
            Log.Information("ReceiveFile End");
        }

        /// <summary>
        /// Runs on a thread-pool thread. Invoke blocks this thread until ProcessFile finishes on
        /// the UI thread, including any modal dialogs it shows. Exceptions from the invoke are
        /// swallowed.
        /// </summary>
        private void QueueFileProcessed(object data)
        {
            var fileData = data as QueueFileData;
            string file = fileData.FilePath;
            ProcessFileDelegate d = this.ProcessFile;

            try
            {
                this.Invoke(d, file, fileData.FromQueue, fileData.FromPort);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Offers to open the queue window now; ServiceNotification lets the box show on the active
        /// desktop even though the main form is hidden. Any answer other than Yes leaves the queue
        /// untouched.
        /// </summary>
        public void AskReleaseQueue()
        {
            var res = MessageBox.Show(Properties.Resources.strAskReleaseQueue,
                this.Text,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1,
                MessageBoxOptions.ServiceNotification);

            if (res == DialogResult.Yes)
            {
                this.ShowFileQueue();
            }
        }

        public void ReceiveFilesUI(string[] filePaths)
        {
            this.ReceiveFilesUI(filePaths, false);
        }

        /// <summary>
        /// Null or empty input does nothing. A single file goes through ReceiveFileUI with
        /// deleteImportedFile passed as its fromPort argument, so a monitored drop-zone file (true)
        /// is treated like a port file. Several files are all imported into the queue, and the user
        /// is asked once about releasing it.
        /// </summary>
        public void ReceiveFilesUI(string[] filePaths, bool deleteImportedFile)
        {
            if (filePaths == null || filePaths.Length == 0)
            {
                return;
            }

            if (filePaths.Length == 1)
            {
                this.ReceiveFileUI(filePaths[0], deleteImportedFile);
                return;
            }

            foreach (string filePath in filePaths)
            {
                // The queue import receives the delete flag for each file, so with
                // deleteImportedFile true the originals are handed over for deletion.
                Application.Current.Q.Import(filePath, deleteImportedFile);
            }

            this.AskReleaseQueue();
        }

        /// <summary>
        /// Signals readiness by writing the text "ready" into bribera.rd under
        /// CommonApplicationData\renteBex.NET\&lt;user&gt;. If writing fails, it retries every 100
        /// ms. The post-decrement test admits cnt values 100 down to 0, which is 101 attempts, or
        /// about 10 seconds, before giving up silently.
        /// </summary>
        public void MakeReady()
        {
            int cnt = 100;
            while (cnt-- >= 0)
            {
                try
                {
                    string commonData = Environment.GetFolderPath(
                        Environment.SpecialFolder.CommonApplicationData);
                    commonData = Path.Combine(commonData, "renteBex.NET");
                    commonData = Path.Combine(commonData, Environment.UserName);

                    try
                    {
                        // A failure to create the folder is ignored; if the folder is really
                        // missing, the write below throws and the outer catch retries after 100
                        // ms.
                        Directory.CreateDirectory(commonData);
                    }
                    catch
                    {
                    }

                    string filePath = Path.Combine(commonData, "bribera.rd");
                    File.WriteAllText(filePath, "ready");
                }
                catch
                {
                    System.Threading.Thread.Sleep(100);
                    continue;
                }

                // Reached only when the write succeeded, which ends the retry loop.
                break;
            }
        }

        /// <summary>
        /// Decides between queueing and immediate processing. With the file queue disabled, the
        /// file goes straight to ReceiveFile. With it enabled, FileQueueOptions == 1 asks the user
        /// first and any other value imports without asking; a "No" answer processes the file
        /// immediately instead.
        /// </summary>
        public void ReceiveFileUI(string filePath, bool fromPort)
        {
            renteBexLogEntry eo2 = new renteBexLogEntry();
            eo2.FilePath = filePath;
            eo2.Format = "ReceiveFileUI, fromPort: {0}";
            eo2.Params = new object[] { fromPort };
            Log.Information(eo2);

            if (Application.Current.Config.EnableFileQueue)
            {
                Log.Information("File queue enabled");
                bool confirmAndReleaseQueue = false;
                if (Application.Current.Config.FileQueueOptions == 1)
                {
                    Log.Information("Before ask add file to queue");
                    DialogResult res = MessageBox.Show(Properties.Resources.strAskAddToQueue,
                        this.Text,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1,
                        MessageBoxOptions.ServiceNotification);

                    if (res == DialogResult.Yes)
                    {
                        Log.Information("User answered yes");
                        // fromPort is passed as the second Import argument, the same position
                        // ReceiveFilesUI uses for its delete flag.
                        Application.Current.Q.Import(filePath, fromPort);
                        Log.Information("Afer import");
                        confirmAndReleaseQueue = true;
                    }
                    else
                    {
                        Log.Information("User answered no");
                        this.ReceiveFile(filePath, fromPort, false);
                        Log.Information("After receive file");
                    }
                }
                else
                {
                    Log.Information("Add file to queue, before import, without confirmation");
                    Application.Current.Q.Import(filePath, fromPort);
                    Log.Information("After import");
                    confirmAndReleaseQueue = true;
                }

                // A port file that was queued is not processed now, so readiness is signalled at
                // once. When the user answered No, ReceiveFile also leads to a MakeReady, so the
                // port file can be signalled twice.
                if (fromPort)
                {
                    this.MakeReady();
                }

                // Only after an actual import is the user asked whether to open the queue window.
                if (confirmAndReleaseQueue)
                {
                    Log.Information("Ask release queue");
                    this.AskReleaseQueue();
                    Log.Information("After ask release queue");
                }
            }
            else
            {
                Log.Information("Before receive file");
                this.ReceiveFile(filePath, fromPort, false);
                Log.Information("After receive file");
            }
            Log.Information("End ReceiveFileUI");
        }

        // Evento
        private void Port_EndDocPort(object sender, renteBexPortEventArgs e)
        {
            renteBexLogEntry eo1 = new renteBexLogEntry();
            eo1.FilePath = e.FilePath;
            eo1.Format = "Port_EndDocPort event";
            Log.Information(eo1);

            // The port raises this event on whatever thread it uses; Invoke runs ReceiveFileUI on
            // the UI thread with fromPort true and blocks the caller until it returns.
            if (InvokeRequired)
            {
                ReceiveFileUIDelegate d = new ReceiveFileUIDelegate(this.ReceiveFileUI);
                this.Invoke(d, e.FilePath, true);
            }
            else
            {
                this.ReceiveFileUI(e.FilePath, true);
            }
        }

        #endregion port
        #region Timer (1)

        /// <summary>
        /// One-shot handler: it stops and disposes its own timer, then processes at most one path
        /// from receivedFiles as a non-queue, non-port file. Errors are swallowed.
        /// </summary>
        private void t_Tick(object sender, EventArgs e)
        {
            var t = sender as System.Windows.Forms.Timer;
            t.Stop();
            t.Dispose();

            try
            {
                string file = this.Dequeue();

                if (!string.IsNullOrEmpty(file))
                {
                    this.ProcessFile(file, false, false);
                }
            }
            catch
            {
            }
        }

        #endregion
        #region Processing (2)

        /// <summary>
        /// Main processing pipeline. It checks the stationery license, then looks for batch
        /// instructions (XML embedded in the PDF, variables embedded in the PDF, a BATCH_FILE
        /// variable, or the configured ActionXml file). It then builds a Batch and, when one
        /// exists, applies its queue and settings before running its actions. Without a Batch it
        /// falls back to the selected stationery. The finally block calls MakeReady on every exit,
        /// including early returns and exceptions.
        /// </summary>
        private void ProcessFile(string filePath, bool fromProcessQueue, bool fromPort)
        {
            try
            {
                renteBexLogEntry eo = new renteBexLogEntry();
                eo.FilePath = filePath;
                eo.Format = "ProcessFile queue: {0}, port: {1}";
                eo.Params = new object[] { fromProcessQueue, fromPort };
                Log.Information(eo);

                // A false result means the stationery refresh or license check failed. The user
                // may continue anyway, in which case the output is stamped further down; "No", the
                // default button, ends processing here.
                if (!Application.Current.ProcessRefreshStationeries())
                {
                    var res = MessageBox.Show(Properties.Resources.strAskInvalidLicense,
                        NUU.AppMessageBox.Caption,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2,
                        MessageBoxOptions.ServiceNotification);

                    if (res != DialogResult.Yes)
                    {
                        return;
                    }
                }

                renteBexLogEntry eo2 = new renteBexLogEntry();
                eo2.FilePath = filePath;
                eo2.Format = "Queue: {0}";
                eo2.Params = new object[] { fromProcessQueue };
                Log.Information(eo2);

                // variables, batchXML and batchXMLPath carry the discovered batch source into the
                // creation block below. batchXML wins over batchXMLPath, and when both are empty
                // the stationery path runs.
                VariableCollection variables = null;
                bool searchActions = Application.Current.Config.SearchActions;
                string batchXML = "";
                string batchXMLPath = "";

                // must go first otherwise variables could not
                // be replaced
                int pagesAdded = 0;
                // Counts of pages inserted into the PDF for batch data and separators, filled by
                // the extraction calls; DeleteBatchPages later uses them to remove those pages
                // again.
                int separationPagesAdded = 0;

                // Files coming from the processing queue skip all batch discovery and go to the
                // stationery path unless something else supplies a batch.
                if (!fromProcessQueue)
                {
                    #region Not fromProcessQueue

                    if (searchActions)
                    {
                        Log.Information("Not from process queue, search for XML is checked, before extract batch from PDF");
                        batchXML = Application.ExtractBatchFromPdf(
                            filePath,
                            out pagesAdded,
                            out separationPagesAdded);
                        Log.Information("After extract batch from PDF");

                        Log.Information("BatchXML: \r\n{0}\r\n", batchXML);
                        if (!string.IsNullOrEmpty(batchXML))
                        {
                            Log.Information("batchXML is not empty, creating batch from XML");
                            Batch batch = Application.Current.CreateBatchFromXml(batchXML);
                            Log.Information("After creating batch");

                            // An embedded batch with no actions but with variables is used only as
                            // a variable source: the variables are cloned and batchXML is cleared,
                            // so the ActionXml lookup below still runs and can use them, for
                            // example a BATCH_FILE entry.
                            if (batch != null && !batch.AreActions()
                                && batch.Variables.Count > 0)
                            {
                                Log.Information("Batch is not null, no actions and variables > 0");
                                variables = batch.Variables.Clone();
                                Log.Information("Cloning variables, setting batchXML=''");
                                batchXML = "";
                            }
                        }
                        else
                        {
                            // With no embedded batch XML, plain key/value pairs are read from the
                            // PDF instead. When that returns null, variables stays null and the
                            // ActionXml lookup runs without substitutions.
                            Log.Information("BatchXML is empty, extracting variables...");
                            Dictionary<string, string> vars =
                                Application.ExtractVariablesFromPdf(
                                filePath,
                                out pagesAdded,
                                out separationPagesAdded);

                            if (vars != null)
                            {
                                variables = new VariableCollection();

                                foreach (var entry in vars)
                                {
                                    // Names are wrapped in percent signs, so a PDF key
                                    // "BATCH_FILE" becomes "%BATCH_FILE%", the form matched below
                                    // and used by Batch.ReplaceBatchVars.
                                    variables.Add(new Variable()
                                    {
                                        Name = "%" + entry.Key + "%",
                                        Value = entry.Value
                                    });
                                }

                                batchXML = "";
                            }
                            Log.Information("After extracting variables");
                        }
                    }
                    #endregion

                    // Runs only when the ActionXml feature is enabled and no embedded batch is
                    // pending. A BATCH_FILE variable that names an existing file takes priority
                    // over the configured folder and file name.
                    if (Application.Current.Config.EnableActionXml && string.IsNullOrEmpty(batchXML))
                    {
                        Log.Information("not from queue processing, EnableActionXML is on, and batchXML=''");
                        #region Normal Mode

                        string pathDefined = "";
                        if (variables != null)
                        {
                            foreach (Variable variable in variables)
                            {
                                // The comparison upper-cases only the variable name, so
                                // "%batch_file%" also matches; the first match wins.
                                if (variable.Name.ToUpper() == "%BATCH_FILE%")
                                {
                                    pathDefined = variable.Value;
                                    Log.Information("BATCH_FILE variable found: {0}", pathDefined);
                                    break;
                                }
                            }
                        }

                        // If path specified, that file is what we use
                        if (!string.IsNullOrEmpty(pathDefined) &&
                             NS.FileName.SafeFileExists(pathDefined))
                        {
                            batchXMLPath = pathDefined;

                            renteBexLogEntry eo5 = new renteBexLogEntry();
                            eo5.FilePath = batchXMLPath;
                            eo5.Format = "BatchXMLPath";
                            Log.Information(eo5);
                        }
                        else
                        {
                            Log.Information("No batchXMLPath");

                            // Otherwise ActionXML mode based on the configured file name
                            string folder = Application.Current.Config.ActionXmlFolder;

                            renteBexLogEntry eo2a = new renteBexLogEntry();
                            eo2a.Format = "ActionXmlFolder: {0}";
                            eo2a.Params = new object[] { folder };
                            Log.Information(eo2a);

                            // Folder may not exist so we must not create here
                            NETCommon.Variables.VariableSolver solver =
                                new NETCommon.Variables.VariableSolver(true);

                            // The configured file name may contain variables that the solver
                            // expands before the folder is applied.
                            string file = solver.Solve(
                                Application.Current.Config.ActionXmlFileName,
                                "",
                                true);

                            // The extension test is case-insensitive: "actions" becomes
                            // "actions.xml", while "Actions.XML" is left unchanged.
                            if (!file.ToLower().EndsWith(".xml"))
                            {
                                file += ".xml";
                            }

                            file = Path.Combine(folder, file);

                            renteBexLogEntry eo3 = new renteBexLogEntry();
                            eo3.FilePath = file;
                            eo3.Format = "ActionXmlFile";
                            Log.Information(eo3);

                            // When the resulting file does not exist, batchXMLPath stays empty and
                            // the file falls through to stationery processing.
                            if (NS.FileName.SafeFileExists(file))
                            {
                                batchXMLPath = file;

                                renteBexLogEntry eo4 = new renteBexLogEntry();
                                eo4.FilePath = file;
                                eo4.Format = "ActionXmlFile, batchXMLPath";
                                Log.Information(eo4);
                            }
                        }
                        #endregion
                    }
                }
                // Local copies of the configuration flags; batch settings may override them for
                // this file only, without changing the stored configuration.
                Batch batchX = null;
                bool autoPreview = Application.Current.Config.AutoPreview;
                bool askOptions = Application.Current.Config.AskOptions;
                bool deleteActionPages = Application.Current.Config.DeleteActionPages;
                bool displayStatus = Application.Current.Config.DisplayStatus;

                try
                {
                    #region batchXML or batchXMLPath
                    if (!string.IsNullOrEmpty(batchXML))
                    {
                        Log.Information("BatchXML not null \r\n{0}\r\n", batchXML);
                        try
                        {
                            if (variables != null)
                            {
                                // Variable placeholders are substituted in the raw XML text before
                                // parsing, so values can affect any part of the batch.
                                batchXML = Batch.ReplaceBatchVars(batchXML, variables);
                            }

                            batchX = Application.Current.CreateBatchFromXml(batchXML);
                        }
                        catch
                        {
                            batchX = null;
                        }

                        // An embedded batch that cannot be parsed stops processing. Answering Yes
                        // lets the user save the raw XML to a file, and write errors are ignored.
                        if (batchX == null)
                        {
                            Log.Information("failed to create batch, batch is null, asking user...");
                            var res = MessageBox.Show(
                                Properties.Resources.strInvalidBatchInFile,
                                "renteBex.NET",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button1,
                                MessageBoxOptions.DefaultDesktopOnly);

                            if (res == DialogResult.Yes)
                            {
                                string fileName = "";
                                SaveFileDialog sfdOutputXML = new SaveFileDialog();
                                sfdOutputXML.Filter = "XML |*.xml";
                                sfdOutputXML.FileName = "batch";

                                // Cancelling the save dialog leaves fileName empty, so nothing is
                                // written.
                                if (sfdOutputXML.ShowDialog(ForegroundWindow.GetCurrent()) != DialogResult.OK)
                                {
                                    fileName = "";
                                }
                                else
                                {
                                    fileName = sfdOutputXML.FileNames[0];
                                }

                                if (!string.IsNullOrEmpty(fileName))
                                {
                                    try
                                    {
                                        File.WriteAllText(fileName, batchXML);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // This return still passes through the outer finally, so MakeReady
                            // runs.
                            Log.Information("End ProcesFile");
                            return;
                        }
                    }
                    else if (!string.IsNullOrEmpty(batchXMLPath))
                    {
                        Log.Information("BatchXMLPath is not empty, creating batch....");
                        // With variables present, the XML file is loaded, its root element
                        // serialized back to text, placeholders substituted, and the batch built
                        // from that text. Without variables, the file is parsed directly.
                        if (variables != null)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(batchXMLPath);
                            string xml = Batch.ReplaceBatchVars(doc.DocumentElement.OuterXml, variables);
                            batchX = Application.Current.CreateBatchFromXml(xml);
                        }
                        else
                        {
                            batchX = Application.Current.CreateBatchFromFile(batchXMLPath);
                        }

                        if (batchX != null)
                        {
                            Log.Information("Batch created");
                        }
                        else
                        {
                            Log.Error("Batch not created");
                        }

                        // Unless KeepActionXml is set, the batch file is deleted after use,
                        // whether it came from BATCH_FILE or from the ActionXml folder.
                        if (!Application.Current.Config.KeepActionXml)
                        {
                            Log.Information("delete batchXML path");
                            NETCommon.Shell.FileName.SafeDeleteFile(batchXMLPath);
                        }
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    renteBexLogEntry logEntry = new renteBexLogEntry();
                    logEntry.Exception = ex;
                    logEntry.Format = "Processfile exception";
                    Log.Error(logEntry);
                }

                // Each batch setting overrides the local configuration copy only when the batch
                // defines it; undefined settings keep the configuration value.
                if (batchX != null)
                {
                    Log.Information("Batch not null, created, reading options from batch and configuring processing");

                    bool process = false;
                    bool addToQueue = false;
                    bool clearQueue = false;
                    bool enableQueue = false;
                    bool deleteOriginalFiles = false;

                    if (batchX.Settings != null)
                    {
                        if (batchX.Settings.IsAutoPreviewDefined)
                        {
                            autoPreview = batchX.Settings.AutoPreview;
                        }

                        if (batchX.Settings.IsAskOptionsDefined)
                        {
                            askOptions = batchX.Settings.AskOptions;
                        }

                        if (batchX.Settings.IsDeleteActionPagesDefined)
                        {
                            deleteActionPages = batchX.Settings.DeleteActionPages;
                        }

                        if (batchX.Settings.IsDisplayStatusDefined)
                        {
                            displayStatus = batchX.Settings.DisplayStatus;
                        }
                    }

                    // Queue instructions: clear, enable, add the current document, add listed
                    // documents, then save, and optionally open the queue window. Clearing or
                    // enabling alone leaves nothingToDo true, so processing continues below; any
                    // document added, or a process request, ends processing here.
                    if (batchX.Queue != null)
                    {
                        Log.Information("Batch.Queue not null");
                        bool nothingToDo = true;
                        clearQueue = batchX.Queue.ClearQueue;
                        process = batchX.Queue.Process;
                        addToQueue = batchX.Queue.HasCurrentDocument
                            && batchX.Queue.CurrentDocument.AddCurrentDocument;
                        enableQueue = batchX.Queue.Enable;
                        deleteOriginalFiles = batchX.Queue.DeleteOriginalFiles;

                        if (clearQueue)
                        {
                            Log.Information("Clear queue");
                            Application.Current.Q.Clear();
                        }

                        if (enableQueue)
                        {
                            Log.Information("Enable queue");
                            this.EnableFileQueue();
                        }

                        if (addToQueue)
                        {
                            renteBexLogEntry eoQ = new renteBexLogEntry();
                            eoQ.FilePath = filePath;
                            eoQ.Format = "addCurrentFile";
                            Log.Information(eoQ);

                            // The current document is recorded in the batch and imported under its
                            // computed bookmark name. When action pages are being deleted, they
                            // are stripped from the queued copy (item.FilePath), not from
                            // filePath.
                            batchX.Queue.CurrentDocument.Path = filePath;
                            FileQueueItem item =
                                Application.Current.Q.Import(filePath, deleteOriginalFiles);

                            item.DisplayName = batchX.Queue.CurrentDocument.ComputedBookmark;

                            if (deleteActionPages)
                            {
                                Log.Information("deleting batch pages");
                                Application.DeleteBatchPages(
                                    item.FilePath,
                                    pagesAdded,
                                    separationPagesAdded);
                                Log.Information("after deleting batch pages");
                            }
                            nothingToDo = false;
                        }

                        Log.Information("Before processing batch.Queue");

                        // Each listed document is imported with the same delete-original flag as
                        // the current one.
                        foreach (BatchQueueFile docX in batchX.Queue.Documents)
                        {
                            FileQueueItem item = Application.Current.Q.Import(docX.Path, deleteOriginalFiles);
                            item.DisplayName = docX.ComputedBookmark;
                            nothingToDo = false;
                        }

                        Log.Information("After processing batch.Queue, saving queue");
                        // Save after possible action(s)
                        Application.Current.Q.Save();
                        Log.Information("After saving queue");

                        if (process)
                        {
                            Log.Information("Processing queue, before show");
                            nothingToDo = false;
                            this.ShowFileQueue();
                            Log.Information("After show file queue");
                        }

                        if (!nothingToDo)
                        {
                            return;
                        }
                    }

                    // With askOptions, the user reviews the batch in AskBatchOptionsFrm first;
                    // cancelling ends processing. Only after OK are the action pages deleted and
                    // the PDF defaults initialized, and the client actions come from the dialog
                    // instead of the batch.
                    if (askOptions)
                    {
                        Log.Information("ask options");
                        // This second check stamps the PDF when the license check still fails,
                        // which is reached only after the user chose to continue at the first
                        // prompt.
                        if (!Application.Current.ProcessRefreshStationeries())
                        {
                            PdfNET.PdfDocument.Stamp(filePath);
                        }

                        Log.Information("Refresh, before AskBatchOptionsFrm");

                        AskBatchOptionsFrm f =
                            new AskBatchOptionsFrm(filePath, batchX, deleteActionPages,
                                autoPreview, pagesAdded, separationPagesAdded);

                        if (f.ShowDialog() != DialogResult.OK)
                        {
                            Log.Information("Cancelled");
                            return;
                        }

                        if (deleteActionPages)
                        {
                            Log.Information("Deleting batch pages");
                            Application.DeleteBatchPages(filePath, pagesAdded, separationPagesAdded);
                        }

                        renteBexLogEntry eof = new renteBexLogEntry();
                        eof.FilePath = filePath;
                        eof.Format = "Initializing PDF defaults";
                        Log.Information(eof);

                        // Defaults are initialized only after any page deletion, so they apply to
                        // the final page set.
                        PdfNET.PdfDocument.InitDefaults(filePath);

                        renteBexLogEntry eoX = new renteBexLogEntry();
                        eoX.FilePath = filePath;
                        eoX.Format = "After initializing PDF defaults";
                        Log.Information(eoX);

                        Log.Information("Before show ProcessClientForm");
                        new ProcessClientForm(filePath, f.ClientActions)
                        { DisplayStatus = displayStatus }.ShowDialog();
                        Log.Information("After show ProcessClientForm");
                    }
                    else
                    {
                        Log.Information("AskOptions is false");
                        // Without the options dialog, action pages are removed before stamping and
                        // initialization, and the actions come straight from the batch.
                        if (deleteActionPages)
                        {
                            Log.Information("deleting batch pages");
                            Application.DeleteBatchPages(filePath, pagesAdded, separationPagesAdded);
                            Log.Information("After deleting batch pages");
                        }

                        Log.Information("Refresh, before init PDF defaults");
                        if (!Application.Current.ProcessRefreshStationeries())
                        {
                            PdfNET.PdfDocument.Stamp(filePath);
                        }

                        renteBexLogEntry eof = new renteBexLogEntry();
                        eof.FilePath = filePath;
                        eof.Format = "Initializing PDF defaults";
                        Log.Information(eof);

                        PdfNET.PdfDocument.InitDefaults(filePath);

                        renteBexLogEntry eoX = new renteBexLogEntry();
                        eoX.FilePath = filePath;
                        eoX.Format = "After Initializing PDF defaults";
                        Log.Information(eoX);

                        Log.Information("Before show ProcessClientForm");
                        new ProcessClientForm(filePath, new ActionCollection(batchX.CreateActions()))
                        { DisplayStatus = displayStatus }.ShowDialog();
                        Log.Information("After show ProcessCLientForm");
                    }
                }
                else
                {
                    // No batch: the selected stationery is used, and the PDF is stamped when the
                    // license check fails.
                    Log.Information("Batch is null, normal processing");
                    if (!Application.Current.ProcessRefreshStationeries())
                    {
                        PdfNET.PdfDocument.Stamp(filePath);
                    }

                    var stat = Application.Current.SelectedStationery;
                    string subtype = null;
                    bool[] enabled = null;
                    string att_name = "";

                    // This reads the stored AskOptions setting instead of the local copy; with no
                    // batch, no batch setting could have changed it.
                    if (Application.Current.Config.AskOptions)
                    {
                        Log.Information("AskOptions");
                        renteBexLogEntry eo15 = new renteBexLogEntry();
                        eo15.FilePath = filePath;
                        eo15.Format = "Before show AskOptionsForm";
                        Log.Information(eo15);

                        AskOptionsForm f = new AskOptionsForm(filePath, false);
                        // The dialog starts from the configured auto-preview value; the user's
                        // choice is written back to the configuration below and persists for later
                        // files.
                        f.AutomaticPreview = Application.Current.Config.AutoPreview;

                        if (f.ShowDialog(ForegroundWindow.GetCurrent()) != DialogResult.OK)
                        {
                            Log.Information("Cancelled");
                            return;
                        }

                        Log.Information("After show AskOptionsForm");
                        att_name = f.AttachmanetName;

                        stat = f.GetSelectedStationery();
                        subtype = f.GetSelectedSubtype();
                        enabled = f.GetEnabled();

                        Application.Current.Config.AutoPreview = f.AutomaticPreview;

                        // A non-empty attachment name renames the file in place. Characters not
                        // allowed in file names become "_", and the rename is skipped when the new
                        // name matches the current one ignoring case.
                        if (!string.IsNullOrEmpty(att_name))
                        {
                            Log.Information("Attachment is not empty: {0}", att_name);
                            att_name = NS.FileName.ReplaceNotAllowed(att_name, "_", true);

                            string filename = Path.GetFileNameWithoutExtension(filePath);
                            string folderName = Path.GetDirectoryName(filePath);

                            if (att_name.ToLower() != filename.ToLower())
                            {
                                renteBexLogEntry eo1 = new renteBexLogEntry();
                                eo1.FilePath = filePath;
                                eo1.Format = "file will be renamed";
                                Log.Information(eo1);
                                // new name
                                folderName = Path.Combine(folderName, att_name + ".pdf");
                                // A unique path avoids overwriting an existing file of the same
                                // name. If the rename fails, processing continues with the
                                // original path.
                                folderName = NS.FileName.GetUniquePath(folderName);
                                Log.Information("Newfile name: {0}", folderName);

                                if (NS.FileName.SafeRenameFile(filePath, folderName))
                                {
                                    filePath = folderName;

                                    renteBexLogEntry eoR = new renteBexLogEntry();
                                    eoR.FilePath = filePath;
                                    eoR.Format = "file renamed";
                                    Log.Information(eoR);
                                }
                                else
                                {
                                    Log.Information("File cannot be renamed");
                                }
                            }
                        }
                    }

                    Log.Information("Before show ProcessClientForm");
                    // stat, subtype and enabled stay at their defaults (selected stationery, null,
                    // null) when the options dialog was not shown.
                    new ProcessClientForm(filePath, stat, subtype, enabled)
                    { DisplayStatus = displayStatus }.ShowDialog();
                    Log.Information("After show ProcessClientForm");
                }
            }
            catch (Exception exGlobVar)
            {
                renteBexLogEntry eo = new renteBexLogEntry();
                eo.Format = "ProcessFile general exception";
                eo.Exception = exGlobVar;
                Log.Error(eo);
            }
            finally
            {
                // Runs after every outcome, so the readiness file is written once per ProcessFile
                // call.
                this.MakeReady();
            }
        }

        #endregion processing
        #region Lifetime (2)
        #region Exit (2)

        /// <summary>
        /// Shutdown order: copy the body rectangles from AppDomain data into the configuration,
        /// save the configuration, stop drop-zone monitoring, dispose the tray icon so it
        /// disappears from the tray, then exit the message loop. Each step's failure is caught so
        /// the later steps still run.
        /// </summary>
        public void ExitApplication()
        {
            try
            {
                // The casts throw when either key is missing, and then neither rectangle is
                // copied.
                Rectangle r1, r2;
                r1 = (Rectangle)AppDomain.CurrentDomain.GetData("HtmlBodyRect");
                r2 = (Rectangle)AppDomain.CurrentDomain.GetData("TextBodyRect");
                Application.Current.Config.HtmlBodyRect = r1;
                Application.Current.Config.TextBodyRect = r2;
            }
            catch
            {
            }

            try
            {
                Application.Current.SaveConfig();
            }
            catch
            {
            }

            Application.Current.StopMonitorDropZone();

            Log.Information("ExitApplication() 1");
            try
            {
                this.trayIcon.Dispose();
            }
            catch
            {
                Log.Information("ExitApplication() 2");
            }
            Log.Information("ExitApplication() 3");

            try
            {
                global::System.Windows.Forms.Application.Exit();
            }
            catch
            {
                Log.Information("ExitApplication() 4");
            }
        }

        #endregion
        #region Startup (1)

        /// <summary>
        /// Shows the form off-screen, with zero size and no taskbar entry. Showing it creates the
        /// window handle that the Invoke calls in the event handlers require, and raises OnLoad,
        /// which starts the drop-zone pickup timer.
        /// </summary>
        internal void StartUp()
        {
            this.Location = new Point(-100, -100);
            this.Size = new Size(0, 0);
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.Show();
        }

        #endregion Startup
        #endregion Lifetime
        #region Menus (4)

        private StationeryMenuItem CreateStationeryMenuItem(Stationery stat)
        {
            return new StationeryMenuItem(stat);
        }

        /// <summary>
        /// Rebuilds the submenu from scratch on every call, so repeated refreshes never duplicate
        /// items; CheckCurrent then marks the selected stationery.
        /// </summary>
        private void ShowStationeries()
        {
            this.mnuStationeries.DropDownItems.Clear();

            // Set text back to Stationeries after the handler marks the text 
            // like "Stationeries (preview)"
            this.mnuStationeries.Text = Properties.Resources.strStationeries;

            foreach (Stationery stat in Application.Current.Stationeries)
            {
                this.mnuStationeries.DropDownItems.Add(
                    this.CreateStationeryMenuItem(stat));
            }

            StationeryMenuItem.CheckCurrent(
                Application.Current.SelectedStationery,
                this.mnuStationeries);
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            this.ExitApplication();
        }

        /// <summary>
        /// A non-null configForm means the dialog is already open (for example, reopened through a
        /// tray double-click), so it is only activated. Otherwise the modal dialog runs, and
        /// afterwards the menu, check marks and default stationery are refreshed from the
        /// configuration. finally clears configForm even when the dialog throws.
        /// </summary>
        private void mnuConfig_Click(object sender, EventArgs e)
        {
            if (this.configForm != null)
            {
                try
                {
                    this.configForm.Activate();
                }
                catch
                {
                }

                return;
            }

            try
            {
                var frm = new ClientConfigForm();
                this.configForm = frm;
                frm.ShowDialog();

                this.ShowStationeries();

                this.mnuAskForOptions.Checked = Application.Current.Config.AskOptions;
                this.mnuEnableFileQueue.Checked = Application.Current.Config.EnableFileQueue;

                Stationery newDefault = frm.GetSelectedStationery();
                StationeryMenuItem.CheckCurrent(newDefault, this.mnuStationeries);
            }
            finally
            {
                this.configForm = null;
            }
        }

        private void mnuAskForOptions_Click(object sender, EventArgs e)
        {
            Application.Current.Config.AskOptions = !Application.Current.Config.AskOptions;
            this.mnuAskForOptions.Checked = Application.Current.Config.AskOptions;
        }
        #endregion Menus

        /// <summary>
        /// Background thread that cleans temp files immediately and then every ten minutes (600,000
        /// ms) until the process ends; IsBackground keeps it from holding the process open.
        /// </summary>
        private void PeriodicallyDeleteFiles()
        {
            int second = 1000;
            int minute = second * 60;
            int tenMinutes = minute * 10;
            thDeleteTempFiles = new System.Threading.Thread(
                delegate()
                {
                    while (true)
                    {
                        this.DeleteTempFiles();
                        System.Threading.Thread.Sleep(tenMinutes);
                    }
                });
            thDeleteTempFiles.IsBackground = true;
            thDeleteTempFiles.Start();
            System.Threading.Thread.Sleep(10);
        }

        #region Temp File Deleting (2)

        /// <summary>
        /// Scans the per-user temp root used by ReceiveFile. PDFs last written before the limit are
        /// deleted, then "tmp_*" folders are removed non-recursively, which fails for non-empty
        /// folders, so only emptied ones go. All errors are swallowed.
        /// </summary>
        private void DeleteTempFiles()
        {
            try
            {
                string tempDir = Path.GetTempPath();
                tempDir = Path.Combine(tempDir, Environment.UserName);

                Log.Information("DeleteTempFiles: " + tempDir);

                // let 1 hour by default
                DateTime dtLimit;

                // DeleteTmpFilesOlder counts days: a value of 2 deletes files last written more
                // than two days ago. Zero or a negative value falls back to one hour.
                if (Application.Current.Config.DeleteTmpFilesOlder > 0)
                {
                    dtLimit = DateTime.Now.Subtract(new TimeSpan(Application.Current.Config.DeleteTmpFilesOlder, 0, 0, 0));
                }
                else
                {
                    dtLimit = DateTime.Now.Subtract(new TimeSpan(0, 1, 0, 0));
                }

                Log.Information("DeleteTemoFiles older than: {0}", dtLimit);

                if (NS.FileName.SafeFolderExists(tempDir))
                {
                    // Search covers subfolders, so PDFs inside tmp_ folders are also included.
                    foreach (string file in Directory.GetFiles(tempDir, "*.pdf", SearchOption.AllDirectories))
                    {
                        try
                        {
                            FileInfo tempFile = new FileInfo(file);

                            if (tempFile.LastWriteTime < dtLimit)
                            {
                                Log.Information("Deleting temp file: {0}", file);
                                NS.FileName.SafeDeleteFile(file);
                            }
                        }
                        catch
                        {
                        }
                    }

                    foreach (string tmpDirectory in Directory.GetDirectories(tempDir, "tmp_*"))
                    {
                        try
                        {
                            Directory.Delete(tmpDirectory, false);
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs one DeleteTempFiles pass on a new background thread so startup does not wait for
        /// the directory scan; thread start failures are ignored.
        /// </summary>
        private void DeleteTempFilesAsync()
        {
            try
            {
                ThreadStart t1 = delegate()
                {
                    this.DeleteTempFiles();
                };

                System.Threading.Thread t = new System.Threading.Thread(t1);
                t.IsBackground = true;
                t.Start();
                System.Threading.Thread.Sleep(10);
            }
            catch
            {
            }
        }

        #endregion Temp File Deleting
        #region Overridden Methods (2)

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
        }

        /// <summary>
        /// A one-shot 200 ms timer defers the drop-zone pickup until the form has finished loading.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 200;
            t.Tick += new EventHandler(this.timerDrop_Tick);
            t.Start();
        }

        #endregion

        /// <summary>
        /// Disposes its own timer so the pickup runs once. Each file found in the drop zone is
        /// moved into the temp folder under its own name, processed synchronously, and then deleted
        /// from there.
        /// </summary>
        private void timerDrop_Tick(object sender, EventArgs e)
        {
            var t = sender as System.Windows.Forms.Timer;
            t.Stop();
            t.Dispose();

            string[] dropped = Application.Current.GetFilesFromDropZone();

            foreach (string file in dropped)
            {
                // A temp file path is requested only to learn the temp folder; the dropped file
                // keeps its own name inside it.
                string tempDir = Path.GetDirectoryName(NS.FileName.GetTempFile("pdf"));
                string fileName2 = Path.GetFileName(file);
                tempDir = Path.Combine(tempDir, fileName2);
                NS.FileName.SafeMoveFile(file, tempDir);

                this.ProcessFile(tempDir, false, false);
                NS.FileName.SafeDeleteFile(tempDir);
            }
        }

        private void mnuInfo_Click(object sender, EventArgs e)
        {
            AboutFrm f = new AboutFrm();
            f.ShowDialog();
        }

        /// <summary>
        /// The check mark is toggled first and then decides the action; ShowDropZone and
        /// HideDropZone set it again to the same value and persist the state.
        /// </summary>
        private void mnuShowDropZone_Click(object sender, EventArgs e)
        {
            this.mnuShowDropZone.Checked = !this.mnuShowDropZone.Checked;

            if (this.mnuShowDropZone.Checked)
            {
                this.ShowDropZone();
            }
            else
            {
                this.HideDropZone();
            }
        }

        #region FileQueue (3)

        /// <summary>
        /// Toggles the queue setting directly through the menu check mark; no window is opened or
        /// closed.
        /// </summary>
        private void mnuEnableFileQueue_Click(object sender, EventArgs e)
        {
            this.mnuEnableFileQueue.Checked = !this.mnuEnableFileQueue.Checked;
            Application.Current.Config.EnableFileQueue = this.mnuEnableFileQueue.Checked;
        }

        /// <summary>
        /// Used by batch queue instructions to switch the queue on and keep the menu check mark in
        /// step with the configuration.
        /// </summary>
        private void EnableFileQueue()
        {
            this.mnuEnableFileQueue.Checked = true;
            Application.Current.Config.EnableFileQueue = true;
        }

        private void mnuShowFileQueue_Click(object sender, EventArgs e)
        {
            this.ShowFileQueue();
        }

        #endregion FileQueue
        #endregion

        #region Event Delegates (1)

        /// <summary>
        /// Matches ReceiveFileUI so Port_EndDocPort can marshal it with Invoke.
        /// </summary>
        private delegate void ReceiveFileUIDelegate(string filePath, bool fromPort);

        #endregion Event Delegates
    }
}
