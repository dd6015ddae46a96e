/*
 * Dialog that lets the user turn on or off the actions a batch will run on a PDF, and previews the
 * result of its stationery actions. The constructor builds an ActionCollection from the batch and
 * keeps the dialog in a loading state, so no list fill or preview happens until OnLoad clears that
 * state, fills the list and draws the first preview. Checking an item writes straight to its
 * action's Enabled flag. Any change that touches a stationery action redraws the preview from a
 * fresh temporary copy of the file. The caller reads the edited collection back through
 * ClientActions after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using renteBex.Core;
using NETCommon.Shell;
using renteBex.Actions.Stationery;
using renteBex.Core.UI;
using renteBex.Actions;
using Application = renteBex.Core.Application;


namespace renteBex.UI
{
  /// <summary>
  /// Lets the user choose the actions of a batch, with a preview of the stationery.
  /// </summary>
  public class AskBatchOptionsFrm : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
    private ListView listView1;
    private ColumnHeader columnHeader1;
    private Button btnOK;
    private Button btnCancel;
    private string filePath;
    private PdfViewerControl pdfViewer;
    private Button btnAdvanced;
    /// <summary>
    /// Path of the temporary PDF shown in the viewer; it is empty when no preview is open and is
    /// deleted by ClosePreview.
    /// </summary>
    private string currentPreview = "";
    private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl2;
    private NETCommon.UI.Controls.GroupHeaderControl hdrStationery;
    private Batch batch;
    private ActionCollection actions;
    /// <summary>
    /// When true, the preview copy has the pages from startPage to endPage removed before
    /// stationery is applied.
    /// </summary>
    private bool deleteActionPages;
    /// <summary>
    /// Preview renders only when both this flag and the check box are true; the check box handler
    /// keeps the two equal.
    /// </summary>
    private bool autoPreview;
    private CheckBox chkAutoPreview;
    private int startPage;
    private int endPage;
    /// <summary>
    /// Blocks LoadActions and Preview from the constructor until OnLoad clears it; LoadActions also
    /// sets it while refilling the list.
    /// </summary>
    private bool loading;
    private ColumnHeader colActionRel;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="batch"></param>
    /// <param name="deleteActionPages"></param>
    /// <param name="autoPreview"></param>
    /// <param name="startPage"></param>
    /// <param name="endPage"></param>
    public AskBatchOptionsFrm(string filePath, Batch batch, bool deleteActionPages, bool autoPreview, int startPage, int endPage)
    {
      InitializeComponent();

      // The dialog starts above other windows; the one-second timer started in OnLoad clears this.
      this.TopMost = true;

      // Set before the check box is assigned below, so a CheckedChanged raised from the
      // constructor reaches Preview but returns before rendering.
      loading = true;
      this.pdfViewer.SetSimplePreview();

      this.deleteActionPages = deleteActionPages;
      this.autoPreview = autoPreview;

      this.startPage = startPage;
      this.endPage = endPage;

      // Splits the list width, less 25 pixels, one third to two thirds; a 400-pixel client area
      // gives columns of 125 and 250.
      listView1.Columns[0].Width = (listView1.ClientRectangle.Width - 25) / 3;
      listView1.Columns[1].Width = (2 * (listView1.ClientRectangle.Width - 25)) / 3;
      listView1.FullRowSelect = true;
      this.filePath = filePath;
      this.batch = batch;

      this.actions = new ActionCollection(batch.CreateActions());

      this.chkAutoPreview.Checked = autoPreview;
    }

    /// <summary>
    /// Guards listView1_ItemChecked against itself, because that handler sets Checked on other
    /// items, which raises ItemChecked again.
    /// </summary>
    bool isChecking = false;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AskBatchOptionsFrm));
      this.listView1 = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.colActionRel = new System.Windows.Forms.ColumnHeader();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnAdvanced = new System.Windows.Forms.Button();
      this.pdfViewer = new renteBex.Core.UI.PdfViewerControl();
      this.groupHeaderControl2 = new NETCommon.UI.Controls.GroupHeaderControl();
      this.hdrStationery = new NETCommon.UI.Controls.GroupHeaderControl();
      this.chkAutoPreview = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // listView1
      // 
      this.listView1.AccessibleDescription = null;
      this.listView1.AccessibleName = null;
      resources.ApplyResources(this.listView1, "listView1");
      this.listView1.BackgroundImage = null;
      this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.listView1.CheckBoxes = true;
      this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.colActionRel});
      this.listView1.Font = null;
      this.listView1.MultiSelect = false;
      this.listView1.Name = "listView1";
      this.listView1.ShowItemToolTips = true;
      this.listView1.UseCompatibleStateImageBehavior = false;
      this.listView1.View = System.Windows.Forms.View.Details;
      this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
      // 
      // columnHeader1
      // 
      resources.ApplyResources(this.columnHeader1, "columnHeader1");
      // 
      // colActionRel
      // 
      resources.ApplyResources(this.colActionRel, "colActionRel");
      // 
      // btnOK
      // 
      this.btnOK.AccessibleDescription = null;
      this.btnOK.AccessibleName = null;
      resources.ApplyResources(this.btnOK, "btnOK");
      this.btnOK.BackgroundImage = null;
      this.btnOK.Font = null;
      this.btnOK.Name = "btnOK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.AccessibleDescription = null;
      this.btnCancel.AccessibleName = null;
      resources.ApplyResources(this.btnCancel, "btnCancel");
      this.btnCancel.BackgroundImage = null;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Font = null;
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // btnAdvanced
      // 
      this.btnAdvanced.AccessibleDescription = null;
      this.btnAdvanced.AccessibleName = null;
      resources.ApplyResources(this.btnAdvanced, "btnAdvanced");
      this.btnAdvanced.BackgroundImage = null;
      this.btnAdvanced.Font = null;
      this.btnAdvanced.Name = "btnAdvanced";
      this.btnAdvanced.UseVisualStyleBackColor = true;
      this.btnAdvanced.Click += new System.EventHandler(this.btnAdvanced_Click);
      // 
      // pdfViewer
      // 
      this.pdfViewer.AccessibleDescription = null;
      this.pdfViewer.AccessibleName = null;
      resources.ApplyResources(this.pdfViewer, "pdfViewer");
      this.pdfViewer.BackgroundImage = null;
      this.pdfViewer.Font = null;
      this.pdfViewer.Name = "pdfViewer";
      this.pdfViewer.DoubleClick += new System.EventHandler(this.pdfViewer_DoubleClick);
      // 
      // groupHeaderControl2
      // 
      this.groupHeaderControl2.AccessibleDescription = null;
      this.groupHeaderControl2.AccessibleName = null;
      resources.ApplyResources(this.groupHeaderControl2, "groupHeaderControl2");
      this.groupHeaderControl2.BackgroundImage = null;
      this.groupHeaderControl2.Name = "groupHeaderControl2";
      // 
      // hdrStationery
      // 
      this.hdrStationery.AccessibleDescription = null;
      this.hdrStationery.AccessibleName = null;
      resources.ApplyResources(this.hdrStationery, "hdrStationery");
      this.hdrStationery.BackgroundImage = null;
      this.hdrStationery.Name = "hdrStationery";
      // 
      // chkAutoPreview
      // 
      this.chkAutoPreview.AccessibleDescription = null;
      this.chkAutoPreview.AccessibleName = null;
      resources.ApplyResources(this.chkAutoPreview, "chkAutoPreview");
      this.chkAutoPreview.BackgroundImage = null;
      this.chkAutoPreview.Font = null;
      this.chkAutoPreview.Name = "chkAutoPreview";
      this.chkAutoPreview.UseVisualStyleBackColor = true;
      this.chkAutoPreview.CheckedChanged += new System.EventHandler(this.chkAutoPreview_CheckedChanged);
      // 
      // AskBatchOptionsFrm
      // 
      this.AcceptButton = this.btnOK;
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.CancelButton = this.btnCancel;
      this.Controls.Add(this.chkAutoPreview);
      this.Controls.Add(this.groupHeaderControl2);
      this.Controls.Add(this.hdrStationery);
      this.Controls.Add(this.pdfViewer);
      this.Controls.Add(this.btnAdvanced);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.listView1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = null;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AskBatchOptionsFrm";
      this.ShowIcon = false;
      this.Load += new System.EventHandler(this.AskBatchOptionsFrm_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    /// <summary>
    /// Rebuilds the list with one ActionItem per action in the current collection; it returns at
    /// once while loading is set.
    /// </summary>
    private void LoadActions()
    {
      if (loading)
        return;
      loading = true;

      try
      {
        listView1.Items.Clear();
        foreach (renteBex.Actions.IAction action in actions)
        {
          ActionItem item = new ActionItem(action);
          listView1.Items.Add(item);
        }
      }
      finally
      {
        loading = false;
      }
    }
    #region Overridden Methods

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      loading = false;
      LoadActions();
      Preview();

      if (Application.Current.Config.DisableAdvanced)
        btnAdvanced.Enabled = false;

      // The batch setting counts only when it is both defined and true; otherwise the config check
      // above decides.
      if (this.batch != null && this.batch.Settings != null && this.batch.Settings.DisableAdvanced && this.batch.Settings.IsDisableAdvancedDefined)
        this.btnAdvanced.Enabled = false;


      // One-shot timer: t_Tick stops and disposes it after a second and drops TopMost.
      System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
      t.Tick += new EventHandler(this.t_Tick);
      t.Interval = 1000;
      t.Start();
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      base.OnClosing(e);
      // Closing the dialog also deletes the temporary preview file.
      ClosePreview();
    }
    #endregion

    #region Private Methods


    private void t_Tick(object sender, System.EventArgs e)
    {
      System.Windows.Forms.Timer t = (sender as System.Windows.Forms.Timer);
      t.Stop();
      t.Dispose();
      this.TopMost = false;
    }

    private void btnAdvanced_Click(object sender, System.EventArgs e)
    {
      // The dialog is lowered so the editor opened below is not hidden behind it; the finally
      // block raises it again even if the editor throws.
      TopMost = false;
      try
      {
        // Each permission uses the batch setting when its Defined flag is set and falls back to
        // the application config otherwise.
        bool allowAdd = this.batch != null && this.batch.Settings != null && this.batch.Settings.IsAllowAddRemoveDefined
          ? this.batch.Settings.AllowAddRemove : Application.Current.Config.AllowAddRemove;

        bool allowChangeOrder = batch != null && batch.Settings != null && batch.Settings.IsAllowChangeOrderDefined
          ? batch.Settings.AllowChangeOrder
          : Application.Current.Config.AllowChangeOrder;

        bool allowImport = (this.batch != null && this.batch.Settings != null && this.batch.Settings.IsAllowImportDefined)
          ? batch.Settings.AllowImport : Application.Current.Config.AllowImport;

        ActionListEditorFrm frm = new ActionListEditorFrm(actions, allowAdd, allowChangeOrder, allowImport);
        frm.ShowDialog();
        // The editor works on the same collection, so the list and preview are rebuilt from
        // whatever it changed.
        LoadActions();
        Preview();
      }
      finally
      {
        TopMost = true;
      }

    }

    private void ClosePreview()
    {
      pdfViewer.CloseDocument();
      if (!string.IsNullOrEmpty(currentPreview))
        FileName.SafeDeleteFile(currentPreview);
      currentPreview = "";
    }

    /// <summary>
    /// Always discards the previous preview first, so turning auto preview off clears the viewer.
    /// It then copies the source to a new temp PDF, optionally strips the batch page range, runs
    /// each enabled action named "stationery" on the copy and opens the copy. A failing stationery
    /// action is skipped; any other failure leaves the viewer empty.
    /// </summary>
    private void Preview()
    {
      ClosePreview();

      if (loading)
        return;

      if (!this.autoPreview)
        return;

      if (!this.chkAutoPreview.Checked)
        return;

      try
      {
        currentPreview = FileName.GetTempFile("pdf");
        // Working on a copy keeps page deletion and stationery away from the source file.
        FileName.SafeCopyFile(filePath, currentPreview, true);
        if (this.deleteActionPages)
          Application.DeleteBatchPages(currentPreview, startPage, endPage);


        ActionContext context = new ActionContext();
        context.IsBatch = false;
        context.Stationeries = Application.Current.Stationeries;

        foreach (IAction action in actions.GetActionsByName("stationery"))
        {
          if (action.Enabled)
          {
            try
            {
              action.Run(this.currentPreview, context);
            }
            catch
            {
            }
          }
        }

        pdfViewer.OpenDocument(currentPreview);
      }
      catch
      {
      }
    }

    private void listView1_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
    {
      if (isChecking)
        return;
      isChecking = true;
      try
      {
        // The list only holds ActionItem entries added by LoadActions.
        ActionItem item = e.Item as ActionItem;
        item.Action.Enabled = e.Item.Checked;

        // Only stationery actions change what the preview shows.
        if (item.Action.Name.ToLower() == "stationery")
        {
          Preview();
        }

        // With ExclusiveAct, checking one item unchecks and turns off every other item, so at most
        // one action stays enabled.
        if (item.Checked && Application.Current.Config.ExclusiveAct)
        {
          bool stationeryChanged = false;
          foreach (ActionItem aitem in listView1.Items)
          {
            if (aitem != item)
            {
              // Records whether an enabled stationery action was switched off, because that
              // changes the preview.
              if (aitem.Action.Enabled && aitem.Action.Name.ToLower() == "stationery")
                stationeryChanged = true;
              aitem.Action.Enabled = false;
              aitem.Checked = false;
            }
            else
            {
              aitem.Action.Enabled = true;
              aitem.Checked = true;
            }
          }
          if (stationeryChanged)
            Preview();
        }
      }
      finally
      {
        isChecking = false;
      }

    }



    private void pdfViewer_DoubleClick(object sender, System.EventArgs e)
    {
      TopMost = false;
      try
      {
        // The full viewer opens only when a preview file exists, and TopMost is dropped while it
        // is shown.
        if (!string.IsNullOrEmpty(currentPreview))
          PdfViewerForm.ViewPdf(currentPreview, filePath, "", "");
      }
      finally
      {
        TopMost = true;
      }

    }

    private void AskBatchOptionsFrm_Load(object sender, EventArgs e)
    {

    }

    private void chkAutoPreview_CheckedChanged(object sender, EventArgs e)
    {
      // Keeps autoPreview in step with the box: unchecking clears the preview and checking renders
      // it.
      this.autoPreview = this.chkAutoPreview.Checked;
      Preview();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      // Setting DialogResult closes the modal dialog with OK.
      this.DialogResult = DialogResult.OK;
    }

    #endregion

    #region Properties


    /// <summary>
    /// Returns the same collection the dialog edited, carrying the user's Enabled choices.
    /// </summary>
    public ActionCollection ClientActions
    {
      get { return actions; }
    }
    #endregion
  }
}
