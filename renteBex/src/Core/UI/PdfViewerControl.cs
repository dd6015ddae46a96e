/*
 * Hosts a PDF viewer made of a thumbnail strip, a page view, a toolbar and a status label, all
 * driven from one open document held in the document field. OpenDocument closes any previous
 * document, opens the new one, hands it to the thumbnails and shows page 0. GotoPage is the single
 * path for page changes: toolbar buttons, thumbnail clicks and keyboard shortcuts all end there.
 * Toolbar enabled and checked state is not set by the handlers but recomputed by EnableButtons on
 * every application idle. Keyboard shortcuts arrive through an application-wide message filter
 * that acts only while this control or one of its children has focus.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PbView;
using PbView.PbViewer;
using renteBex.Core.Properties;

namespace renteBex.Core.UI
{
  public partial class PdfViewerControl : UserControl, IMessageFilter
  {
    /// <summary>
    /// Zero-based index of the page shown; only meaningful while document is not null.
    /// </summary>
    int currentPage;
    /// <summary>
    /// Holds the path passed to OpenDocument, or an empty string whenever no document is open.
    /// </summary>
    string currentPdf = "";
    /// <summary>
    /// Null means nothing is open; EnableButtons then disables the whole toolbar and the navigation
    /// methods must not be called.
    /// </summary>
    PbViewDoc document;

    public PdfViewerControl()
    {
      InitializeComponent();
      // The filter makes PreFilterMessage see keystrokes for the whole application; if
      // registration fails the error is swallowed and the shortcuts simply do not work.
      try
      {
        System.Windows.Forms.Application.AddMessageFilter(this);
      }
      catch { }
      // The filter must be removed on disposal, or the application would keep routing messages to
      // a disposed control.
      this.Disposed += 
          new EventHandler(PdfViewerControl_Disposed);

      // Sizes the thumbnail pane from the thumbnail width: 96 + 14 gives 110 pixels.
      SplitterDistance = thumbnailsControl.ThumbnailSize.Width + 14;
    }

    void PdfViewerControl_Disposed(object sender, EventArgs e)
    {
      try
      {
        System.Windows.Forms.Application.RemoveMessageFilter(this);
      }
      catch { }
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad (e);

      if (!DesignMode)
      {
        // Button state is refreshed on each idle pass rather than after each action, so fit, zoom
        // and page changes from any source show up on the toolbar.
        System.Windows.Forms.Application.Idle += delegate(object s, EventArgs f) { EnableButtons(); };

        // Fills the zoom list from the page view's scale table, so 33F becomes the entry "33 %".
        foreach (float zoomLevel in pageViewControl.ZoomScale)
        {
          float zoom = zoomLevel;
          cmbZoom.Items.Add(string.Format("{0} %", zoom));
        }
      }
    }

    void EnableButtons()
    {
      if (document == null)
      {
        mainToolStrip.Enabled = false;
      }
      else
      {
        mainToolStrip.Enabled = true;
        btnFit.Checked = pageViewControl.FitMode == FitMode.fitAll;
        btnFitWidth.Checked = pageViewControl.FitMode == FitMode.fitWidth;
        btnFitHeight.Checked = pageViewControl.FitMode == FitMode.fitHeight;
        // With 5 pages and currentPage 4, next and last are disabled; with currentPage 0, first
        // and previous are disabled.
        btnFirstPage.Enabled = currentPage > 0;
        btnPrevPage.Enabled = currentPage > 0;
        btnLastPage.Enabled = currentPage < document.PageCount - 1;
        btnNextPage.Enabled = currentPage < document.PageCount - 1;
        // Shows the live zoom, which differs from the list entries in fit modes, e.g. 100 becomes
        // "100.00 %" under the current culture.
        cmbZoom.ComboBox.Text = pageViewControl.CurrentZoom.ToString("N2") + " %";
      }
    }

    void cmbZoom_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Strips the percent sign and then the space, so "33 %" becomes "33" before parsing.
      string zoom = cmbZoom.Text.Trim(new char[] { '%' }).Trim();
      pageViewControl.ZoomFactor = float.Parse(zoom);
      // Switching to zoomFactor mode makes the chosen factor take effect instead of a fit mode.
      pageViewControl.FitMode = FitMode.zoomFactor;
      cmbZoom.Enabled = false;
      cmbZoom.Enabled = true;
    }

    void thumbnailsControl_SelectedIndexChanged(Thumbnails.SelectedIndexChangedEventArgs e)
    {
      // A negative index means the selection was cleared, which must not move the page.
      if (e.NewIndex >= 0)
      {
        GotoPage(e.NewIndex);
      }
    }

    void btnFit_Click(object sender, EventArgs e)
    {
      pageViewControl.FitMode = FitMode.fitAll;
    }

    void btnFitWidth_Click(object sender, EventArgs e)
    {
      pageViewControl.FitMode = FitMode.fitWidth;
    }

    void btnFitHeight_Click(object sender, EventArgs e)
    {
      pageViewControl.FitMode = FitMode.fitHeight;
    }

    void btnZoomIn_Click(object sender, EventArgs e)
    {
      pageViewControl.ZoomIn();
    }

    void btnZoomOut_Click(object sender, EventArgs e)
    {
      pageViewControl.ZoomOut();
    }

    void btnFirstPage_Click(object sender, EventArgs e)
    {
      GotoFirstPage();
    }

    void btnPrevPage_Click(object sender, EventArgs e)
    {
      GotoPrevPage();
    }

    void btnNextPage_Click(object sender, EventArgs e)
    {
      GotoNextPage();
    }

    void btnLastPage_Click(object sender, EventArgs e)
    {
      GotoLastPage();
    }

    /// <summary>
    /// Opens the given PDF in the PDF viewer.
    /// </summary>
    /// <param name="pdf">The full path of the PDF</param>
    public void OpenDocument(string pdf)
    {
      // Any previous document, page and thumbnails are released before the new one is opened.
      CloseDocument();

      document = new PbViewDoc();
      // On failure the half-opened document is disposed and the viewer is left empty before the
      // exception is thrown.
      if (!document.OpenDocument(pdf))
      {
        document.Dispose();
        document = null;
        currentPdf = "";
        throw new Exception(Resources.strFailedToOpenPDF);
      }
      currentPdf = pdf;

      currentPage = 0;

      // The thumbnails use the same document object as the page view, which is why CloseDocument
      // detaches them before closing it.
      thumbnailsControl.PDFDocument = document;
      thumbnailsControl.LoadThumbs();

      GotoPage(0);
    }

    public string GetCurrentPdf()
    {
      return this.currentPdf;
    }

    /// <summary>
    /// Goes to the given page of the document, throws an ArgumentException if the page 
    /// doesn't exist.
    /// </summary>
    /// <param name="pageIndex">A zero based index of the page</param>
    public void GotoPage(int pageIndex)
    {

      // An open document is required; e.g. GotoPrevPage on page 0 passes -1 and ends here.
      if (pageIndex < 0 || pageIndex >= document.PageCount)
      {
        throw new ArgumentOutOfRangeException("pageIndex");
      }

      // The previous page is closed before it is replaced.
      if (pageViewControl.Page != null)
      {
        pageViewControl.Page.Close();
      }

      pageViewControl.Page = document.OpenPage(pageIndex);
      currentPage = pageIndex;

      thumbnailsControl.SelectedIndex = currentPage;

      // Page numbers are shown one-based: index 2 of a 5-page document gives 3 and 5.
      labelCurrentPage.Text = string.Format(
          Resources.strFmtPageOf,
          currentPage + 1, document.PageCount);
    }

    public void GotoFirstPage()
    {
      GotoPage(0);
    }

    public void GotoLastPage()
    {
      GotoPage(document.PageCount - 1);
    }

    public void GotoPrevPage()
    {
      GotoPage(currentPage - 1);
    }

    public void GotoNextPage()
    {
      GotoPage(currentPage + 1);
    }

    /// <summary>
    /// Closes the current document and releases associated resources.
    /// </summary>
    public void CloseDocument()
    {
      // Releases in order thumbnails, page, then document, so nothing still references the
      // document when it is closed and disposed.
      if (thumbnailsControl.PDFDocument != null)
      {
        thumbnailsControl.PDFDocument = null;
        thumbnailsControl.ClearThumbs();
      }

      if (pageViewControl.Page != null)
      {
        pageViewControl.Page.Close();
        pageViewControl.Page = null;
      }

      if (document != null)
      {
        document.CloseDocument();
        document.Dispose();
        document = null;
      }

      currentPdf = "";
      labelCurrentPage.Text = "";
    }

    /// <summary>
    /// Reduces the control to the page alone: toolbar and status bar hidden, thumbnail pane
    /// collapsed.
    /// </summary>
    public void SetSimplePreview()
    {
      mainStatusBar.Visible = false;
      mainToolStrip.Visible = false;
      splitContainer1.Dock = DockStyle.Fill;
      splitContainer1.Panel1Collapsed = true;
    }

    /// <summary>
    /// Splitter distance between thumbnails and page
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int SplitterDistance
    {
      get { return splitContainer1.SplitterDistance; }
      set { splitContainer1.SplitterDistance = value; }
    }

    /// <summary>
    /// Fit mode value
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int Fit
    {
      get
      {
        // Exposes the page view's FitMode enum as its integer value; the setter casts back without
        // range checks.
        return (int)this.pageViewControl.FitMode;
      }
      set
      {
        this.pageViewControl.FitMode = (FitMode)value;
      }
    }

    /// <summary>
    /// Current zoom value
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    public int Zoom
    {
      get
      {
        // Truncates the live zoom, e.g. 33.33 returns 33.
        return (int)this.pageViewControl.CurrentZoom;
      }
      set
      {
        // FitMode.zoomFactor is set first, otherwise the fit mode would override the new zoom factor.
        this.pageViewControl.FitMode = FitMode.zoomFactor;
        this.pageViewControl.ZoomFactor = value;
      }
    }

    /// <summary>
    /// Is the splitter panel hidden
    /// </summary>
    [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public bool SplitterOff
    {
      get
      {
        return splitContainer1.Panel1Collapsed;
      }
      set
      {
        splitContainer1.Panel1Collapsed = value;
        // Keeps the toggle button's checked state matching the pane visibility.
        btnThumbs.Checked = !splitContainer1.Panel1Collapsed;
      }
    }

    private void pageViewControl_DoubleClick(object sender, EventArgs e)
    {
      OnDoubleClick(e);
    }

    private void pageViewControl_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      OnDoubleClick(new EventArgs());
    }

    /// <summary>
    /// Since pdf viewer doesn't reply keyboard events we need this hack
    /// </summary>
    bool GetIsFocused(Control ctrl)
    {
      // Depth-first search through all child controls, returning on the first focused one.
      if (ctrl.Focused)
        return true;

      foreach (Control c in ctrl.Controls)
      {
        bool isFocused = GetIsFocused(c);
        if (isFocused)
          return true;
      }

      return false;
    }

    public bool PreFilterMessage(ref Message m)
    {
      // The filter never consumes a message: it returns false, so normal delivery continues after
      // any shortcut runs.
      if (!GetIsFocused(this))
        return false;

      try
      {
        // Each shortcut is matched on two key codes, and the action runs through PerformClick so
        // it follows the same handler as the toolbar button; exceptions from that action are
        // swallowed.
        if (m.Msg == 0x0101)
          switch (m.WParam.ToInt32())
          {
            case 116: //t
            case 84:
              btnThumbs.PerformClick();
              break;
            case 119: //w
            case 87:
              btnFitWidth.PerformClick();
              break;
            case 98://b
            case 66:
              btnFit.PerformClick();
              break;
            case 104: //h
            case 72:
              btnFitHeight.PerformClick();
              break;
            case 107: //k
            case 187:
              btnZoomIn.PerformClick();
              break;
            case 109://m
            case 189:
              btnZoomOut.PerformClick();
              break;
            case 36: //Home
              btnFirstPage.PerformClick();
              break;
            case 35: //End
              btnLastPage.PerformClick();
              break;
            case 34://PageDown
              btnNextPage.PerformClick();
              break;
            case 33://PageUp
              btnPrevPage.PerformClick();
              break;
          }
      }
      catch { }

      return false;
    }

    private void btnThumbs_Click(object sender, EventArgs e)
    {
      SplitterOff = !SplitterOff;
    }

    /// <summary>
    /// Gives the host direct access to the toolbar, e.g. to add or hide items.
    /// </summary>
    public ToolStrip GetToolStrip()
    {
      return mainToolStrip;
    }

  }
}
