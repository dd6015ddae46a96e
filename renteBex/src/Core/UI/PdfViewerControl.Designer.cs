namespace renteBex.Core.UI
{
  partial class PdfViewerControl
  {
    private System.ComponentModel.IContainer components = null;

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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PdfViewerControl));
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.thumbnailsControl = new PbView.PbViewer.Thumbnails();
      this.pageViewControl = new PbView.PbViewer.PbPageView();
      this.mainToolStrip = new System.Windows.Forms.ToolStrip();
      this.btnFit = new System.Windows.Forms.ToolStripButton();
      this.btnFitWidth = new System.Windows.Forms.ToolStripButton();
      this.btnFitHeight = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.cmbZoom = new System.Windows.Forms.ToolStripComboBox();
      this.btnZoomIn = new System.Windows.Forms.ToolStripButton();
      this.btnZoomOut = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.btnFirstPage = new System.Windows.Forms.ToolStripButton();
      this.btnPrevPage = new System.Windows.Forms.ToolStripButton();
      this.btnNextPage = new System.Windows.Forms.ToolStripButton();
      this.btnLastPage = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.btnThumbs = new System.Windows.Forms.ToolStripButton();
      this.mainStatusBar = new System.Windows.Forms.StatusStrip();
      this.labelCurrentPage = new System.Windows.Forms.ToolStripStatusLabel();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.mainToolStrip.SuspendLayout();
      this.mainStatusBar.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      this.splitContainer1.AccessibleDescription = null;
      this.splitContainer1.AccessibleName = null;
      resources.ApplyResources(this.splitContainer1, "splitContainer1");
      this.splitContainer1.BackgroundImage = null;
      this.splitContainer1.Font = null;
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.AccessibleDescription = null;
      this.splitContainer1.Panel1.AccessibleName = null;
      resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
      this.splitContainer1.Panel1.BackgroundImage = null;
      this.splitContainer1.Panel1.Controls.Add(this.thumbnailsControl);
      this.splitContainer1.Panel1.Font = null;
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.AccessibleDescription = null;
      this.splitContainer1.Panel2.AccessibleName = null;
      resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
      this.splitContainer1.Panel2.BackgroundImage = null;
      this.splitContainer1.Panel2.Controls.Add(this.pageViewControl);
      this.splitContainer1.Panel2.Font = null;
      // 
      // thumbnailsControl
      // 
      this.thumbnailsControl.AccessibleDescription = null;
      this.thumbnailsControl.AccessibleName = null;
      resources.ApplyResources(this.thumbnailsControl, "thumbnailsControl");
      this.thumbnailsControl.BackColor = System.Drawing.SystemColors.Window;
      this.thumbnailsControl.BackgroundImage = null;
      this.thumbnailsControl.Font = null;
      this.thumbnailsControl.Name = "thumbnailsControl";
      this.thumbnailsControl.PDFDocument = null;
      this.thumbnailsControl.Quality = PbView.PbViewer.Thumbnails.ThumbnnailQuality.medium;
      this.thumbnailsControl.SelectedIndex = -1;
      this.thumbnailsControl.ShowAnnotations = true;
      this.thumbnailsControl.ThumbnailSize = new System.Drawing.Size(96, 120);
      this.thumbnailsControl.SelectedIndexChanged += new PbView.PbViewer.Thumbnails.SelectedIndexChangedDelegate(this.thumbnailsControl_SelectedIndexChanged);
      // 
      // pageViewControl
      // 
      this.pageViewControl.AccessibleDescription = null;
      this.pageViewControl.AccessibleName = null;
      resources.ApplyResources(this.pageViewControl, "pageViewControl");
      this.pageViewControl.BackColor = System.Drawing.SystemColors.AppWorkspace;
      this.pageViewControl.BackgroundImage = null;
      this.pageViewControl.FitMode = PbView.FitMode.fitAll;
      this.pageViewControl.Font = null;
      this.pageViewControl.Margins = 4;
      this.pageViewControl.Name = "pageViewControl";
      this.pageViewControl.Origin = new System.Drawing.SizeF(0F, 0F);
      this.pageViewControl.Page = null;
      this.pageViewControl.Rotation = PbView.PageRotation.none;
      this.pageViewControl.ShadowWidth = 4;
      this.pageViewControl.ShowAnnotations = true;
      this.pageViewControl.ZoomFactor = 100F;
      this.pageViewControl.ZoomScale = new float[] {
        10F,
        12F,
        15F,
        20F,
        25F,
        33F,
        50F,
        75F,
        100F,
        125F,
        150F,
        200F,
        300F,
        400F,
        500F,
        750F,
        1000F};
      this.pageViewControl.DoubleClick += new System.EventHandler(this.pageViewControl_DoubleClick);
      this.pageViewControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pageViewControl_MouseDoubleClick);
      // 
      // mainToolStrip
      // 
      this.mainToolStrip.AccessibleDescription = null;
      this.mainToolStrip.AccessibleName = null;
      resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
      this.mainToolStrip.BackgroundImage = null;
      this.mainToolStrip.Font = null;
      this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.btnFit,
        this.btnFitWidth,
        this.btnFitHeight,
        this.toolStripSeparator1,
        this.cmbZoom,
        this.btnZoomIn,
        this.btnZoomOut,
        this.toolStripSeparator2,
        this.btnFirstPage,
        this.btnPrevPage,
        this.btnNextPage,
        this.btnLastPage,
        this.toolStripSeparator3,
        this.btnThumbs});
      this.mainToolStrip.Name = "mainToolStrip";
      // 
      // btnFit
      // 
      this.btnFit.AccessibleDescription = null;
      this.btnFit.AccessibleName = null;
      resources.ApplyResources(this.btnFit, "btnFit");
      this.btnFit.BackgroundImage = null;
      this.btnFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnFit.Image = global::renteBex.Core.Properties.Resources.fit_all;
      this.btnFit.Name = "btnFit";
      this.btnFit.Click += new System.EventHandler(this.btnFit_Click);
      // 
      // btnFitWidth
      // 
      this.btnFitWidth.AccessibleDescription = null;
      this.btnFitWidth.AccessibleName = null;
      resources.ApplyResources(this.btnFitWidth, "btnFitWidth");
      this.btnFitWidth.BackgroundImage = null;
      this.btnFitWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnFitWidth.Image = global::renteBex.Core.Properties.Resources.fit_width;
      this.btnFitWidth.Name = "btnFitWidth";
      this.btnFitWidth.Click += new System.EventHandler(this.btnFitWidth_Click);
      // 
      // btnFitHeight
      // 
      this.btnFitHeight.AccessibleDescription = null;
      this.btnFitHeight.AccessibleName = null;
      resources.ApplyResources(this.btnFitHeight, "btnFitHeight");
      this.btnFitHeight.BackgroundImage = null;
      this.btnFitHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnFitHeight.Image = global::renteBex.Core.Properties.Resources.fit_height;
      this.btnFitHeight.Name = "btnFitHeight";
      this.btnFitHeight.Click += new System.EventHandler(this.btnFitHeight_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.AccessibleDescription = null;
      this.toolStripSeparator1.AccessibleName = null;
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      // 
      // cmbZoom
      // 
      this.cmbZoom.AccessibleDescription = null;
      this.cmbZoom.AccessibleName = null;
      resources.ApplyResources(this.cmbZoom, "cmbZoom");
      this.cmbZoom.Name = "cmbZoom";
      this.cmbZoom.SelectedIndexChanged += new System.EventHandler(this.cmbZoom_SelectedIndexChanged);
      // 
      // btnZoomIn
      // 
      this.btnZoomIn.AccessibleDescription = null;
      this.btnZoomIn.AccessibleName = null;
      resources.ApplyResources(this.btnZoomIn, "btnZoomIn");
      this.btnZoomIn.BackgroundImage = null;
      this.btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnZoomIn.Image = global::renteBex.Core.Properties.Resources.zoom_in;
      this.btnZoomIn.Name = "btnZoomIn";
      this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
      // 
      // btnZoomOut
      // 
      this.btnZoomOut.AccessibleDescription = null;
      this.btnZoomOut.AccessibleName = null;
      resources.ApplyResources(this.btnZoomOut, "btnZoomOut");
      this.btnZoomOut.BackgroundImage = null;
      this.btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnZoomOut.Image = global::renteBex.Core.Properties.Resources.zoom_out;
      this.btnZoomOut.Name = "btnZoomOut";
      this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.AccessibleDescription = null;
      this.toolStripSeparator2.AccessibleName = null;
      resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      // 
      // btnFirstPage
      // 
      this.btnFirstPage.AccessibleDescription = null;
      this.btnFirstPage.AccessibleName = null;
      resources.ApplyResources(this.btnFirstPage, "btnFirstPage");
      this.btnFirstPage.BackgroundImage = null;
      this.btnFirstPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnFirstPage.Image = global::renteBex.Core.Properties.Resources.adobe_first;
      this.btnFirstPage.Name = "btnFirstPage";
      this.btnFirstPage.Click += new System.EventHandler(this.btnFirstPage_Click);
      // 
      // btnPrevPage
      // 
      this.btnPrevPage.AccessibleDescription = null;
      this.btnPrevPage.AccessibleName = null;
      resources.ApplyResources(this.btnPrevPage, "btnPrevPage");
      this.btnPrevPage.BackgroundImage = null;
      this.btnPrevPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnPrevPage.Image = global::renteBex.Core.Properties.Resources.adobe_prev;
      this.btnPrevPage.Name = "btnPrevPage";
      this.btnPrevPage.Click += new System.EventHandler(this.btnPrevPage_Click);
      // 
      // btnNextPage
      // 
      this.btnNextPage.AccessibleDescription = null;
      this.btnNextPage.AccessibleName = null;
      resources.ApplyResources(this.btnNextPage, "btnNextPage");
      this.btnNextPage.BackgroundImage = null;
      this.btnNextPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnNextPage.Image = global::renteBex.Core.Properties.Resources.adobe_next;
      this.btnNextPage.Name = "btnNextPage";
      this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
      // 
      // btnLastPage
      // 
      this.btnLastPage.AccessibleDescription = null;
      this.btnLastPage.AccessibleName = null;
      resources.ApplyResources(this.btnLastPage, "btnLastPage");
      this.btnLastPage.BackgroundImage = null;
      this.btnLastPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnLastPage.Image = global::renteBex.Core.Properties.Resources.adobe_last;
      this.btnLastPage.Name = "btnLastPage";
      this.btnLastPage.Click += new System.EventHandler(this.btnLastPage_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.AccessibleDescription = null;
      this.toolStripSeparator3.AccessibleName = null;
      resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      // 
      // btnThumbs
      // 
      this.btnThumbs.AccessibleDescription = null;
      this.btnThumbs.AccessibleName = null;
      resources.ApplyResources(this.btnThumbs, "btnThumbs");
      this.btnThumbs.BackgroundImage = null;
      this.btnThumbs.Checked = true;
      this.btnThumbs.CheckState = System.Windows.Forms.CheckState.Checked;
      this.btnThumbs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.btnThumbs.Image = global::renteBex.Core.Properties.Resources.window_sidebar;
      this.btnThumbs.Name = "btnThumbs";
      this.btnThumbs.Click += new System.EventHandler(this.btnThumbs_Click);
      // 
      // mainStatusBar
      // 
      this.mainStatusBar.AccessibleDescription = null;
      this.mainStatusBar.AccessibleName = null;
      resources.ApplyResources(this.mainStatusBar, "mainStatusBar");
      this.mainStatusBar.BackgroundImage = null;
      this.mainStatusBar.Font = null;
      this.mainStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.labelCurrentPage});
      this.mainStatusBar.Name = "mainStatusBar";
      // 
      // labelCurrentPage
      // 
      this.labelCurrentPage.AccessibleDescription = null;
      this.labelCurrentPage.AccessibleName = null;
      resources.ApplyResources(this.labelCurrentPage, "labelCurrentPage");
      this.labelCurrentPage.BackgroundImage = null;
      this.labelCurrentPage.Name = "labelCurrentPage";
      // 
      // PdfViewerControl
      // 
      this.AccessibleDescription = null;
      this.AccessibleName = null;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackgroundImage = null;
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.mainStatusBar);
      this.Controls.Add(this.mainToolStrip);
      this.Font = null;
      this.Name = "PdfViewerControl";
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.mainToolStrip.ResumeLayout(false);
      this.mainToolStrip.PerformLayout();
      this.mainStatusBar.ResumeLayout(false);
      this.mainStatusBar.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private PbView.PbViewer.Thumbnails thumbnailsControl;
    private PbView.PbViewer.PbPageView pageViewControl;
    private System.Windows.Forms.ToolStrip mainToolStrip;
    private System.Windows.Forms.ToolStripButton btnFit;
    private System.Windows.Forms.ToolStripButton btnFitWidth;
    private System.Windows.Forms.ToolStripButton btnFitHeight;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton btnZoomIn;
    private System.Windows.Forms.ToolStripButton btnZoomOut;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton btnFirstPage;
    private System.Windows.Forms.ToolStripButton btnPrevPage;
    private System.Windows.Forms.ToolStripButton btnNextPage;
    private System.Windows.Forms.ToolStripButton btnLastPage;
    private System.Windows.Forms.StatusStrip mainStatusBar;
    private System.Windows.Forms.ToolStripStatusLabel labelCurrentPage;
    private System.Windows.Forms.ToolStripComboBox cmbZoom;
    private System.Windows.Forms.SplitContainer splitContainer1;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripButton btnThumbs;
  }
}
