/*
 * Progress window that runs a set of actions on one PDF and reports the outcome. Each of the three
 * constructors chains to the first. That constructor subscribes to the run events of the
 * application's client actions, of the given collection and of the batch processor, and OnClosed
 * removes the same handlers. OnLoad starts a half-second timer whose tick picks one path: the
 * passed collection, then the batch, then the stationery-based ProcessClient call. Event handlers
 * advance the progress bar and collect one line per action for the success summary. On success the
 * form closes itself; on errors it lists them and stays open only when DisplayStatus is true.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using renteBex.Core;
using renteBex.Actions;
using renteBex.Actions.Stationery;
using renteBex.Actions.Email;
using renteBex.UI.Properties;
using NETCommon;
using Application = renteBex.Core.Application;

namespace renteBex.UI
{
  /// <summary>
  /// Shows the progress and the result of the actions run on a file.
  /// </summary>
  public class ProcessClientForm : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label labelFile;
    private System.Windows.Forms.ProgressBar progress;
    private string filePath = "";
    private TextBox txtErrors;
    private Button button1;
    private Stationery stat;
    /// <summary>
    /// These three values are passed unchanged to Application.Current.ProcessClient by
    /// StartProcessing.
    /// </summary>
    private bool[] enabled;
    private string subtype = "";
    /// <summary>
    /// Collects one "name: done or skipped" line per finished action, which the success summary
    /// shows.
    /// </summary>
    private StringBuilder b = new StringBuilder();
    private Batch batch;
    private int startPage;
    private int endPage;
    private ActionCollection clientActions;
    /// <summary>
    /// Size and position saved in OnLoad before HideFromUser moves the form away;
    /// RestoreOrigPosSize puts them back.
    /// </summary>
    private Size windowSize = Size.Empty;
    private Point windowPos = Point.Empty;


    /// <summary>
    /// Contructor
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="clientActions"></param>
    public ProcessClientForm(string filePath, ActionCollection clientActions)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Left empty, StartProcessing keeps the email attachment names as configured.
      AttachmentName = "";

      labelFile.Text = Path.GetFileName(filePath);

      this.TopMost = true;
      progress.Minimum = 0;
      // Maximum is the action count plus two, so per-action steps never fill the bar and the
      // finishing code sets Value to Maximum; for example, 3 actions give a Maximum of 5.
      progress.Maximum = Application.Current.ClientActions.Count + 2;
      progress.Value = 0;

      // Handlers hooked to shared application objects here are removed in OnClosed; otherwise the
      // closed form would keep receiving events.
      Application.Current.ClientActions.BeforeRunAction +=
            new EventHandler<ActionCollectionEventArgs>(ClientActions_BeforeRunAction);
      Application.Current.ClientActions.AfterRunAction +=
            new EventHandler<ActionCollectionEventArgs>(ClientActions_AfterRunAction);

      this.clientActions = clientActions;
      if (this.clientActions != null)
      {
        this.clientActions.BeforeRunAction +=
              new EventHandler<ActionCollectionEventArgs>(ClientActions_BeforeRunAction);
        this.clientActions.AfterRunAction +=
              new EventHandler<ActionCollectionEventArgs>(ClientActions_AfterRunAction);

        // A passed collection replaces the application's action count as the bar's range.
        progress.Maximum = this.clientActions.Count + 2;
      }

      Application.Current.BatchProcessor.BatchProcessorActionEvent +=
            new EventHandler<ActionCollectionEventArgs>(BatchProcessor_BatchProcessorActionEvent);

      this.Text = Resources.strApplyingStationery;

      // Close stays disabled until a run finishes.
      button1.Enabled = false;

      this.filePath = filePath;
    }
    

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="batch"></param>
    /// <param name="startPage"></param>
    /// <param name="endPage"></param>
    public ProcessClientForm(string filePath, Batch batch, int startPage, int endPage)
      :this(filePath,(ActionCollection)null)
    {
      // The chained constructor has already subscribed the events; only the batch-path fields that
      // timer_Tick checks are set here.
      this.batch = batch;
      this.Text = Resources.strProcessing;
      this.startPage = startPage;
      this.endPage = endPage;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="stat"></param>
    /// <param name="subtype"></param>
    /// <param name="enabled"></param>
    public ProcessClientForm(string filePath, Stationery stat, string subtype, bool[] enabled)
      :this(filePath,(ActionCollection)null)
    {
      this.filePath = filePath;
      this.stat = stat;
      this.subtype = subtype;
      this.enabled = enabled;
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.labelFile = new System.Windows.Forms.Label();
      this.progress = new System.Windows.Forms.ProgressBar();
      this.txtErrors = new System.Windows.Forms.TextBox();
      this.button1 = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // labelFile
      // 
      this.labelFile.AutoEllipsis = true;
      this.labelFile.Location = new System.Drawing.Point(12, 9);
      this.labelFile.Name = "labelFile";
      this.labelFile.Size = new System.Drawing.Size(408, 13);
      this.labelFile.TabIndex = 0;
      this.labelFile.Text = "<file>";
      // 
      // progress
      // 
      this.progress.Location = new System.Drawing.Point(12, 25);
      this.progress.Name = "progress";
      this.progress.Size = new System.Drawing.Size(408, 23);
      this.progress.TabIndex = 1;
      // 
      // txtErrors
      // 
      this.txtErrors.Location = new System.Drawing.Point(12, 54);
      this.txtErrors.Multiline = true;
      this.txtErrors.Name = "txtErrors";
      this.txtErrors.ReadOnly = true;
      this.txtErrors.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txtErrors.Size = new System.Drawing.Size(408, 113);
      this.txtErrors.TabIndex = 2;
      this.txtErrors.WordWrap = false;
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(345, 173);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(75, 23);
      this.button1.TabIndex = 3;
      this.button1.Text = "Close";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // ProcessClientForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(432, 208);
      this.ControlBox = false;
      this.Controls.Add(this.button1);
      this.Controls.Add(this.txtErrors);
      this.Controls.Add(this.progress);
      this.Controls.Add(this.labelFile);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ProcessClientForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Processing...";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    
    /// <summary>
    /// Update info
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void BatchProcessor_BatchProcessorActionEvent(object sender, ActionCollectionEventArgs e)
    {

      try
      {
        // DoEvents lets the window repaint while the actions run on the UI thread.
        System.Windows.Forms.Application.DoEvents();

        // Grows the range instead of overflowing: with Maximum 5 and Value 4, Maximum becomes 6
        // and Value becomes 5, leaving one step free.
        if (progress.Value >= progress.Maximum - 1)
          progress.Maximum += 1;
        progress.Value += 1;

        System.Windows.Forms.Application.DoEvents();
        this.b.AppendLine(string.Format("{0}: {1}", e.Action.Name, e.Skipped ? Resources.strSkipped : Resources.strDone));
      }
      catch
      {
      }
    }

    /// <summary>
    /// Update info
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void ClientActions_AfterRunAction(object sender, ActionCollectionEventArgs e)
    {
      try
      {
        System.Windows.Forms.Application.DoEvents();

        // Advances only while a step remains, so with Maximum 5 the bar stops at 4 and only the
        // finishing code fills it.
        if (progress.Value + 1 < progress.Maximum)
          progress.Value += 1;

        System.Windows.Forms.Application.DoEvents();
      }
      catch
      {
      }

      // Sits outside the try, so the summary line is added even if the bar update fails.
      this.b.AppendLine(string.Format("{0}: {1}", e.Action.Name, e.Skipped ? Resources.strSkipped : Resources.strDone));
    }

    /// <summary>
    /// Update info.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void ClientActions_BeforeRunAction(object sender, ActionCollectionEventArgs e)
    {
      System.Windows.Forms.Application.DoEvents();

      // The title shows the action that is currently running.
      this.Text = string.Format(Resources.strFmtExecutingAction, e.Action.Name);

      System.Windows.Forms.Application.DoEvents();
    }
    
    /// <summary>
    /// Starts the processing once the form is shown
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void timer_Tick(object sender, EventArgs e)
    {
      // The timer is stopped and disposed at its first tick, so processing starts once, after the
      // form is shown.
      System.Windows.Forms.Timer t = (sender as System.Windows.Forms.Timer);
      t.Stop();
      t.Dispose();

      this.TopMost = false;

      // A passed collection takes precedence over a batch; with neither, the stationery path runs.
      if (this.clientActions != null)
      {
        StartClientActions();
        return;
      }


      if (this.batch != null)
      {
        StartProcessingBatch();
        return;
      }


      StartProcessing();
    }

    /// <summary>
    /// Runs the passed collection as a non-batch run, then shows either the errors or the summary
    /// of per-action lines.
    /// </summary>
    private void StartClientActions()
    {
      System.Windows.Forms.Application.DoEvents();

      try
      {
        Log.Information("StartClientActions()");

        progress.Minimum = 0;
        progress.Maximum = this.clientActions.Count + 2;
        progress.Value = 0;

        ActionContext context = new ActionContext();
        context.IsBatch = false;
        context.Stationeries = Application.Current.Stationeries;

        clientActions.Run(filePath, context, null);

        TopMost = false;
        this.Text = Resources.strProcessingFinished;
        progress.Value = progress.Maximum;

        // Brings the finished window forward, since TopMost was dropped when the run started.
        ForegroundWindow.SetForegroundWindow(this.Handle);

        button1.Enabled = true;

        if (context.Errors.Count > 0)
        {
          StringBuilder e = new StringBuilder();
          e.AppendLine("One or more errors occured while processing the file");

          foreach (ActionException ex in context.Errors)
          {
            e.AppendLine("----------------------------------------------------");
            e.AppendLine(Utils.GetExceptionMessage(ex));
          }
          this.txtErrors.Text = e.ToString();
          // With errors, the form stays open to show them only when DisplayStatus is true; a
          // successful run always closes it.
          if (!DisplayStatus)
            this.Close();
          return;
        }
        else
        {
          StringBuilder e = new StringBuilder();

          e.AppendLine("Processing finished");
          e.AppendLine("----------------------------------------------------");
          e.Append(this.b.ToString());

          this.txtErrors.Text = e.ToString();
          this.Close();
        }


        Log.Information("End StartClientActions()");

      }
      catch (Exception ex)
      {

        renteBexLogEntry entry = new renteBexLogEntry();
        entry.Exception = ex;
        entry.Format = "StartClientActions() general error";

        Log.Error(entry);

      }
    }

    /// <summary>
    /// Runs the batch on the file as a batch run; any exception is caught and logged.
    /// </summary>
    private void StartProcessingBatch()
    {
      try
      {
        Log.Information("StartBatchProcessing()");

        System.Windows.Forms.Application.DoEvents();

        // The batch's own DeleteActionPages value applies when it is defined; otherwise the
        // application config decides.
        bool deleteActionPages = false;
        if (this.batch.Settings != null && this.batch.Settings.IsDeleteActionPagesDefined)
        {
          if (this.batch.Settings.DeleteActionPages)
            deleteActionPages = true;
        }
        else
          deleteActionPages = Application.Current.Config.DeleteActionPages;


        if (deleteActionPages)
          Application.DeleteBatchPages(this.filePath, this.startPage, this.endPage);

        ActionContext context = new ActionContext();
        context.IsBatch = true;
        context.Stationeries = Application.Current.Stationeries;

        this.batch.Run(this.filePath, context);

        this.Text = Resources.strProcessingFinished;
        progress.Value = progress.Maximum;

        StringBuilder e = new StringBuilder();
        if (context.Errors.Count > 0)
        {
          e.AppendLine("One or more errors occured while processing the file");
          foreach (ActionException ex in context.Errors)
          {
            e.AppendLine("----------------------------------------------------");
            e.AppendLine(Utils.GetExceptionMessage(ex));
          }
          this.txtErrors.Text = e.ToString();
          if (!DisplayStatus)
            this.Close();
        }
        else
        {
          e.AppendLine("Processing finished");
          e.AppendLine("----------------------------------------------------");
          e.Append(this.b.ToString());

          this.txtErrors.Text = e.ToString();
          this.Close();
        }

        button1.Enabled = true;

        Log.Information("End StartBatchProcessing()");
      }
      catch (Exception ex)
      {

        renteBexLogEntry entry = new renteBexLogEntry();
        entry.Exception = ex;
        entry.Format = "StartBatchProcessing general error";

        Log.Information(entry);


      }
    }

    /// <summary>
    /// Runs the stationery path through Application.Current.ProcessClient with the stationery,
    /// subtype and enabled flags given to the constructor.
    /// </summary>
    private void StartProcessing()
    {
      try
      {
        Log.Information("StartProcessing()");

        System.Windows.Forms.Application.DoEvents();

        progress.Minimum = 0;
        progress.Maximum = Application.Current.ClientActions.Count + 2;
        progress.Value = 0;

        Dictionary<renteBex.Actions.IAction, string> oldValue = new Dictionary<renteBex.Actions.IAction, string>();
        // When AttachmentName is set, every action named "email" in the application's client
        // actions gets AttName set to that name plus ".pdf"; for example, "Invoice" gives
        // "Invoice.pdf". The old values are saved by action.
        if (!string.IsNullOrEmpty(this.AttachmentName))
        {
          foreach (renteBex.Actions.IAction action in Application.Current.ClientActions)
          {
            if (action.Name.ToLower() == "email")
            {
              oldValue[action] = (string)action.GetProperty("AttName");
              action.SetProperty("AttName", AttachmentName + ".pdf");
            }
          }
        }

        ActionContext context = null;
        try
        {
          context = Application.Current.ProcessClient(this.filePath, this.stat, this.subtype, this.enabled);
        }
        finally
        {
          // The finally block restores each saved AttName even if ProcessClient throws, so the
          // change lasts only for this run.
          if (!string.IsNullOrEmpty(this.AttachmentName))
          {
            foreach (KeyValuePair<renteBex.Actions.IAction, string> v in oldValue)
              v.Key.SetProperty("AttName", v.Value);
          }

        }

        TopMost = false;

        this.Text = "Processing finished";
        progress.Value = progress.Maximum;

        ForegroundWindow.SetForegroundWindow(this.Handle);

        button1.Enabled = true;

        if (context.Errors.Count > 0)
        {
          StringBuilder e = new StringBuilder();
          e.AppendLine("One or more errors occured while processing the file");

          foreach (ActionException ex in context.Errors)
          {
            e.AppendLine("----------------------------------------------------");
            e.AppendLine(Utils.GetExceptionMessage(ex));
          }
          this.txtErrors.Text = e.ToString();
          if (!DisplayStatus)
            this.Close();
          return;
        }
        else
        {
          StringBuilder e = new StringBuilder();

          e.AppendLine("Processing finished");
          e.AppendLine("----------------------------------------------------");
          e.Append(this.b.ToString());

          this.txtErrors.Text = e.ToString();
          this.Close();
        }

        Log.Information("End StartProcessing()");

      }
      catch (Exception ex)
      {

        renteBexLogEntry entry = new renteBexLogEntry();
        entry.Exception = ex;
        entry.Format = "StartProcessing() general error";

        Log.Error(entry);

      }
    }

    /// <summary>
    /// Undoes HideFromUser with the size and position saved in OnLoad; the Manual start position
    /// makes the Location take effect.
    /// </summary>
    private void RestoreOrigPosSize()
    {
      this.Location = windowPos;
      this.Size = windowSize;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
    }

    /// <summary>
    /// On Load 
    /// </summary>
    /// <param name="e"></param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // Saved before hiding, so they hold the designer layout.
      this.windowSize = this.Size;
      this.windowPos = this.Location;

      // DisplayStatus must be set before the form is shown, because it is read here.
      if (!DisplayStatus)
        HideFromUser();			
			
      // Processing waits half a second so the window is created and painted before the long run
      // starts.
      System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
      t.Tick += new EventHandler(this.timer_Tick);
      t.Interval = 500;
      t.Start();
    }

    private void HideFromUser()
    {
      // The form stays shown, so its timer still fires, but at zero size and off-screen it cannot
      // be seen.
      this.Size = new Size(0, 0);
      this.Location = new Point(-500, -500);
    }

    private void button1_Click(object sender, System.EventArgs e)
    {
      this.Close ();
    }

    protected override void OnClosed(EventArgs e)
    {
      // Removing a new delegate for the same method and instance detaches the handlers added in
      // the constructor.
      Application.Current.ClientActions.BeforeRunAction -=
            new EventHandler<ActionCollectionEventArgs>(ClientActions_BeforeRunAction);
      Application.Current.ClientActions.AfterRunAction -=
            new EventHandler<ActionCollectionEventArgs>(ClientActions_AfterRunAction);

      if (this.clientActions != null)
      {
        this.clientActions.BeforeRunAction -=
              new EventHandler<ActionCollectionEventArgs>(ClientActions_BeforeRunAction);
        this.clientActions.AfterRunAction -=
              new EventHandler<ActionCollectionEventArgs>(ClientActions_AfterRunAction);
      }

      Application.Current.BatchProcessor.BatchProcessorActionEvent -=
            new EventHandler<ActionCollectionEventArgs>(BatchProcessor_BatchProcessorActionEvent);

      base.OnClosed(e);
    }

    #region Properties

    /// <summary>
    /// Base name, without extension, for the email attachment in StartProcessing; the constructor
    /// sets it to empty.
    /// </summary>
    public string AttachmentName { get; set; }

    /// <summary>
    /// When false, the form runs hidden and closes itself even after errors.
    /// </summary>
    public bool DisplayStatus { get; set; }

    #endregion
  }
}
