/*
 * Shows a prototype PDF in a GdPicture viewer and lets the user place the template's fields on its
 * pages as rectangle highlighter annotations, each tagged with its field name. SetContext binds a
 * layout and its fields, SetPrototype loads the PDF, and SetAnnotations rebuilds the annotations
 * from the areas list. Moves and resizes are clamped to the page and reported to the area list
 * control, and the text under the selected annotation is read through the text engine into the
 * result box. The template is fetched only through the GetTemplate handler and persisted through
 * SaveTemplate, while DirtyChanged reports edits. The control registers itself as an application
 * message filter for page and zoom shortcuts. Test runs the template on a file, and
 * ComputeShiftPages uses a delete-only run to build a page renumbering map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using GdPicture10;
using GdPicture10.Annotations;
using RalveLia.Properties;

namespace PDFmdx
{
  /// <summary>
  /// Implements IMessageFilter so that PreFilterMessage sees keyboard messages for the whole
  /// application. The constructor registers the filter, and AreaSettings takes it out while its
  /// modal dialogs are open.
  /// </summary>
  public class PDFmdxEditor : UserControl, IMessageFilter
  {
    /// <summary>
    /// Signature of the DirtyChanged event. SetDirty raises it with no arguments after the flag has
    /// been stored.
    /// </summary>
    public delegate void DirtyChangedDelegate();
    /// <summary>
    /// Handler type for SaveTemplate. Test (unless deleteOnly) and Save call it so the host can
    /// persist the template.
    /// </summary>
    public delegate void SaveTemplateDelegate();
    public delegate void CategoryChangedDelegate(EventArgs e);
    public delegate void PrototypeSelectedDelegate(object sender, PrototypeEventArgs  e);

    /// <summary>
    /// Win32 mouse_event from User32. areasControl1_LabelMoved uses it to send a left click at the
    /// current cursor position, with only the flags argument set and every other argument zero.
    /// </summary>
    [DllImport("User32.dll", CharSet=CharSet.Auto)]
    private static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, UIntPtr dwExtraInfo);

    /// <summary>
    /// The layout being edited. It stays null until SetContext receives a non-null layout.
    /// ClearSelection, gdViewer1_AnnotationMoved, areasControl1_SelectArea,
    /// areasControl1_LabelMoved and Test read it directly, so they rely on SetContext having set it
    /// first.
    /// </summary>
    private MdxLayout layout;
    #region m

    /// <summary>
    /// Field layouts placed on the prototype. SetContext fills it from areasControl1.SetAreas,
    /// LabelMoved adds to it, and RemoveArea and DeleteArea take from it. SetAnnotations draws one
    /// highlighter per entry, and the right-click handler looks fields up here.
    /// </summary>
    private List<MdxFieldLayout> areas = new List<MdxFieldLayout>();
    /// <summary>
    /// True when at least one bound field slides. SetContext sets it and SetAnnotations reads it to
    /// decide whether the red top and bottom marker lines are drawn on each page.
    /// </summary>
    private bool hasSliding;
    /// <summary>
    /// Test window created once in the constructor. The test toolbar button shows or hides it, and
    /// CloseTest only unchecks that button.
    /// </summary>
    private TestForm testForm;
    private int ocrSettings;
    /// <summary>
    /// Reads text from the prototype. SetPrototype opens it on the loaded file and only touches it
    /// when it is not null. DisplayContent queries it for the rectangle of the selected annotation.
    /// </summary>
    private MDXTextInterface textEngine;
    /// <summary>
    /// Passed unchanged as the minimum height argument of every GetText call.
    /// </summary>
    private float minHeight;
    private bool useUnderlay;
    private bool useOverlay;
    private bool signDocument;
    private int certAlignement;
    private int certMode;
    private bool certVisible;
    /// <summary>
    /// Set while annotations are being deleted so that gdViewer1_AnnotationSelected does not push a
    /// selection into the area list. DisplayContent still runs in that handler.
    /// </summary>
    private bool blockSelection;

    /// <summary>
    /// Write-only. The folder is passed to Test runs from ComputeShiftPages and handed to the test
    /// window when it opens.
    /// </summary>
    public string TemplatesFolder { set { templatesFolder = value; } }
    /// <summary>
    /// Pending splitter position, where 0 means none. OnPaint applies a positive value once and
    /// then resets it to 0.
    /// </summary>
    private int splitterDistance = 0;

    /// <summary>
    /// Returns the live splitter position, not a pending value that SetSplitterDistance stored and
    /// the next paint has not yet applied.
    /// </summary>
    public int GetSplitterDistance()
    {
        return splitContainer1.SplitterDistance;
    }

    /// <summary>
    /// Only stores the value, so it can be called before the control has reached its final size. It
    /// takes effect on the next paint.
    /// </summary>
    public void SetSplitterDistance(int d)
    {
        splitterDistance = d;
    }

    /// <summary>
    /// Fit modes are written as one-letter codes ("b", "w", "h", "a"); any other value is a zoom
    /// percentage without the % sign.
    /// </summary>
    public string ZoomText
    {
        get
        {
            // The checks run in this order, and UpdateUI can check Actual at the same time as a
            // fit button when that fit happens to give exactly 100 percent. In that case the fit
            // code wins; for example, fit width at 100 percent returns "w".
            if (this.toolStripButtonBestFit.Checked)
            {
                return "b";
            }
            else if (this.toolStripButtonFitWidth.Checked)
            {
                return "w";
            }
            else if (this.toolStripButtonFitHeight.Checked)
            {
                return "h";
            }
            else if (this.toolStripButtonActual.Checked)
            {
                return "a";
            }
            // Without a fit button checked, the box text is returned without its percent sign:
            // "150%" gives "150". With no document, UpdateUI leaves the box empty, so "" is
            // returned.
            return toolStripTextBoxZoom.Text.TrimEnd('%');
        }
        set
        {
            if (value == "b")
            {
                FitAll();
            }
            else if (value == "w")
            {
                FitWidth();
            }
            else if (value == "h")
            {
                FitHeight();
            }
            else if (value == "a")
            {
                ActualView();
            }
            else
            {
                // Any other value is written into the zoom box and applied through ZoomChanged, so
                // it gets the same parsing and 25 to 400 clamping as typed input.
                toolStripTextBoxZoom.Text = value;
                ZoomChanged();
            }
        }
    }

    /// <summary>
    /// Values 0 to 3 stand for actual size, fit all, fit width and fit height, so a literal zoom of
    /// 0 to 3 percent cannot be expressed. Other values are percentages.
    /// </summary>
    public int Zoom
    {
        get
        {
            // Rounds the viewer factor to the nearest percent, so 0.756 gives 76. The mode checks
            // below replace it, so in actual size or a fit mode the code 0 to 3 is returned
            // whatever the real scale is.
            int result = (int)(gdViewer1.Zoom * 100.0 + 0.5);
            if (gdViewer1.ZoomMode == GdPicture10.ViewerZoomMode.vzmActualSize)
            {
                result = 0;
            }
            if (gdViewer1.ZoomMode == GdPicture10.ViewerZoomMode.vzmFitAll)
            {
                result = 1;
            }
            if (gdViewer1.ZoomMode == GdPicture10.ViewerZoomMode.vzmFitWidth)
            {
                result = 2;
            }
            if (gdViewer1.ZoomMode == GdPicture10.ViewerZoomMode.vzmFitHeight)
            {
                result = 3;
            }
            return result;
        }
        set
        {
            if (value == 0)
            {
                gdViewer1.ZoomMode = ViewerZoomMode.vzmActualSize;
            }
            else if (value == 1)
            {
                gdViewer1.ZoomMode = ViewerZoomMode.vzmFitAll;
            }
            else if (value == 2)
            {
                gdViewer1.ZoomMode = ViewerZoomMode.vzmFitWidth;
            }
            else if (value == 3)
            {
                gdViewer1.ZoomMode = ViewerZoomMode.vzmFitHeight;
            }
            else
            {
                // This path does not clamp, so the value reaches the viewer as given: 150 sets a
                // factor of 1.5.
                gdViewer1.Zoom = value / 100.0;
            }
        }
    }

    /// <summary>
    /// A splitter distance set before the control is laid out is applied on the first paint and
    /// then cleared, so it is applied only once.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        if (splitterDistance > 0)
        {
            splitContainer1.SplitterDistance = splitterDistance;
            splitterDistance = 0;
        }
        base.OnPaint(e);
    }

    /// <summary>
    /// Returns true when this condition or any nested condition has a type containing "D" in any
    /// case, meaning the template can remove pages. The search is depth-first and stops at the
    /// first hit.
    /// </summary>
    private bool TestDelete(MdxCondition c)
    {
      bool result;
      if (c.Type.ToUpper().Contains("D"))
      {
        result = true;
      }
      else
      {
        // foreach over c.Conditions needs a collection, even an empty one, on every node. A null
        // list would throw here.
        foreach (MdxCondition condition in c.Conditions)
        {
          if (TestDelete(condition))
          {
            return true;
          }
        }
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Recomputes how each prototype page is renumbered when the template's conditions remove
    /// pages. It runs a delete-only test against the loaded prototype file and does nothing when
    /// there is no layout, no file or no template.
    /// </summary>
    public void ComputeShiftPages()
    {
      // The prototype path is taken from the toolbar box. SetPrototype fills that box and
      // ClearPrototype empties it, so after a clear nothing is computed.
      if (layout != null && toolStripTextBoxPdf.Text.Length > 0 && File.Exists(toolStripTextBoxPdf.Text))
      {
        MdxTemplate template = null;
        if (getTemplate != null)
        {
          template = getTemplate();
        }
        if (template == null)
        {
          return;
        }
        // Shifts are reset first so that a template with no delete rule, or a test that deletes
        // nothing, leaves PageShifts null rather than stale.
        layout.PageShifts = null;
        if (TestDelete(template.Condition))
        {
          // deleteOnly true keeps Test from calling SaveTemplate, so recomputing the shifts never
          // saves the template as a side effect.
          TestResult v = Test(toolStripTextBoxPdf.Text, templatesFolder, true);
          if (v != null)
          {
            // The map is sized from the page count of the document currently shown in the viewer.
            int pageCount = gdViewer1.PageCount;
            int[] deletedPages = v.GetDeletedPages();
            if (deletedPages != null && deletedPages.Length > 0)
            {
              // PageShifts[j] maps 1-based page j to its page number after deleted pages are
              // removed, or 0 when page j is itself deleted. Deleted page indexes from the test
              // are 0-based, hence the comparison with j - 1. Example: 4 pages with deleted
              // indexes {1} gives shifts [0, 1, 0, 2, 3].
              layout.PageShifts = new int[pageCount + 1];
              // Index 0 is left at 0 so that the array can be indexed directly by 1-based page
              // numbers.
              layout.PageShifts[0] = 0;
              for (int j = 1; j <= pageCount; j++)
              {
                int shiftedPage = j;
                int i;
                for (i = 0; i < deletedPages.Length; i++)
                {
                  if (deletedPages[i] == j - 1)
                  {
                    shiftedPage = 0;
                    break;
                  }
                  // Every deleted page before j moves j down by one. This count is only right when
                  // the deleted indexes are in ascending order, because the loop stops at the
                  // first match for j.
                  if (deletedPages[i] < j)
                  {
                    shiftedPage--;
                  }
                }
                layout.PageShifts[j] = shiftedPage;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Binds the editor to a layout and its fields, or clears and disables it when the layout is
    /// null. The viewer is covered with panelHide while annotations are rebuilt, so the page
    /// switching in SetAnnotations is not visible.
    /// </summary>
    public void SetContext(MdxLayout layout, MdxField[] areas, MDXTextInterface textEngine)
    {
      if (layout == null)
      {
        ClearPrototype();
        Enabled = false;
      }
      else
      {
        Enabled = true;
        // The cover goes up before the viewer is changed. The matching ShowViewer call below, and
        // the one at the end of SetAnnotations, take it down again.
        HideViewer();
        // ParentForm is used without a check, so the control must already sit on a form when a
        // non-null layout is set.
        ParentForm.Cursor = Cursors.WaitCursor;
        this.textEngine = textEngine;
        this.layout = layout;
        // The prototype is loaded before annotations are built, because SetAnnotations pages
        // through the document shown in the viewer.
        SetPrototype(layout.Prototype);
        // The layout is updated from the field list before areasControl1.SetAreas reads it back,
        // so this order has to be kept.
        layout.UpdateAreas(areas);
        areasControl1.Areas.Clear();
        areasControl1.Areas.AddRange(areas);
        // The private list is emptied before refilling, so entries from a previously bound layout
        // do not remain.
        this.areas.Clear();
        this.areas.AddRange(areasControl1.SetAreas(layout));
        hasSliding = false;
        // The loop stops at the first sliding field, since one is enough to draw the markers.
        foreach (MdxField mdxField in areas)
        {
          if (mdxField.Sliding)
          {
            hasSliding = true;
            break;
          }
        }
        areasControl1.ClearContent();
        SetAnnotations();
        ShowViewer();
        ParentForm.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Rebuilds the viewer annotations: one highlighter per placed field whose page exists and
    /// whose rectangle is non-empty, plus the sliding top and bottom markers on every page when any
    /// field slides. The first page is shown again at the end.
    /// </summary>
    private void SetAnnotations()
    {
      // Starts from page 1. Each later add is preceded by a DisplayPage call for its page, so
      // every annotation is added while its own page is shown.
      gdViewer1.DisplayFirstPage();
      // One annotation manager is taken once and reused for every page below.
      AnnotationManager annotationManager = gdViewer1.GetAnnotationManager();
      foreach (MdxFieldLayout mdxFieldLayout in areas)
      {
        // Layouts with page 0 or an empty rectangle stay in areas but get no annotation, so the
        // field is not drawn anywhere.
        if (mdxFieldLayout.Page > 0 && mdxFieldLayout.Rect.Width > 0f && mdxFieldLayout.Rect.Height > 0f)
        {
          foreach (MdxField mdxField in areasControl1.Areas)
          {
            // Only fields that also appear in the areas list get a highlighter. The field name
            // goes into the Tag, which is how all other handlers link an annotation back to its
            // field.
            if (mdxField.Name == mdxFieldLayout.Name && mdxFieldLayout.Page <= gdViewer1.PageCount)
            {
              gdViewer1.DisplayPage(mdxFieldLayout.Page);
              // The colour depends only on the field's sliding flag. The add call takes the
              // rectangle's top-left corner in inches (compare the centring arithmetic in
              // areasControl1_LabelMoved), while the returned annotation's Left and Top describe
              // its centre.
              AnnotationRectangleHighlighter annotationRectangleHighlighter = annotationManager.AddRectangleHighlighterAnnot(areasControl1.GetColor(mdxField.Sliding), mdxFieldLayout.Rect.Left, mdxFieldLayout.Rect.Top, mdxFieldLayout.Rect.Width, mdxFieldLayout.Rect.Height);
              annotationRectangleHighlighter.Visible = true;
              annotationRectangleHighlighter.CanRotate = false;
              annotationRectangleHighlighter.Tag = mdxField.Name;
              break;
            }
          }
        }
      }
      if (hasSliding)
      {
        for (int i = 1; i <= gdViewer1.PageCount; i++)
        {
          gdViewer1.DisplayPage(i);
          // Stored positions are read again on each page because the bottom value is clamped per
          // page size below.
          float slidingTop = layout.SlidingTop;
          float slidingBottom = layout.SlidingBottom;
          // PDF page sizes come in points; dividing by 72 gives inches, the unit used for
          // annotation positions. For 90 and 270 degree rotations width and height are swapped so
          // the marker lines span the page as displayed.
          float pageWidth = (float)gdViewer1.PdfGetPageWidth() / 72f;
          float pageHeight = (float)gdViewer1.PdfGetPageHeight() / 72f;
          pdf.SelectPage(gdViewer1.CurrentPage);
          if (pdf.GetPageRotation() == 90 || pdf.GetPageRotation() == 270)
          {
            float swap = pageWidth;
            pageWidth = pageHeight;
            pageHeight = swap;
          }
          // The bottom marker is kept at least one inch above the page bottom so it stays on the
          // page.
          if (slidingBottom > pageHeight - 1f)
          {
            // The clamp changes only what is drawn; layout.SlidingBottom keeps its stored value.
            // On a page 11 inches tall, a stored bottom of 10.5 is drawn at 10.
            slidingBottom = pageHeight - 1f;
          }
          // Each page gets two thin red marker lines tagged "$$$-top-$$$" and "$$$-bottom-$$$".
          // Other handlers recognise them by these tags, so the tags must stay unchanged.
          Annotation annotation = annotationManager.AddRectangleAnnot(Color.Transparent, Color.Red, 0f, slidingTop, pageWidth, 0.05f);
          annotation.Visible = true;
          annotation.CanRotate = false;
          annotation.CanResize = false;
          annotation.Tag = "$$$-top-$$$";
          annotation = annotationManager.AddRectangleAnnot(Color.Transparent, Color.Red, 0f, slidingBottom, pageWidth, 0.05f);
          annotation.Visible = true;
          annotation.CanRotate = false;
          annotation.CanResize = false;
          annotation.Tag = "$$$-bottom-$$$";
        }
      }
      // ShowViewer here also removes the cover when SetAnnotations runs outside SetContext, for
      // example after a new PDF is picked.
      ShowViewer();
      gdViewer1.DisplayFirstPage();
    }

    /// <summary>
    /// Loads a PDF as the prototype for display and text reading. A missing file or a load error
    /// clears the prototype, and the toolbar state is refreshed either way.
    /// </summary>
    private void SetPrototype(string pdfPath)
    {
      if (File.Exists(pdfPath))
      {
        try
        {
          // The path is shown in the box before loading. If loading fails, ClearPrototype in the
          // catch empties the box and tooltip again.
          toolStripTextBoxPdf.ToolTipText = pdfPath;
          toolStripTextBoxPdf.Text = pdfPath;
          // pdf keeps the document open for the life of the prototype. The viewer displays from
          // it, and later code calls SelectPage and GetPageRotation on it to find the page
          // rotation.
          pdf.LoadFromFile(pdfPath, true);
          gdViewer1.DisplayFromGdPicturePDF(pdf);
          // The page box and total label are set directly. UpdateUI at the end refreshes the box
          // from the viewer state again.
          toolStripTextBoxPage.Text = "1";
          toolStripLabelPages.Text = "/" + gdViewer1.PageCount;
          if (textEngine != null)
          {
            textEngine.Open(pdfPath);
            // The first text request covers the whole first page (the rectangle 0,0,1,1). Any open
            // or read failure then lands in the catch and clears the prototype.
            textEngine.GetText(0, new RectangleF(0f, 0f, 1f, 1f), false, minHeight, ocrLanguage, ocrSettings, ocrRes);
          }
          // pdfPath changes only after every step above succeeded. It is the path the test window
          // is opened with.
          this.pdfPath = pdfPath;
        }
        catch (Exception ex)
        {
          // The error message is shown to the user and not rethrown, so callers such as SetContext
          // carry on with an empty prototype.
          MessageBox.Show(ex.Message);
          ClearPrototype();
        }
      }
      else
      {
        ClearPrototype();
      }
      UpdateUI();
    }

    /// <summary>
    /// Errors while closing are ignored, so clearing works even when no document was open. Dirty is
    /// reset without raising DirtyChanged.
    /// </summary>
    public void ClearPrototype()
    {
      toolStripTextBoxPdf.Text = (toolStripTextBoxPdf.ToolTipText = "");
      try
      {
        gdViewer1.CloseDocument();
        pdf.CloseDocument();
      }
      catch
      {
      }
      // Clear runs outside the try, so it is reached even when closing the documents threw.
      gdViewer1.Clear();
      pdfPath = "";
      dirty = false;
    }

    /// <summary>
    /// Write-only. It is passed as the resolution argument of GetText, with a default of 300.
    /// </summary>
    public int OcrResolution
    {
      set
      {
        ocrRes = value;
      }
    }

    /// <summary>
    /// Write-only. DisplayContent maps this name to an id with GetLangId, while SetPrototype passes
    /// the raw name to GetText.
    /// </summary>
    public string OcrLanguage
    {
      set
      {
        ocrLanguage = value;
      }
    }

    /// <summary>
    /// Write-only. It is passed unchanged as the settings argument of every GetText call.
    /// </summary>
    public int OcrSettings
    {
      set
      {
        ocrSettings = value;
      }
    }

    public float MinHeight
    {
      get
      {
        return minHeight;
      }
      set
      {
        minHeight = value;
      }
    }

    /// <summary>
    /// Horizontal and vertical positions both default to TemplatePosition.Current. This class only
    /// stores them.
    /// </summary>
    public TemplatePosition HorzPosition
    {
      get
      {
        return horzPosition;
      }
      set
      {
        horzPosition = value;
      }
    }

    public TemplatePosition VertPosition
    {
      get
      {
        return vertPosition;
      }
      set
      {
        vertPosition = value;
      }
    }

    /// <summary>
    /// Defaults are a yellow fill, a dark blue border and a Transparency of 50. The editor does not
    /// use these values for its own highlighters, whose colour comes from areasControl1.GetColor.
    /// </summary>
    public Color FillColor
    {
      get
      {
        return fillColor;
      }
      set
      {
        fillColor = value;
      }
    }

    public Color BorderColor
    {
      get
      {
        return borderColor;
      }
      set
      {
        borderColor = value;
      }
    }

    public int Transparency
    {
      get
      {
        return transparency;
      }
      set
      {
        transparency = value;
      }
    }

    public bool UseUnderlay
    {
      get
      {
        return useUnderlay;
      }
      set
      {
        useUnderlay = value;
      }
    }

    /// <summary>
    /// Underlay and overlay paths default to "". They are stored next to the UseUnderlay and
    /// UseOverlay flags and are not checked here.
    /// </summary>
    public string UnderlayPath
    {
      get
      {
        return underlayPath;
      }
      set
      {
        underlayPath = value;
      }
    }

    public bool UseOverlay
    {
      get
      {
        return useOverlay;
      }
      set
      {
        useOverlay = value;
      }
    }

    public string OverlayPath
    {
      get
      {
        return overlayPath;
      }
      set
      {
        overlayPath = value;
      }
    }

    /// <summary>
    /// Defaults to 2. The value is stored only.
    /// </summary>
    public int StationeryMethod
    {
      get
      {
        return stationeryMethod;
      }
      set
      {
        stationeryMethod = value;
      }
    }

    public bool SignDocument
    {
      get
      {
        return signDocument;
      }
      set
      {
        signDocument = value;
      }
    }

    /// <summary>
    /// Signing settings from here down are plain stored values with empty-string defaults for the
    /// text fields.
    /// </summary>
    public string Certificate
    {
      get
      {
        return certificate;
      }
      set
      {
        certificate = value;
      }
    }

    public string CertContactInfo
    {
      get
      {
        return certContactInfo;
      }
      set
      {
        certContactInfo = value;
      }
    }

    public string CertLocation
    {
      get
      {
        return certLocation;
      }
      set
      {
        certLocation = value;
      }
    }

    public string CertReason
    {
      get
      {
        return certReason;
      }
      set
      {
        certReason = value;
      }
    }

    public string CertImage
    {
      get
      {
        return certImage;
      }
      set
      {
        certImage = value;
      }
    }

    /// <summary>
    /// Position and size both default to zero; CertPerc defaults to 100.
    /// </summary>
    public Point CertPosition
    {
      get
      {
        return certPosition;
      }
      set
      {
        certPosition = value;
      }
    }

    public int CertAlignement
    {
      get
      {
        return certAlignement;
      }
      set
      {
        certAlignement = value;
      }
    }

    public System.Drawing.Size CertSize
    {
      get
      {
        return certSize;
      }
      set
      {
        certSize = value;
      }
    }

    public int CertPerc
    {
      get
      {
        return certPerc;
      }
      set
      {
        certPerc = value;
      }
    }

    public int CertMode
    {
      get
      {
        return certMode;
      }
      set
      {
        certMode = value;
      }
    }

    /// <summary>
    /// Reads and writes certVisible directly, with no conversion of the bool.
    /// </summary>
    public bool CertInvisible
    {
      get
      {
        return certVisible;
      }
      set
      {
        certVisible = value;
      }
    }

    /// <summary>
    /// Defaults to -1. The value is stored only.
    /// </summary>
    public int CertPage
    {
      get
      {
        return certPage;
      }
      set
      {
        certPage = value;
      }
    }

    /// <summary>
    /// All five metadata fields default to the literal text "%SOURCE-METADATA%".
    /// </summary>
    public string MetaTitle
    {
      get
      {
        return metaTitle;
      }
      set
      {
        metaTitle = value;
      }
    }

    public string MetaAuthor
    {
      get
      {
        return metaAuthor;
      }
      set
      {
        metaAuthor = value;
      }
    }

    public string MetaSubject
    {
      get
      {
        return metaSubject;
      }
      set
      {
        metaSubject = value;
      }
    }

    public string MetaKeywords
    {
      get
      {
        return metaKeywords;
      }
      set
      {
        metaKeywords = value;
      }
    }

    public string MetaCreator
    {
      get
      {
        return metaCreator;
      }
      set
      {
        metaCreator = value;
      }
    }

    /// <summary>
    /// Defaults to true. Both area-settings click handlers set it back to true after the dialog.
    /// </summary>
    public bool AllowSelect
    {
      get
      {
        return allowSelect;
      }
      set
      {
        allowSelect = value;
      }
    }

    #endregion
    #region m

    /// <summary>
    /// Unsaved-change flag. The Dirty setter and ClearPrototype change it without notifying anyone;
    /// SetDirty changes it and raises DirtyChanged.
    /// </summary>
    private bool dirty;
    /// <summary>
    /// Backing delegate of DirtyChanged. SetDirty invokes it directly.
    /// </summary>
    private DirtyChangedDelegate DirtyChangedLE;

    /// <summary>
    /// Handlers are added and removed with a compare-and-swap loop so that concurrent subscriptions
    /// are never lost.
    /// </summary>
    public event DirtyChangedDelegate DirtyChanged
    {
      add
      {
        DirtyChangedDelegate dirtyChangedDelegate = DirtyChangedLE;
        DirtyChangedDelegate c;
        do
        {
          c = dirtyChangedDelegate;
          DirtyChangedDelegate value2 = (DirtyChangedDelegate)Delegate.Combine(c, value);
          // CompareExchange stores the combined delegate only if the field still holds the
          // snapshot c. If another thread changed it first, the returned value differs and the
          // loop retries from that value.
          dirtyChangedDelegate = Interlocked.CompareExchange(ref DirtyChangedLE, value2, c);
        }
        while (dirtyChangedDelegate != c);
      }
      remove
      {
        DirtyChangedDelegate dirtyChangedDelegate = DirtyChangedLE;
        DirtyChangedDelegate c;
        do
        {
          c = dirtyChangedDelegate;
          // Delegate.Remove takes off the last matching occurrence. Removing a handler that was
          // never added leaves the list unchanged, and the swap then succeeds at once.
          DirtyChangedDelegate value2 = (DirtyChangedDelegate)Delegate.Remove(c, value);
          dirtyChangedDelegate = Interlocked.CompareExchange(ref DirtyChangedLE, value2, c);
        }
        while (dirtyChangedDelegate != c);
      }
    }

    public bool Dirty
    {
        get
        {
            return dirty;
        }
        set
        {
            dirty = value;
        }
    }

    /// <summary>
    /// Unlike the Dirty setter, this also raises DirtyChanged.
    /// </summary>
    private void SetDirty(bool value)
    {
        // The flag is stored before the handlers run, so a handler reading Dirty sees the new
        // value.
        dirty = value;
        // Handlers run synchronously on the calling thread. Every call in this class passes true.
        if (DirtyChangedLE != null)
        {
            DirtyChangedLE();
        }
    }

    #endregion

    #region m

    public static string GetMdxPath()
    {
      // Combines the machine-wide application data folder with a PDFmdx subfolder, joined by a
      // backslash. The folder is not created here.
      return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)+ "\\PDFmdx";
    }

    #endregion

    /// <summary>
    /// Path of the loaded prototype, or "" when none is loaded. It is passed to the test window.
    /// </summary>
    private string pdfPath = "";
    private string templatesFolder = "";
    /// <summary>
    /// A single GdPicturePDF for the control's life. Each prototype is loaded into it, and it is
    /// also used to read page rotations.
    /// </summary>
    private GdPicturePDF pdf = new GdPicturePDF();
    private int ocrRes = 300;
    private string ocrLanguage = "";
    private TemplatePosition horzPosition = TemplatePosition.Current;
    private TemplatePosition vertPosition = TemplatePosition.Current;
    private Color fillColor = Color.Yellow;
    private Color borderColor = Color.DarkBlue;
    private int transparency = 50;
    private string underlayPath = "";
    private string overlayPath = "";
    private int stationeryMethod = 2;
    private string certificate = "";
    private string certContactInfo = "";
    private string certLocation = "";
    private string certReason = "";
    private string certImage = "";
    private Point certPosition = new Point(0, 0);
    private System.Drawing.Size certSize = new System.Drawing.Size(0, 0);
    private int certPerc = 100;
    /// <summary>
    /// Defaults to -1. It is exposed through CertPage only.
    /// </summary>
    private int certPage = -1;
    private string metaTitle = "%SOURCE-METADATA%";
    private string metaAuthor = "%SOURCE-METADATA%";
    private string metaSubject = "%SOURCE-METADATA%";
    private string metaKeywords = "%SOURCE-METADATA%";
    private string metaCreator = "%SOURCE-METADATA%";
    /// <summary>
    /// Backing delegate of GetTemplate. Every template-dependent method calls it and stops when it
    /// is unset or returns null. With several handlers, only the value returned by the last one is
    /// used.
    /// </summary>
    private GetTemplateDelegate getTemplate;
    /// <summary>
    /// Zoom steps from 25 to 400 percent, the same limits that ZoomChanged and UpdateUI apply.
    /// </summary>
    private int[] zooms = new int[]
		{
			25,
			33,
			50,
			75,
			100,
			125,
			150,
			200,
			300,
			400
		};
    private Point initialLocation = Point.Empty;
    private bool allowSelect = true;

    public PDFmdxEditor()
    {
      InitializeComponent();
      // From here on, PreFilterMessage sees every message posted to the application's message
      // loop, not only those meant for this control.
      Application.AddMessageFilter(this);
      splitContainer1.GotFocus += splitContainer1_GotFocus;
      // The test form is given this editor. ParentForm is still null while the constructor runs
      // because the control is not yet on a form, so toolStripButtonTest_Click_1 sets the owner
      // again each time the window opens.
      testForm = new TestForm(this);
      testForm.Parent = ParentForm;
    }

    /// <summary>
    /// Moves focus from the split container to the viewer, so that keys such as Delete reach
    /// gdViewer1_KeyDown.
    /// </summary>
    void splitContainer1_GotFocus(object sender, EventArgs e)
    {
        gdViewer1.Focus();
    }

    /// <summary>
    /// Enables navigation and zoom controls from the viewer state. Zoom in and out are limited to
    /// the 25 to 400 percent range also used by ZoomChanged, and everything is cleared when no
    /// document is loaded.
    /// </summary>
    private void UpdateUI()
    {
      // The viewer zoom is a factor: 1.25 becomes 125.
      float zoomPercent = (float)(100.0*gdViewer1.Zoom);
      this.toolStripTextBoxPage.Enabled = (gdViewer1.PageCount > 0);
      // The chained assignments give each menu item and toolbar button the same state. Previous
      // and first are enabled from page 2 on, and next and last are enabled up to the last page
      // but one.
      this.menuPrevPage.Enabled = (this.menuFirstPage.Enabled = (this.toolStripButtonPrev.Enabled = (gdViewer1.CurrentPage > 1)));
      this.menuLastPage.Enabled = (this.menuNextPage.Enabled = (this.toolStripButtonNext.Enabled = (gdViewer1.CurrentPage < gdViewer1.PageCount)));
      this.toolStripTextBoxPage.Text = ((gdViewer1.PageCount > 0) ? gdViewer1.CurrentPage.ToString() : "");
      // The cast truncates, so 25.9 percent counts as 25 and disables zoom out, just as exactly 25
      // does.
      this.menuZoomOut.Enabled = (this.toolStripButtonZoomOut.Enabled = (gdViewer1.PageCount > 0 && (int)zoomPercent > 25));
      this.menuZoomIn.Enabled = (this.toolStripButtonZoomIn.Enabled = (gdViewer1.PageCount > 0 && (int)zoomPercent < 400));
      this.toolStripTextBoxZoom.Enabled = gdViewer1.PageCount > 0;
      this.toolStripSplitButtonZoom.Enabled = (gdViewer1.PageCount > 0);
      this.toolStripButtonBestFit.Enabled = (gdViewer1.PageCount > 0);
      this.toolStripButtonFitWidth.Enabled = (gdViewer1.PageCount > 0);
      this.toolStripButtonFitHeight.Enabled = (gdViewer1.PageCount > 0);
      this.toolStripButtonActual.Enabled = (gdViewer1.PageCount > 0);
      if (gdViewer1.PageCount > 0)
      {
        // Rounded to the nearest percent for display, so a factor of 0.333 shows "33%".
        this.toolStripTextBoxZoom.Text = (int)(zoomPercent + 0.5f) + "%";
        this.menuBestFit.Checked = (this.toolStripButtonBestFit.Checked = (gdViewer1.ZoomMode == ViewerZoomMode.vzmFitAll));
        this.menuFitWidth.Checked = (this.toolStripButtonFitWidth.Checked = (gdViewer1.ZoomMode == ViewerZoomMode.vzmFitWidth));
        this.menuFitHeight.Checked = (this.toolStripButtonFitHeight.Checked = (gdViewer1.ZoomMode == ViewerZoomMode.vzmFitHeight));
        // Actual is checked by a scale of exactly 1.0 rather than by the actual-size mode, so a
        // fit mode that lands on 100 percent checks it too.
        this.toolStripButtonActual.Checked = (this.menuActualView.Checked = (gdViewer1.Zoom == 1.0));
        return;
      }
      this.toolStripTextBoxZoom.Text = "";
      this.menuBestFit.Checked = (this.toolStripButtonBestFit.Checked = false);
      this.menuFitWidth.Checked = (this.toolStripButtonFitWidth.Checked = false);
      this.menuFitHeight.Checked = (this.toolStripButtonFitHeight.Checked = false);
      this.toolStripButtonActual.Checked = (this.menuActualView.Checked = false);
      this.toolStripLabelPage.Enabled = (false);
      this.toolStripLabelZoom.Enabled = (false);
    }

    /// <summary>
    /// Named after the Page Up key: it shows the previous page. PageDown shows the next one.
    /// </summary>
    private void PageUp()
    {
      gdViewer1.DisplayPreviousPage();
      UpdateUI();
      ClearSelection();
    }

    private void toolStripButtonPrev_Click(object sender, EventArgs e)
    {
      PageUp();
    }

    private void PageDown()
    {
      gdViewer1.DisplayNextPage();
      UpdateUI();
      ClearSelection();
    }

    private void PageFirst()
    {
      gdViewer1.DisplayFirstPage();
      UpdateUI();
      ClearSelection();
    }

    private void PageLast()
    {
      gdViewer1.DisplayLastPage();
      UpdateUI();
      ClearSelection();
    }

    private void toolStripButtonNext_Click(object sender, EventArgs e)
    {
      PageDown();
    }

    /// <summary>
    /// Clears the selection and puts the sliding marker lines back at the layout's stored
    /// positions, because the markers are only meant to move vertically through AnnotationMoved.
    /// </summary>
    private void ClearSelection()
    {
      areasControl1.SelectAnnotation("");
      for (int i = 0; i < gdViewer1.GetAnnotationCount(); i++)
      {
        Annotation annotationFromIdx = gdViewer1.GetAnnotationFromIdx(i);
        if (annotationFromIdx.Tag == "$$$-top-$$$")
        {
          annotationFromIdx.Top = layout.SlidingTop;
        }
        if (annotationFromIdx.Tag == "$$$-bottom-$$$")
        {
          annotationFromIdx.Top = layout.SlidingBottom;
        }
      }
    }

    private void SelectPage(int p)
    {
      // The page number is clamped to 1 through PageCount. With no document, PageCount is 0, so
      // the 1 from the first check is lowered to 0 again.
      if (p < 1)
      {
        p = 1;
      }
      if (p > gdViewer1.PageCount)
      {
        p = gdViewer1.PageCount;
      }
      gdViewer1.DisplayPage(p);
    }

    /// <summary>
    /// Text that is not a number is ignored. The box is not rewritten either way: typing 7 on a
    /// 5-page document shows page 5 while the box still reads 7.
    /// </summary>
    private void PageChanged()
    {
      int page;
      if (int.TryParse(toolStripTextBoxPage.Text, out page))
      {
        SelectPage(page);
        ClearSelection();
      }
    }

    private void toolStripTextBoxPage_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Enter applies the page and is marked handled, so the box does not take it as input.
      if (e.KeyChar == '\r')
      {
        PageChanged();
        e.Handled = true;
      }
      // Control characters such as backspace pass through; printable characters other than digits
      // are dropped.
      if (e.KeyChar >= ' ' && (e.KeyChar < '0' || e.KeyChar > '9'))
      {
        e.Handled = true;
      }
    }

    private void toolStripSplitButtonZoom_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      // Items ending in a percent sign go through ZoomChanged. The fit items are matched by
      // comparing their text with the captions of the viewer context menu items, so both menus
      // must keep identical captions.
      string text = e.ClickedItem.Text;
      if (text.EndsWith("%"))
      {
        toolStripTextBoxZoom.Text = e.ClickedItem.Text;
        ZoomChanged();
      }
      if (text == menuBestFit.Text)
      {
        FitAll();
      }
      if (text == menuFitWidth.Text)
      {
        FitWidth();
      }
      if (text == menuFitHeight.Text)
      {
        FitHeight();
      }
    }

    /// <summary>
    /// Applies the typed percentage, clamped to 25 to 400. Text that is not a number leaves the
    /// zoom unchanged, but the text box is still reset from the viewer.
    /// </summary>
    private void ZoomChanged()
    {
      int zoomPercent;
      if (int.TryParse(toolStripTextBoxZoom.Text.TrimEnd(new[]
                                                           {
                                                             '%'
                                                           }), out zoomPercent))
      {
        if (zoomPercent < 25)
        {
          zoomPercent = 25;
        }
        if (zoomPercent > 400)
        {
          zoomPercent = 400;
        }
        // Typing 500 applies a factor of 4.0, and typing 10 applies 0.25.
        gdViewer1.Zoom = zoomPercent / 100.0;
      }
      UpdateUI();
    }

    private void toolStripTextBoxZoom_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Same key filter as the page box: Enter applies the zoom, and only digits and control
      // characters are typed.
      if (e.KeyChar == '\r')
      {
        ZoomChanged();
        e.Handled = true;
      }
      if (e.KeyChar >= ' ' && (e.KeyChar < '0' || e.KeyChar > '9'))
      {
        e.Handled = true;
      }
    }

    private void FitAll()
    {
      // Each fit method only sets the viewer mode. UpdateUI then checks the matching toolbar
      // button and menu item.
      gdViewer1.ZoomMode = ViewerZoomMode.vzmFitAll;
      UpdateUI();
    }

    private void toolStripButtonBestFit_Click(object sender, EventArgs e)
    {
      FitAll();
    }

    private void FitWidth()
    {
      gdViewer1.ZoomMode = ViewerZoomMode.vzmFitWidth;
      UpdateUI();
    }

    private void toolStripButtonFitWidth_Click(object sender, EventArgs e)
    {
      FitWidth();
    }

    private void FitHeight()
    {
      gdViewer1.ZoomMode = ViewerZoomMode.vzmFitHeight;
      UpdateUI();
    }

    private void toolStripButtonFitHeight_Click(object sender, EventArgs e)
    {
      FitHeight();
    }

    private void ZoomIn()
    {
      // The step is left to the viewer. Afterwards UpdateUI disables the zoom-in controls once the
      // zoom reaches 400 percent, and the zoom-out controls at 25.
      gdViewer1.ZoomIN();
      UpdateUI();
    }

    private void toolStripButtonZoomIn_Click(object sender, EventArgs e)
    {
      ZoomIn();
    }

    private void ZoomOut()
    {
      gdViewer1.ZoomOUT();
      UpdateUI();
    }

    private void toolStripButtonZoomOut_Click(object sender, EventArgs e)
    {
      ZoomOut();
    }

    private void menuBestFit_Click(object sender, EventArgs e)
    {
      FitAll();
    }

    /// <summary>
    /// Gives the editor application-wide keyboard shortcuts; returning false always lets the
    /// message carry on to its normal target. Message 256 is WM_KEYDOWN with virtual keys Page
    /// Down, Page Up, Home and End. Message 258 is WM_CHAR with characters '+', '-', A/a, B/b, W/w,
    /// H/h and space.
    /// </summary>
    public bool PreFilterMessage(ref Message m)
    {
      // Everything runs inside the try, so an exception from a navigation, zoom or delete action
      // is discarded rather than escaping the message loop.
      try
      {
        // WParam of a key-down message holds the virtual key code. These paging keys fire whatever
        // control has focus, including text boxes.
        if (m.Msg == 256 && (int)m.WParam == (int)Keys.PageDown)
        {
          PageDown();
        }
        if (m.Msg == 256 && (int)m.WParam == (int)Keys.PageUp)
        {
          PageUp();
        }
        if (m.Msg == 256 && (int)m.WParam == (int)Keys.Home)
        {
          PageFirst();
        }
        if (m.Msg == 256 && (int)m.WParam == (int)Keys.End)
        {
          PageLast();
        }
        // Character shortcuts are skipped when the focused control's type name contains "textbox",
        // so typing a zoom or page number does not also trigger them.
        if (m.Msg == 258)
        {
          // FromHandle gives null for a window that is not a WinForms control, and then no
          // character shortcut fires.
          Control control = Control.FromHandle(m.HWnd);
          if (control != null && !control.GetType().ToString().ToLower().Contains("textbox") && (int)m.WParam == 43)
          {
            ZoomIn();
          }
          if (control != null && !control.GetType().ToString().ToLower().Contains("textbox") && (int)m.WParam == 45)
          {
            ZoomOut();
          }
          if (control != null && !control.GetType().ToString().ToLower().Contains("textbox") && ((int)m.WParam == 65 || (int)m.WParam == 97))
          {
            ActualView();
          }
          if (control != null && !control.GetType().ToString().ToLower().Contains("textbox") && ((int)m.WParam == 66 || (int)m.WParam == 98))
          {
            FitAll();
          }
          if (control != null && !control.GetType().ToString().ToLower().Contains("textbox") && ((int)m.WParam == 87 || (int)m.WParam == 119))
          {
            FitWidth();
          }
          if (control != null && !control.GetType().ToString().ToLower().Contains("textbox") && ((int)m.WParam == 72 || (int)m.WParam == 104))
          {
            FitHeight();
          }
          if (control != null && !control.GetType().ToString().ToLower().Contains("textbox") && (int)m.WParam == 32)
          {
            // Space deletes the area selected in the list through DeleteArea, the same action as
            // the Delete key in the viewer.
            DeleteArea();
          }
        }
      }
      catch
      {
      }
      return false;
    }

    /// <summary>
    /// Leaving the box applies the page in the same way that Enter does.
    /// </summary>
    private void toolStripTextBoxPage_Leave(object sender, EventArgs e)
    {
      PageChanged();
    }

    private void toolStripTextBoxZoom_Leave(object sender, EventArgs e)
    {
      ZoomChanged();
    }

    private void ActualView()
    {
      gdViewer1.ZoomMode = ViewerZoomMode.vzmActualSize;
      UpdateUI();
    }

    private void toolStripButtonActual_Click(object sender, EventArgs e)
    {
      ActualView();
    }

    private void menuFirstPage_Click(object sender, EventArgs e)
    {
      PageFirst();
    }

    private void menuPrevPage_Click(object sender, EventArgs e)
    {
      PageUp();
    }

    private void menuNextPage_Click(object sender, EventArgs e)
    {
      PageDown();
    }

    private void menuLastPage_Click(object sender, EventArgs e)
    {
      PageLast();
    }

    private void menuActualView_Click(object sender, EventArgs e)
    {
      ActualView();
    }

    private void menuFitWidth_Click(object sender, EventArgs e)
    {
      FitWidth();
    }

    private void menuFitHeight_Click(object sender, EventArgs e)
    {
      FitHeight();
    }

    private void menuZoomIn_Click(object sender, EventArgs e)
    {
      ZoomIn();
    }

    private void menuZoomOut_Click(object sender, EventArgs e)
    {
      ZoomOut();
    }

    /// <summary>
    /// Opens the settings dialog for each selected annotation whose tag matches a field layout, and
    /// stores an edited default value on the template field. Field names are matched ignoring case.
    /// </summary>
    private void AreaSettings()
    {
      // Layouts are taken from the area list control, not from the private areas list.
      List<MdxFieldLayout> list = GetFieldLayouts();
      MdxTemplate mdxTemplate = null;
      if (getTemplate != null)
      {
        mdxTemplate = getTemplate();
      }
      if (mdxTemplate == null)
      {
        return;
      }
      // The filter is removed while the modal settings dialog is open so that keys typed into it
      // do not page or zoom the viewer underneath. It is added back after the loop.
      Application.RemoveMessageFilter(this);
      for (int i = 0; i < gdViewer1.GetAnnotationCount(); i++)
      {
        Annotation annotationFromIdx = gdViewer1.GetAnnotationFromIdx(i);
        if (annotationFromIdx.Selected)
        {
          // A selected annotation is matched to a layout by exact tag. The template field is then
          // looked up by name ignoring case.
          string tag = annotationFromIdx.Tag;
          using (List<MdxFieldLayout>.Enumerator enumerator = list.GetEnumerator())
          {
            while (enumerator.MoveNext())
            {
              MdxFieldLayout mdxFieldLayout = enumerator.Current;
              if (mdxFieldLayout.Name == tag)
              {
                MdxField mdxField = null;
                foreach (MdxField mdxField2 in mdxTemplate.GetFields())
                {
                  if (mdxField2.Name.ToLower() == mdxFieldLayout.Name.ToLower())
                  {
                    mdxField = mdxField2;
                    break;
                  }
                }
                AreaSettings areaSettings = new AreaSettings();
                try
                {
                  Application.RemoveMessageFilter(this);
                  // Page, rectangle, extracted text, category and folder are filled in for display
                  // only; DefaultText is the only value read back from the dialog.
                  areaSettings.DefaultText = mdxField.DefValue;
                  areaSettings.Page = mdxFieldLayout.Page.ToString();
                  // Rectangles are stored in inches; multiplying by 25.4 shows them to the user in
                  // millimetres.
                  RectangleF rect = new RectangleF(mdxFieldLayout.Rect.Left*25.4f, mdxFieldLayout.Rect.Top*25.4f, mdxFieldLayout.Rect.Width*25.4f, mdxFieldLayout.Rect.Height*25.4f);
                  // RectangleF.ToString gives the form {X=..,Y=..,Width=..,Height=..}, here in
                  // millimetres, so a left of 1 inch shows as 25.4.
                  areaSettings.Rect = rect.ToString();
                  // This is whatever DisplayContent last put in the result box, which is the text
                  // of the first selected annotation.
                  areaSettings.Extracted = textBoxRes.Text;
                  areaSettings.Cat = mdxTemplate.Name;
                  areaSettings.Folder = mdxTemplate.OutputFolder;
                  // The template is only marked dirty when the dialog is confirmed and the default
                  // text actually changed.
                  if (areaSettings.ShowDialog() == DialogResult.OK && mdxField.DefValue != areaSettings.DefaultText)
                  {
                    mdxField.DefValue = areaSettings.DefaultText;
                    SetDirty(true);
                  }
                }
                finally
                {
                  if (areaSettings != null)
                  {
                    areaSettings.Dispose();
                  }
                }
              }
            }
          }
        }
      }
      // The filter is restored once, after every selected annotation has been handled.
      Application.AddMessageFilter(this);
    }

    private void toolStripButtonAreaSettings_Click(object sender, EventArgs e)
    {
      AreaSettings();
      // AllowSelect is set back to true after the dialog has closed.
      AllowSelect = true;
    }

    private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      AreaSettings();
      AllowSelect = true;
    }

    /// <summary>
    /// Handler type for AddEmpty. The arguments are the field name, the text read from the area and
    /// the layout name, in that order, as toolStripMenuItem4_Click passes them.
    /// </summary>
    public delegate void AddEmptyDelegate(string name, string value, string layout);

    /// <summary>
    /// Maps a language name to its id, ignoring case, and falls back to "eng" when there is no
    /// match.
    /// </summary>
    private string GetLangId(string language)
    {
      foreach (Language language2 in Languages.GetLanguages())
      {
        if (language2.Name.ToLower() == language.ToLower())
        {
          return language2.Id;
        }
      }
      return "eng";
    }

    /// <summary>
    /// Shows the text read from the first selected annotation and its coordinates. With no
    /// selection both boxes are cleared.
    /// </summary>
    private void DisplayContent()
    {
      string s = "";
      string contentCoords = "";
      int annotationIndex = 0;
      while (annotationIndex < gdViewer1.GetAnnotationCount())
      {
        Annotation annotationFromIdx = gdViewer1.GetAnnotationFromIdx(annotationIndex);
        if (annotationFromIdx.Selected)
        {
          // The previous cursor is saved and put back after the text has been read.
          Cursor cursor = Cursor;
          Cursor = Cursors.WaitCursor;
          // Annotation Left and Top are the centre of the annotation, so half the size is
          // subtracted to get the top-left corner. The inches are then converted to millimetres
          // (×25.4), for example centre 2in, width 1in gives left 38.1mm.
          RectangleF r = new RectangleF((annotationFromIdx.Left - annotationFromIdx.Width / 2f)*25.4f, (annotationFromIdx.Top - annotationFromIdx.Height / 2f)*25.4f, annotationFromIdx.Width*25.4f, annotationFromIdx.Height*25.4f);
          // r is in millimetres. It is both shown in the coordinates box and passed to the text
          // engine. Each value is formatted with ".00", two decimals with no leading zero, so 0.5
          // shows as .50 in the culture's decimal format.
          contentCoords = string.Concat(new object[]
                                          {
                                            Resources.left,
                                            "=",
                                            r.Left.ToString(".00"),
                                            ", ",
                                            Resources.top,
                                            "=",
                                            r.Top.ToString(".00"),
                                            ", ",
                                            Resources.width,
                                            "=",
                                            r.Width.ToString(".00"),
                                            ", ",
                                            Resources.height,
                                            "=",
                                            r.Height.ToString(".00")
                                          });
          // The text engine takes a 0-based page index while the viewer's CurrentPage is 1-based.
          s = textEngine.GetText(gdViewer1.CurrentPage - 1, r, false, minHeight, GetLangId(ocrLanguage), ocrSettings, ocrRes);
          Cursor = cursor;
          break;
        }
        annotationIndex++;
      }
      textBoxRes.Text = s;
      textBoxCoords.Text = contentCoords;
    }

    /// <summary>
    /// Copies a condition tree. Nodes named "Condition" are copied as leaves; other nodes become
    /// empty groups that are filled recursively.
    /// </summary>
    private void FillCondition(MdxCondition src, MdxCondition dst)
    {
      MdxCondition condition;
      foreach (MdxCondition con in src.Conditions)
      {
        // A leaf is detected by Name, not by Type. A node named exactly "Condition" is copied with
        // its own values, and any children it has are not copied.
        if (con.Name == "Condition")
        {
          dst.AddCondition(new MdxCondition(con.Type, con.Name, con.Text, con.Pages, con.Field, con.Wild, con.Layout));
        }
        else
        {
          // A group copy keeps only its name. Type, text, pages, field and layout are left empty
          // and the wildcard flag is false.
          condition = new MdxCondition("", con.Name, "", "", "", false, "");
          dst.AddCondition(condition);
          FillCondition(con, condition);
        }
      }
    }

    private void toolStripButtonPdf_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog openFileDialog = new OpenFileDialog())
      {
        // The filter pairs the localized description from resources with *.pdf.
        openFileDialog.Filter = Resources.pdf + "|*.pdf";
        if (openFileDialog.ShowDialog() == DialogResult.OK)
        {
          SetPrototype(openFileDialog.FileName);
          if (layout != null)
          {
            // layout.Prototype takes the chosen path even if SetPrototype failed and cleared the
            // viewer.
            layout.Prototype = openFileDialog.FileName;
          }
          // Annotations are rebuilt on the new document from the unchanged areas list, so fields
          // keep their page numbers and inch positions.
          SetAnnotations();
          SetDirty(true);
        }
      }
    }

    private void toolStripTextBoxPdf_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == '\r')
      {
        e.Handled = true;
        // Spaces around the typed path are trimmed before it is checked.
        string text = toolStripTextBoxPdf.Text.Trim();
        // Only an existing path ending in .pdf, in any case, is accepted. Anything else keeps the
        // current prototype and marks nothing dirty.
        if (text.ToLower().EndsWith(".pdf") && File.Exists(text))
        {
          SetPrototype(text);
          if (layout != null)
          {
            layout.Prototype = text;
          }
          SetAnnotations();
          SetDirty(true);
        }
      }
    }

    /// <summary>
    /// The select-all is delayed 100 ms because selecting on Enter is undone by the mouse click
    /// that gave the box focus. The timer stops and disposes itself on its first tick.
    /// </summary>
    private void toolStripTextBoxZoom_Enter(object sender, EventArgs e)
    {
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
      timer.Interval = 100;
      timer.Tick += t_Tick;
      timer.Start();
    }

    private void t_Tick(object sender, EventArgs e)
    {
      System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)sender;
      timer.Stop();
      timer.Dispose();
      toolStripTextBoxZoom.SelectAll();
    }

    /// <summary>
    /// Finds the field by exact, case-sensitive name in the area list control. It returns null when
    /// there is no match.
    /// </summary>
    private MdxField GetArea(string name)
    {
      foreach (MdxField mdxField in areasControl1.Areas)
      {
        if (mdxField.Name == name)
        {
          return mdxField;
        }
      }
      return null;
    }

    /// <summary>
    /// Selects the first annotation with the given tag. With bringIn set, the view is also scrolled
    /// so that the annotation is visible.
    /// </summary>
    private void SelectAnnotation(string name, bool bringIn)
    {
      // Annotations are matched by tag, which is the field name, so the first matching annotation
      // wins.
      for (int i = 0; i < gdViewer1.GetAnnotationCount(); i++)
      {
        Annotation annotationFromIdx = gdViewer1.GetAnnotationFromIdx(i);
        if (annotationFromIdx.Tag == name)
        {
          gdViewer1.SelectAnnotation(i);
          if (bringIn)
          {
            double pageWidth = gdViewer1.PdfGetPageWidth() / 72.0;
            double pageHeight = gdViewer1.PdfGetPageHeight() / 72.0;
            pdf.SelectPage(gdViewer1.CurrentPage);
            if (pdf.GetPageRotation() == 90 || pdf.GetPageRotation() == 270)
            {
              double swap = pageWidth;
              pageWidth = pageHeight;
              pageHeight = swap;
            }
            int displayedLeft = 0;
            int displayedTop = 0;
            int displayedWidth = 0;
            int displayedHeight = 0;
            gdViewer1.GetDisplayedArea(ref displayedLeft, ref displayedTop, ref displayedWidth, ref displayedHeight);
            int pageLeftPx = 0;
            int pageTopPx = 0;
            int pageRightPx = 0;
            int pageBottomPx = 0;
            // The page's top-left and bottom-right corners, converted to viewer pixels, give the
            // pixel span of the whole page at the current zoom.
            gdViewer1.CoordDocumentToViewer(0, 0, ref pageLeftPx, ref pageTopPx);
            gdViewer1.CoordDocumentToViewer(gdViewer1.PageWidth, gdViewer1.PageHeight, ref pageRightPx, ref pageBottomPx);
            // Converts the annotation's inch position and size to viewer pixels, using the full
            // page span in pixels over the page size in inches. The scroll bars are then moved
            // only when the annotation centre sits closer than half its size to an edge of the
            // visible area.
            int annotationLeftPx = (int)((pageRightPx - pageLeftPx)*annotationFromIdx.Left/pageWidth);
            int annotationTopPx = (int)((pageBottomPx - pageTopPx)*annotationFromIdx.Top/pageHeight);
            int annotationWidthPx = (int)((pageRightPx - pageLeftPx)*annotationFromIdx.Width/pageWidth);
            int annotationHeightPx = (int)((pageBottomPx - pageTopPx)*annotationFromIdx.Height/pageHeight);
            // Example: an annotation centre at 100 px with a width of 80 px and a visible left of
            // 120. Since 100 < 120 + 40, the bar moves by 100 - 120 - 40 = -60.
            if (annotationLeftPx < displayedLeft + annotationWidthPx/2)
            {
              gdViewer1.SetHScrollBarPosition(gdViewer1.GetHScrollBarPosition() + annotationLeftPx - displayedLeft - annotationWidthPx/2);
            }
            if (annotationLeftPx > displayedLeft + displayedWidth - annotationWidthPx/2)
            {
              gdViewer1.SetHScrollBarPosition(gdViewer1.GetHScrollBarPosition() + annotationLeftPx - displayedLeft - displayedWidth + annotationWidthPx/2);
            }
            if (annotationTopPx < displayedTop + annotationHeightPx/2)
            {
              gdViewer1.SetVScrollBarPosition(gdViewer1.GetVScrollBarPosition() + annotationTopPx - displayedTop - annotationHeightPx/2);
            }
            if (annotationTopPx > displayedTop + displayedHeight - annotationHeightPx/2)
            {
              gdViewer1.SetVScrollBarPosition(gdViewer1.GetVScrollBarPosition() + annotationTopPx - displayedTop - displayedHeight + annotationHeightPx/2);
            }
          }
          break;
        }
      }
    }

    /// <summary>
    /// Handles a field label dropped from the area list onto the viewer. It returns false when no
    /// page is shown, when the field already has an annotation, or when the point is outside the
    /// viewer.
    /// </summary>
    private bool areasControl1_LabelMoved(Point currentPoint, string area)
    {
      if (gdViewer1.CurrentPage <= 0)
      {
        return false;
      }
      bool placeAtCentre = false;
      // An empty point means the label was not dragged, so it is placed at the viewer centre and
      // nudged away from existing annotations.
      if (currentPoint.IsEmpty)
      {
        // The viewer centre is taken in screen coordinates, so the same screen-based checks apply
        // as for a real drop.
        currentPoint = gdViewer1.PointToScreen(new Point(gdViewer1.Size.Width/2, gdViewer1.Size.Height/2));
        placeAtCentre = true;
      }
      for (int i = 0; i < gdViewer1.GetAnnotationCount(); i++)
      {
        if (gdViewer1.GetAnnotationFromIdx(i).Tag == area)
        {
            return false;
        }
      }
      // currentPoint is in screen coordinates, so the viewer's client rectangle is converted to
      // screen before the test.
      if (gdViewer1.RectangleToScreen(gdViewer1.ClientRectangle).Contains(currentPoint))
      {
        MdxField area2 = GetArea(area);
        if (area2 != null)
        {
          Point point = currentPoint;
          point = gdViewer1.PointToClient(point);
          int x = 0;
          int y = 0;
          // x and y receive the viewer position of document point 0,0, which is the page's
          // top-left corner.
          gdViewer1.CoordDocumentToViewer(0, 0, ref x, ref y);
          // The point is made relative to the page origin in viewer pixels, then scaled by the
          // page size in inches over the page size in pixels to get document inches.
          point.Offset(-x, -y);
          double pageWidth = gdViewer1.PdfGetPageWidth() / 72.0;
          double pageHeight = gdViewer1.PdfGetPageHeight() / 72.0;
          pdf.SelectPage(gdViewer1.CurrentPage);
          if (pdf.GetPageRotation() == 90 || pdf.GetPageRotation() == 270)
          {
            double swap = pageWidth;
            pageWidth = pageHeight;
            pageHeight = swap;
          }
          // Example: with pageWidth 8.5 and gdViewer1.PageWidth 850, a point 425 units right of
          // the origin becomes 4.25 inches.
          var pointInches = new PointF((float)(point.X*pageWidth/gdViewer1.PageWidth), (float)(point.Y*pageHeight/gdViewer1.PageHeight));
          AnnotationManager annotationManager = gdViewer1.GetAnnotationManager();
          if (placeAtCentre)
          {
            // The nudge step is 4 viewer pixels expressed in inches. The X step is used for both
            // axes, so the placement moves diagonally.
            var nudgeStep = new PointF((float)(4.0*pageWidth/gdViewer1.PageWidth), (float)(4.0*pageHeight/gdViewer1.PageHeight));
            float totalNudgeX = 0f;
            float totalNudgeY = 0f;
            // Nudging applies only to centre placement, and only when at least one annotation
            // already exists.
            if (gdViewer1.GetAnnotationCount() > 0)
            {
              bool spotTaken;
              do
              {
                spotTaken = false;
                for (int j = 0; j < gdViewer1.GetAnnotationCount(); j++)
                {
                  Annotation annotationFromIdx = gdViewer1.GetAnnotationFromIdx(j);
                  // Positions within 0.2 inch of an existing annotation count as taken. The loop
                  // repeats until a free spot is found, and the cursor is then moved by the same
                  // total offset.
                  if (Math.Abs(annotationFromIdx.Left - pointInches.X) < .2 && Math.Abs(annotationFromIdx.Top - pointInches.Y) < .2)
                  {
                    spotTaken = true;
                    pointInches.X += nudgeStep.X;
                    pointInches.Y += nudgeStep.X;
                    totalNudgeX += nudgeStep.X;
                    totalNudgeY += nudgeStep.X;
                    break;
                  }
                }
              }
              while (spotTaken);
              if (totalNudgeX != 0f || totalNudgeY != 0f)
              {
                // The total nudge in inches is turned back into pixels, so the cursor, and with it
                // the click below, lands on the moved annotation.
                currentPoint = new Point(currentPoint.X + (int)(totalNudgeX*gdViewer1.PageWidth/pageWidth), currentPoint.Y + (int)(totalNudgeY*gdViewer1.PageHeight/pageHeight));
              }
            }
          }
          // A new area starts 2 inches wide and 24 points (1/3 inch) high, centred on the drop
          // point, because annotation Left and Top are its centre.
          AnnotationRectangleHighlighter annotationRectangleHighlighter = annotationManager.AddRectangleHighlighterAnnot(areasControl1.GetColor(area2.Sliding), pointInches.X - 1f, pointInches.Y - 12f/72f, 2f, 24f/72f);
          annotationRectangleHighlighter.Visible = true;
          annotationRectangleHighlighter.CanRotate = false;
          annotationRectangleHighlighter.Tag = area2.Name;
          // The annotation is selected without scrolling, since it was placed inside the visible
          // viewer area.
          SelectAnnotation(area2.Name, false);
          // A synthetic left button down and up (flags 2 and 4 of mouse_event) at the new position
          // makes the viewer take the click on the new annotation.
          Cursor.Position = currentPoint;
          mouse_event(2u, 0u, 0u, 0u, UIntPtr.Zero);
          mouse_event(4u, 0u, 0u, 0u, UIntPtr.Zero);
          // The field's entry from layout.Areas is added to areas, so that later removals and
          // right-click lookups find it.
          foreach (MdxFieldLayout mdxFieldLayout in layout.Areas)
          {
            if (mdxFieldLayout.Name == area2.Name)
            {
              areas.Add(mdxFieldLayout);
              break;
            }
          }
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Backing delegate of the AddEmpty event. It is invoked from the area context menu handler.
    /// </summary>
    private AddEmptyDelegate AddEmptyLE;

    private void gdViewer1_AnnotationSelected(int AnnotationIdx)
    {
      if (!blockSelection)
      {
        Annotation annotationFromIdx = gdViewer1.GetAnnotationFromIdx(AnnotationIdx);
        // A deselected annotation clears the list selection by passing an empty name.
        areasControl1.SelectAnnotation(annotationFromIdx.Selected ? annotationFromIdx.Tag : "");
        // The area settings button follows the selected state of the annotation that raised the
        // event.
        toolStripButtonAreaSettings.Enabled = annotationFromIdx.Selected;
      }
      // DisplayContent runs even while blockSelection is set, so the text and coordinate boxes
      // follow every selection change.
      DisplayContent();
    }

    /// <summary>
    /// Keeps a moved or resized annotation fully on the page, working from its centre position, and
    /// then reports its top-left rectangle in inches together with the page size in millimetres.
    /// </summary>
    private void AnnotationChanged(int AnnotationIdx)
    {
      Annotation annotationFromIdx = gdViewer1.GetAnnotationFromIdx(AnnotationIdx);
      // Left and Top are the centre, so a centre closer than half the size to the left or top edge
      // is pulled in. Example: with a width of 2 inches, a Left of 0.4 becomes 1.0, putting the
      // left edge at 0.
      if (annotationFromIdx.Left < annotationFromIdx.Width/2f)
      {
        annotationFromIdx.Left = annotationFromIdx.Width/2f;
      }
      if (annotationFromIdx.Top < annotationFromIdx.Height/2f)
      {
        annotationFromIdx.Top = annotationFromIdx.Height/2f;
      }
      float pageWidth = gdViewer1.PdfGetPageWidth()/72f;
      float pageHeight = gdViewer1.PdfGetPageHeight()/72f;
      pdf.SelectPage(gdViewer1.CurrentPage);
      if (pdf.GetPageRotation() == 90 || pdf.GetPageRotation() == 270)
      {
        float swap = pageWidth;
        pageWidth = pageHeight;
        pageHeight = swap;
      }
      // On a page 8.5 inches wide, a 2-inch annotation can be centred no further right than 7.5.
      if (annotationFromIdx.Left > pageWidth - annotationFromIdx.Width/2f)
      {
        annotationFromIdx.Left = pageWidth - annotationFromIdx.Width/2f;
      }
      if (annotationFromIdx.Top > pageHeight - annotationFromIdx.Height/2f)
      {
        annotationFromIdx.Top = pageHeight - annotationFromIdx.Height/2f;
      }
      // The page size is sent in millimetres (points / 72 × 25.4) while the rectangle stays in
      // inches.
      float pageWidthMm = gdViewer1.PdfGetPageWidth()/72f*25.4f;
      float pageHeightMm = gdViewer1.PdfGetPageHeight()/72f*25.4f;
      // The rotation is read again from the same page, and the same swap is applied to the
      // millimetre size.
      pdf.SelectPage(gdViewer1.CurrentPage);
      int pageRotation = pdf.GetPageRotation();
      if (pageRotation == 90 || pageRotation == 270)
      {
        float swap = pageWidthMm;
        pageWidthMm = pageHeightMm;
        pageHeightMm = swap;
      }
      areasControl1.AreaChanged(annotationFromIdx.Tag, new RectangleF(annotationFromIdx.Left - annotationFromIdx.Width/2f, annotationFromIdx.Top - annotationFromIdx.Height/2f, annotationFromIdx.Width, annotationFromIdx.Height), gdViewer1.CurrentPage, new SizeF(pageWidthMm, pageHeightMm));
    }

    /// <summary>
    /// An annotation dropped back onto the area list is deleted and its field restored to the list.
    /// blockSelection stops the selection handler from reacting while that happens.
    /// </summary>
    private void gdViewer1_AnnotationMoved(int AnnotationIdx)
    {
      Annotation annotationFromIdx = gdViewer1.GetAnnotationFromIdx(AnnotationIdx);
      // Where the cursor is at the end of the drag decides whether the annotation was dropped onto
      // the list.
      Point client = areasControl1.PointToClient(Cursor.Position);
      if (areasControl1.ClientRectangle.Contains(client))
      {
        blockSelection = true;
        areasControl1.RestoreArea(annotationFromIdx.Tag);
        gdViewer1.DeleteAnnotation(AnnotationIdx);
        blockSelection = false;
      }
      else
      {
        // Otherwise the annotation is clamped to the page and its new rectangle is reported to the
        // area list.
        AnnotationChanged(AnnotationIdx);
      }
      // Marker lines keep their Top and have Left forced to a fixed value. Their new Top is stored
      // as the layout's sliding top or bottom.
      if (annotationFromIdx.Tag.StartsWith("$$$") && annotationFromIdx.Tag.EndsWith("$$$"))
      {
        // Left is the annotation centre, so setting it to half the displayed page width keeps the
        // full-width marker line centred and stops it from shifting sideways.
        float pageCentreX = gdViewer1.PdfGetPageWidth()/72f/2f;
        pdf.SelectPage(gdViewer1.CurrentPage);
        if (pdf.GetPageRotation() == 90 || pdf.GetPageRotation() == 270)
        {
          pageCentreX = gdViewer1.PdfGetPageHeight()/72f/2f;
        }
        annotationFromIdx.Left = pageCentreX;
        if (annotationFromIdx.Tag == "$$$-top-$$$")
        {
          layout.SlidingTop = annotationFromIdx.Top;
          SetDirty(true);
        }
        else
        {
          layout.SlidingBottom = annotationFromIdx.Top;
          SetDirty(true);
        }
      }
      DisplayContent();
      // Every move marks the template dirty, including one that returned the field to the list.
      SetDirty(true);
    }

    /// <summary>
    /// Takes the same path as a move, but without the check for a drop onto the list.
    /// </summary>
    private void gdViewer1_AnnotationResized(int AnnotationIdx)
    {
      AnnotationChanged(AnnotationIdx);
      DisplayContent();
      SetDirty(true);
    }

    /// <summary>
    /// Covers the viewer with panelHide, in the parent's coordinates, to hide redraws. ShowViewer
    /// moves the panel off screen again.
    /// </summary>
    private void HideViewer()
    {
      // The client area is mapped to screen coordinates and back into the parent's client
      // coordinates, because panelHide and the viewer share that parent, splitContainer1.Panel2.
      // panelHide was added to it first, so it sits in front of the viewer.
      Rectangle rectangle = gdViewer1.ClientRectangle;
      rectangle = gdViewer1.RectangleToScreen(rectangle);
      rectangle = gdViewer1.Parent.RectangleToClient(rectangle);
      panelHide.Location = rectangle.Location;
      panelHide.Size = rectangle.Size;
    }

    private void ShowViewer()
    {
      // The panel is parked at -20,-20 with a size of 10, entirely outside the parent's visible
      // area.
      panelHide.Location = new Point(-20, -20);
      panelHide.Size = new System.Drawing.Size(10, 10);
    }

    /// <summary>
    /// Selecting a field in the list switches to its page first, because annotations can only be
    /// selected on the page shown. An unknown name clears the selection.
    /// </summary>
    private void areasControl1_SelectArea(string name)
    {
      MdxFieldLayout area = layout.GetArea(name);
      if (area != null)
      {
        if (gdViewer1.CurrentPage != area.Page)
        {
          gdViewer1.DisplayPage(area.Page);
          UpdateUI();
        }
        SelectAnnotation(name, true);
        DisplayContent();
        return;
      }
      gdViewer1.SelectAnnotation(-1);
    }

    private void gdViewer1_Click(object sender, EventArgs e)
    {
      // A click that leaves any annotation selected keeps the list as it is. Otherwise the list
      // selection and both text boxes are cleared.
      for (int i = 0; i < gdViewer1.GetAnnotationCount(); i++)
      {
        if (gdViewer1.GetAnnotationFromIdx(i).Selected)
        {
          return;
        }
      }
      areasControl1.SelectAnnotation("");
      DisplayContent();
    }

    private void areasControl1_SetDirty()
    {
      SetDirty(true);
    }

    private void zoomToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      // The item caption is used as the zoom text. A caption with no number leaves the zoom
      // unchanged, because ZoomChanged ignores it.
      toolStripTextBoxZoom.Text = e.ClickedItem.Text;
      ZoomChanged();
    }

    /// <summary>
    /// A right click on a selected field annotation opens the area menu, with that field's layout
    /// held in its Tag; any other right click opens the viewer menu.
    /// </summary>
    private void gdViewer1_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Right)
      {
        for (int i = 0; i < gdViewer1.GetAnnotationCount(); i++)
        {
          if (gdViewer1.GetAnnotationFromIdx(i).Selected)
          {
            using (List<MdxFieldLayout>.Enumerator enumerator = areas.GetEnumerator())
            {
              while (enumerator.MoveNext())
              {
                MdxFieldLayout mdxFieldLayout = enumerator.Current;
                // Tag and layout name are compared ignoring case here, while most other lookups in
                // this class match exactly.
                if (gdViewer1.GetAnnotationFromIdx(i).Tag.ToLower() == mdxFieldLayout.Name.ToLower())
                {
                  // The layout stored in the menu's Tag is read back by toolStripMenuItem4_Click.
                  contextMenuStripArea.Tag = mdxFieldLayout;
                  contextMenuStripArea.Show(Cursor.Position);
                  return;
                }
              }
            }
          }
        }
        contextMenuStripViewer.Show(Cursor.Position);
      }
    }

    /// <summary>
    /// Backing delegate of SaveTemplate. Test and Save call it only when it is set.
    /// </summary>
    private PDFmdxEditor.SaveTemplateDelegate saveTemplate;

    /// <summary>
    /// Uses the same lock-free compare-and-swap accessors as DirtyChanged.
    /// </summary>
    public event PDFmdxEditor.SaveTemplateDelegate SaveTemplate
    {
      add
      {
        PDFmdxEditor.SaveTemplateDelegate saveTemplateDelegate = saveTemplate;
        PDFmdxEditor.SaveTemplateDelegate c;
        do
        {
          c = saveTemplateDelegate;
          PDFmdxEditor.SaveTemplateDelegate value2 = (PDFmdxEditor.SaveTemplateDelegate)Delegate.Combine(c, value);
          saveTemplateDelegate = Interlocked.CompareExchange(ref saveTemplate, value2, c);
        }
        while (saveTemplateDelegate != c);
      }
      remove
      {
        PDFmdxEditor.SaveTemplateDelegate saveTemplateDelegate = saveTemplate;
        PDFmdxEditor.SaveTemplateDelegate c;
        do
        {
          c = saveTemplateDelegate;
          PDFmdxEditor.SaveTemplateDelegate value2 = (PDFmdxEditor.SaveTemplateDelegate)Delegate.Remove(c, value);
          saveTemplateDelegate = Interlocked.CompareExchange(ref saveTemplate, value2, c);
        }
        while (saveTemplateDelegate != c);
      }
    }

    /// <summary>
    /// The editor raises this itself: it calls the handler whenever it needs the current template
    /// and uses the return value.
    /// </summary>
    public event PDFmdxEditor.GetTemplateDelegate GetTemplate
    {
      add
      {
        PDFmdxEditor.GetTemplateDelegate getTemplateDelegate = getTemplate;
        PDFmdxEditor.GetTemplateDelegate c;
        do
        {
          c = getTemplateDelegate;
          PDFmdxEditor.GetTemplateDelegate value2 = (PDFmdxEditor.GetTemplateDelegate)Delegate.Combine(c, value);
          getTemplateDelegate = Interlocked.CompareExchange(ref getTemplate, value2, c);
        }
        while (getTemplateDelegate != c);
      }
      remove
      {
        PDFmdxEditor.GetTemplateDelegate getTemplateDelegate = getTemplate;
        PDFmdxEditor.GetTemplateDelegate c;
        do
        {
          c = getTemplateDelegate;
          PDFmdxEditor.GetTemplateDelegate value2 = (PDFmdxEditor.GetTemplateDelegate)Delegate.Remove(c, value);
          getTemplateDelegate = Interlocked.CompareExchange(ref getTemplate, value2, c);
        }
        while (getTemplateDelegate != c);
      }
    }

    /// <summary>
    /// Runs the template on a file and returns the result. When deleteOnly is false the template is
    /// saved first through the SaveTemplate handler. A missing template gives a failed result
    /// without processing.
    /// </summary>
    public TestResult Test(string pdfFile, string templateFoder, bool deleteOnly)
    {
      if (saveTemplate != null && !deleteOnly)
      {
        // Saving happens first, before the template is fetched below.
        saveTemplate();
      }
      MdxTemplate template = null;
      if (getTemplate != null)
      {
        template = getTemplate();
      }
      if (template == null)
      {
        return new TestResult(false);
      }
      // The file is processed with this template and layout only.
      KeyValuePair<string, string>[] array = new KeyValuePair<string, string>[1];
      // layout is read here without a check, so Test requires SetContext to have set a layout.
      array[0] = new KeyValuePair<string, string>(template.Name, layout.Name);
      var runner = new PDFmdxRunner();
      bool flag = false;
      // The result is created with the deleteOnly flag and handed to ProcessFile, then returned as
      // it is.
      var res = new TestResult(deleteOnly);
      SplitOption splitOpt = SplitOption.none;
      if (template.SplitPages)
      {
        splitOpt = SplitOption.split;
      }
      // SplitOnChange is checked last, so it wins over SplitPages when both are set.
      if (template.SplitOnChange)
      {
        splitOpt = SplitOption.autoSplit;
      }
      // The template's split settings go in as splitOpt, SplitCount, SplitOnChange and SplitArea.
      // The other arguments are fixed values for a test run.
      PDFmdxHelper.ProcessFile(runner, array, pdfFile, "", "", true, "", false, false, false, "", null, null, "", template.Name, layout.Name, splitOpt, template.SplitCount, template.SplitOnChange, template.SplitArea, null, false, false, "", false, true, false, true, ref flag, false, res, null, false, templateFoder);
      return res;
    }

    /// <summary>
    /// Does nothing when no SaveTemplate handler is attached.
    /// </summary>
    public void Save()
    {
        if (saveTemplate != null)
        {
            saveTemplate();
        }
    }


    #region m

    /// <summary>
    /// Only unchecks the toolbar button; it does not hide or close the test window.
    /// </summary>
    public void CloseTest()
    {
      toolStripButtonTest.Checked = false;
    }

    #endregion

    private void toolStripButtonTest_Click_1(object sender, EventArgs e)
    {
      // The button is toggled in code on each click, and its new state decides whether the window
      // is shown or hidden.
      toolStripButtonTest.Checked = !toolStripButtonTest.Checked;
      if (toolStripButtonTest.Checked)
      {
        // Owner and folder are set each time the window opens, because the constructor ran before
        // the control had a form.
        testForm.Owner = ParentForm;
        testForm.TemplatesFolder = templatesFolder;
        // pdfPath is the last prototype that loaded successfully, or "" after a clear.
        testForm.ShowTest(pdfPath);
      }
      else
      {
        testForm.HideTest();
      }
    }

    private void toolStripMenuItemAreaSettings_Click(object sender, EventArgs e)
    {
      AreaSettings();
    }

    private void toolStripMenuItem4_Click(object sender, EventArgs e)
    {
      // The layout was stored in the menu's Tag by gdViewer1_MouseClick when the menu was opened.
      var mdxFieldLayout = contextMenuStripArea.Tag as MdxFieldLayout;
      if (AddEmptyLE != null)
      {
        // Sends the field name, the text currently in the result box and the layout name to the
        // AddEmpty handlers.
        AddEmptyLE(mdxFieldLayout.Name, textBoxRes.Text, layout.Name);
      }
    }

    /// <summary>
    /// Uses the same lock-free compare-and-swap accessors as DirtyChanged.
    /// </summary>
    public event AddEmptyDelegate AddEmpty
    {
      add
      {
        AddEmptyDelegate addEmptyDelegate = AddEmptyLE;
        AddEmptyDelegate c;
        do
        {
          c = addEmptyDelegate;
          AddEmptyDelegate value2 = (AddEmptyDelegate)Delegate.Combine(c, value);
          addEmptyDelegate = Interlocked.CompareExchange(ref AddEmptyLE, value2, c);
        }
        while (addEmptyDelegate != c);
      }
      remove
      {
        AddEmptyDelegate addEmptyDelegate = AddEmptyLE;
        AddEmptyDelegate c;
        do
        {
          c = addEmptyDelegate;
          AddEmptyDelegate value2 = (AddEmptyDelegate)Delegate.Remove(c, value);
          addEmptyDelegate = Interlocked.CompareExchange(ref AddEmptyLE, value2, c);
        }
        while (addEmptyDelegate != c);
      }
    }

    /// <summary>
    /// Removes every selected annotation, restores its field to the list, drops its layout and
    /// marks the template dirty. blockSelection keeps selection events from changing the list
    /// meanwhile.
    /// </summary>
    private void RemoveArea()
    {
      blockSelection = true;
      for (int i = 0; i < gdViewer1.GetAnnotationCount(); i++)
      {
        Annotation annotationFromIdx = gdViewer1.GetAnnotationFromIdx(i);
        if (annotationFromIdx.Selected)
        {
          // The field is returned to the list using the tag before its annotation is deleted.
          areasControl1.RestoreArea(annotationFromIdx.Tag);
          // The annotation at i is deleted before i moves on, so the next annotation shifts down
          // into i and is skipped in this pass.
          gdViewer1.DeleteAnnotation(i);
          MdxFieldLayout mdxFieldLayout = null;
          foreach (MdxFieldLayout mdxFieldLayout2 in areas)
          {
            if (mdxFieldLayout2.Name == annotationFromIdx.Tag)
            {
              mdxFieldLayout = mdxFieldLayout2;
              break;
            }
          }
          if (mdxFieldLayout != null)
          {
            // Only the first layout with that name is removed from areas.
            areas.Remove(mdxFieldLayout);
          }
          MdxTemplate template = null;
            if (getTemplate != null)
            {
                template = getTemplate();
                if (template != null)
                {
                    // The template is marked dirty through its own SetDirty, not through this
                    // control's DirtyChanged event.
                    template.SetDirty();
                }
            }
        }
      }
        blockSelection = false;
    }

    private void removeAreaToolStripMenuItem_Click(object sender, EventArgs e)
    {
      RemoveArea();
    }

    private void areasControl1_RemoveArea()
    {
      RemoveArea();
    }

    /// <summary>
    /// Delegates to the area list control; the private areas list is not consulted.
    /// </summary>
    public List<MdxFieldLayout> GetFieldLayouts()
    {
        return areasControl1.GetFieldLayouts();
    }

    /// <summary>
    /// Removes the field selected in the area list and its layout from areas. Returns true only
    /// when both were removed.
    /// </summary>
    public bool DeleteArea()
    {
      if (areasControl1.RemoveSelected())
      {
        // The selected field is read only after RemoveSelected has reported success, and it is
        // matched to a layout by exact name.
        MdxField selectedArea = areasControl1.GetSelectedArea();
        if (selectedArea != null)
        {
          MdxFieldLayout mdxFieldLayout = null;
          foreach (MdxFieldLayout mdxFieldLayout2 in areas)
          {
            if (mdxFieldLayout2.Name == selectedArea.Name)
            {
              mdxFieldLayout = mdxFieldLayout2;
              break;
            }
          }
          if (mdxFieldLayout != null)
          {
            areas.Remove(mdxFieldLayout);
            return true;
          }
        }
      }
      return false;
    }

    private void gdViewer1_KeyDown(object sender, KeyEventArgs e)
    {
      // Delete pressed in the viewer removes the area selected in the list, the same action as the
      // space shortcut.
      if (e.KeyCode == Keys.Delete)
      {
        DeleteArea();
      }
    }

    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container, which owns the two context menus created with it in
      // InitializeComponent.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the split container, with the area list on the left and the viewer plus panelHide on
    /// the right, then the toolbar, the result panel and both context menus, and wires every event
    /// handler. Captions and images come from resources through ApplyResources.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFmdxEditor));
        this.splitContainer1 = new System.Windows.Forms.SplitContainer();
        this.panelHide = new System.Windows.Forms.Panel();
        this.gdViewer1 = new GdPicture10.GdViewer();
        this.contextMenuStripViewer = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.menuFirstPage = new System.Windows.Forms.ToolStripMenuItem();
        this.menuPrevPage = new System.Windows.Forms.ToolStripMenuItem();
        this.menuNextPage = new System.Windows.Forms.ToolStripMenuItem();
        this.menuLastPage = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
        this.menuActualView = new System.Windows.Forms.ToolStripMenuItem();
        this.menuBestFit = new System.Windows.Forms.ToolStripMenuItem();
        this.menuFitWidth = new System.Windows.Forms.ToolStripMenuItem();
        this.menuFitHeight = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
        this.menuZoomIn = new System.Windows.Forms.ToolStripMenuItem();
        this.menuZoomOut = new System.Windows.Forms.ToolStripMenuItem();
        this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
        this.panel1 = new System.Windows.Forms.Panel();
        this.textBoxRes = new System.Windows.Forms.TextBox();
        this.textBoxCoords = new System.Windows.Forms.TextBox();
        this.panel2 = new System.Windows.Forms.Panel();
        this.panel3 = new System.Windows.Forms.Panel();
        this.label2 = new System.Windows.Forms.Label();
        this.label1 = new System.Windows.Forms.Label();
        this.toolStrip1 = new System.Windows.Forms.ToolStrip();
        this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
        this.toolStripTextBoxPdf = new System.Windows.Forms.ToolStripTextBox();
        this.toolStripButtonPdf = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripButtonAreaSettings = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripLabelPage = new System.Windows.Forms.ToolStripLabel();
        this.toolStripButtonPrev = new System.Windows.Forms.ToolStripButton();
        this.toolStripButtonNext = new System.Windows.Forms.ToolStripButton();
        this.toolStripTextBoxPage = new System.Windows.Forms.ToolStripTextBox();
        this.toolStripLabelPages = new System.Windows.Forms.ToolStripLabel();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripLabelZoom = new System.Windows.Forms.ToolStripLabel();
        this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
        this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
        this.toolStripTextBoxZoom = new System.Windows.Forms.ToolStripTextBox();
        this.toolStripSplitButtonZoom = new System.Windows.Forms.ToolStripSplitButton();
        this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem33 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem50 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem75 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem100 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem125 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem150 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem200 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem300 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem400 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripMenuItemBestFit = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItemFitWidth = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItemFitHeight = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripButtonBestFit = new System.Windows.Forms.ToolStripButton();
        this.toolStripButtonFitWidth = new System.Windows.Forms.ToolStripButton();
        this.toolStripButtonFitHeight = new System.Windows.Forms.ToolStripButton();
        this.toolStripButtonActual = new System.Windows.Forms.ToolStripButton();
        this.toolStripButtonTest = new System.Windows.Forms.ToolStripButton();
        this.contextMenuStripArea = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.toolStripMenuItemAreaSettings = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripSeparator();
        this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripSeparator();
        this.removeAreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.areasControl1 = new PDFmdx.AreasControl();
        this.splitContainer1.Panel1.SuspendLayout();
        this.splitContainer1.Panel2.SuspendLayout();
        this.splitContainer1.SuspendLayout();
        this.contextMenuStripViewer.SuspendLayout();
        this.panel1.SuspendLayout();
        this.panel3.SuspendLayout();
        this.toolStrip1.SuspendLayout();
        this.contextMenuStripArea.SuspendLayout();
        this.SuspendLayout();
        // 
        // splitContainer1
        // 
        resources.ApplyResources(this.splitContainer1, "splitContainer1");
        this.splitContainer1.Name = "splitContainer1";
        // 
        // splitContainer1.Panel1
        // 
        resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
        this.splitContainer1.Panel1.Controls.Add(this.areasControl1);
        // 
        // splitContainer1.Panel2
        // 
        resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
        this.splitContainer1.Panel2.Controls.Add(this.panelHide);
        this.splitContainer1.Panel2.Controls.Add(this.gdViewer1);
        this.splitContainer1.TabStop = false;
        // 
        // panelHide
        // 
        resources.ApplyResources(this.panelHide, "panelHide");
        this.panelHide.Name = "panelHide";
        // 
        // gdViewer1
        // 
        this.gdViewer1.AllowDropFile = false;
        this.gdViewer1.AnimateGIF = true;
        this.gdViewer1.AnnotationDropShadow = false;
        this.gdViewer1.BackColor = System.Drawing.SystemColors.Control;
        this.gdViewer1.BackgroundImage = null;
        this.gdViewer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.gdViewer1.ContinuousViewMode = false;
        this.gdViewer1.Cursor = System.Windows.Forms.Cursors.Default;
        this.gdViewer1.DisplayQuality = GdPicture10.DisplayQuality.High;
        this.gdViewer1.DisplayQualityAuto = false;
        this.gdViewer1.DocumentAlignment = GdPicture10.ViewerDocumentAlignment.vdaCenter;
        this.gdViewer1.DocumentPosition = GdPicture10.ViewerDocumentPosition.vdpCenter;
        this.gdViewer1.EnabledProgressBar = true;
        this.gdViewer1.EnableICM = false;
        this.gdViewer1.EnableMenu = false;
        this.gdViewer1.EnableMouseWheel = true;
        this.gdViewer1.ForceScrollBars = false;
        this.gdViewer1.ForceTemporaryModeForImage = false;
        this.gdViewer1.ForceTemporaryModeForPDF = false;
        this.gdViewer1.ForeColor = System.Drawing.Color.Black;
        this.gdViewer1.Gamma = 1F;
        this.gdViewer1.HQAnnotationRendering = true;
        this.gdViewer1.IgnoreDocumentResolution = false;
        this.gdViewer1.KeepDocumentPosition = false;
        this.gdViewer1.LockViewer = false;
        this.gdViewer1.MagnifierHeight = 90;
        this.gdViewer1.MagnifierWidth = 160;
        this.gdViewer1.MagnifierZoomX = 2F;
        this.gdViewer1.MagnifierZoomY = 2F;
        this.gdViewer1.MouseButtonForMouseMode = GdPicture10.MouseButton.Left;
        this.gdViewer1.MouseMode = GdPicture10.ViewerMouseMode.vmmSelect;
        this.gdViewer1.MouseWheelMode = GdPicture10.ViewerMouseWheelMode.wmFitMode;
        resources.ApplyResources(this.gdViewer1, "gdViewer1");
        this.gdViewer1.Name = "gdViewer1";
        this.gdViewer1.OptimizeDrawingSpeed = false;
        this.gdViewer1.PdfDisplayFormField = true;
        this.gdViewer1.PdfEnableFileLinks = true;
        this.gdViewer1.PdfEnableLinks = true;
        this.gdViewer1.PdfShowDialogForPassword = true;
        this.gdViewer1.PdfVerifyDigitalCertificates = false;
        this.gdViewer1.RectBorderColor = System.Drawing.Color.Black;
        this.gdViewer1.RectBorderSize = 1;
        this.gdViewer1.RectIsEditable = true;
        this.gdViewer1.RegionsAreEditable = true;
        this.gdViewer1.ScrollBars = true;
        this.gdViewer1.ScrollLargeChange = ((short)(50));
        this.gdViewer1.ScrollSmallChange = ((short)(1));
        this.gdViewer1.SilentMode = true;
        this.gdViewer1.Zoom = 1;
        this.gdViewer1.ZoomCenterAtMousePosition = false;
        this.gdViewer1.ZoomMode = GdPicture10.ViewerZoomMode.vzmActualSize;
        this.gdViewer1.ZoomStep = 25;
        this.gdViewer1.AnnotationSelected += new GdPicture10.GdViewer.AnnotationSelectedEventHandler(this.gdViewer1_AnnotationSelected);
        this.gdViewer1.AnnotationMoved += new GdPicture10.GdViewer.AnnotationMovedEventHandler(this.gdViewer1_AnnotationMoved);
        this.gdViewer1.AnnotationResized += new GdPicture10.GdViewer.AnnotationResizedEventHandler(this.gdViewer1_AnnotationResized);
        this.gdViewer1.Click += new System.EventHandler(this.gdViewer1_Click);
        this.gdViewer1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gdViewer1_MouseClick);
        this.gdViewer1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gdViewer1_KeyDown);
        // 
        // contextMenuStripViewer
        // 
        this.contextMenuStripViewer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFirstPage,
            this.menuPrevPage,
            this.menuNextPage,
            this.menuLastPage,
            this.toolStripMenuItem1,
            this.menuActualView,
            this.menuBestFit,
            this.menuFitWidth,
            this.menuFitHeight,
            this.toolStripMenuItem2,
            this.menuZoomIn,
            this.menuZoomOut,
            this.zoomToolStripMenuItem});
        resources.ApplyResources(this.contextMenuStripViewer, "contextMenuStripViewer");
        this.contextMenuStripViewer.Name = "contextMenuStripViewer";
        // 
        // menuFirstPage
        // 
        resources.ApplyResources(this.menuFirstPage, "menuFirstPage");
        this.menuFirstPage.Name = "menuFirstPage";
        this.menuFirstPage.Click += new System.EventHandler(this.menuFirstPage_Click);
        // 
        // menuPrevPage
        // 
        resources.ApplyResources(this.menuPrevPage, "menuPrevPage");
        this.menuPrevPage.Name = "menuPrevPage";
        this.menuPrevPage.Click += new System.EventHandler(this.menuPrevPage_Click);
        // 
        // menuNextPage
        // 
        resources.ApplyResources(this.menuNextPage, "menuNextPage");
        this.menuNextPage.Name = "menuNextPage";
        this.menuNextPage.Click += new System.EventHandler(this.menuNextPage_Click);
        // 
        // menuLastPage
        // 
        resources.ApplyResources(this.menuLastPage, "menuLastPage");
        this.menuLastPage.Name = "menuLastPage";
        this.menuLastPage.Click += new System.EventHandler(this.menuLastPage_Click);
        // 
        // toolStripMenuItem1
        // 
        resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        // 
        // menuActualView
        // 
        resources.ApplyResources(this.menuActualView, "menuActualView");
        this.menuActualView.Name = "menuActualView";
        this.menuActualView.Click += new System.EventHandler(this.menuActualView_Click);
        // 
        // menuBestFit
        // 
        resources.ApplyResources(this.menuBestFit, "menuBestFit");
        this.menuBestFit.Name = "menuBestFit";
        this.menuBestFit.Click += new System.EventHandler(this.menuBestFit_Click);
        // 
        // menuFitWidth
        // 
        resources.ApplyResources(this.menuFitWidth, "menuFitWidth");
        this.menuFitWidth.Name = "menuFitWidth";
        this.menuFitWidth.Click += new System.EventHandler(this.menuFitWidth_Click);
        // 
        // menuFitHeight
        // 
        resources.ApplyResources(this.menuFitHeight, "menuFitHeight");
        this.menuFitHeight.Name = "menuFitHeight";
        this.menuFitHeight.Click += new System.EventHandler(this.menuFitHeight_Click);
        // 
        // toolStripMenuItem2
        // 
        resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
        this.toolStripMenuItem2.Name = "toolStripMenuItem2";
        // 
        // menuZoomIn
        // 
        resources.ApplyResources(this.menuZoomIn, "menuZoomIn");
        this.menuZoomIn.Name = "menuZoomIn";
        this.menuZoomIn.Click += new System.EventHandler(this.menuZoomIn_Click);
        // 
        // menuZoomOut
        // 
        resources.ApplyResources(this.menuZoomOut, "menuZoomOut");
        this.menuZoomOut.Name = "menuZoomOut";
        this.menuZoomOut.Click += new System.EventHandler(this.menuZoomOut_Click);
        // 
        // zoomToolStripMenuItem
        // 
        this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem14,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripMenuItem13,
            this.toolStripMenuItem15});
        resources.ApplyResources(this.zoomToolStripMenuItem, "zoomToolStripMenuItem");
        this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
        this.zoomToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.zoomToolStripMenuItem_DropDownItemClicked);
        // 
        // toolStripMenuItem5
        // 
        resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
        this.toolStripMenuItem5.Name = "toolStripMenuItem5";
        // 
        // toolStripMenuItem14
        // 
        resources.ApplyResources(this.toolStripMenuItem14, "toolStripMenuItem14");
        this.toolStripMenuItem14.Name = "toolStripMenuItem14";
        // 
        // toolStripMenuItem6
        // 
        resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
        this.toolStripMenuItem6.Name = "toolStripMenuItem6";
        // 
        // toolStripMenuItem7
        // 
        resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
        this.toolStripMenuItem7.Name = "toolStripMenuItem7";
        // 
        // toolStripMenuItem8
        // 
        resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
        this.toolStripMenuItem8.Name = "toolStripMenuItem8";
        // 
        // toolStripMenuItem9
        // 
        resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
        this.toolStripMenuItem9.Name = "toolStripMenuItem9";
        // 
        // toolStripMenuItem10
        // 
        resources.ApplyResources(this.toolStripMenuItem10, "toolStripMenuItem10");
        this.toolStripMenuItem10.Name = "toolStripMenuItem10";
        // 
        // toolStripMenuItem11
        // 
        resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
        this.toolStripMenuItem11.Name = "toolStripMenuItem11";
        // 
        // toolStripMenuItem12
        // 
        resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
        this.toolStripMenuItem12.Name = "toolStripMenuItem12";
        // 
        // toolStripMenuItem13
        // 
        resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
        this.toolStripMenuItem13.Name = "toolStripMenuItem13";
        // 
        // toolStripMenuItem15
        // 
        resources.ApplyResources(this.toolStripMenuItem15, "toolStripMenuItem15");
        this.toolStripMenuItem15.Name = "toolStripMenuItem15";
        // 
        // panel1
        // 
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Controls.Add(this.textBoxRes);
        this.panel1.Controls.Add(this.textBoxCoords);
        this.panel1.Controls.Add(this.panel2);
        this.panel1.Controls.Add(this.panel3);
        this.panel1.Name = "panel1";
        // 
        // textBoxRes
        // 
        resources.ApplyResources(this.textBoxRes, "textBoxRes");
        this.textBoxRes.BackColor = System.Drawing.SystemColors.Window;
        this.textBoxRes.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.textBoxRes.Name = "textBoxRes";
        this.textBoxRes.ReadOnly = true;
        // 
        // textBoxCoords
        // 
        resources.ApplyResources(this.textBoxCoords, "textBoxCoords");
        this.textBoxCoords.BackColor = System.Drawing.SystemColors.Window;
        this.textBoxCoords.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.textBoxCoords.Name = "textBoxCoords";
        this.textBoxCoords.ReadOnly = true;
        // 
        // panel2
        // 
        resources.ApplyResources(this.panel2, "panel2");
        this.panel2.Name = "panel2";
        // 
        // panel3
        // 
        this.panel3.Controls.Add(this.label2);
        this.panel3.Controls.Add(this.label1);
        resources.ApplyResources(this.panel3, "panel3");
        this.panel3.Name = "panel3";
        // 
        // label2
        // 
        this.label2.BackColor = System.Drawing.SystemColors.Control;
        resources.ApplyResources(this.label2, "label2");
        this.label2.Name = "label2";
        // 
        // label1
        // 
        this.label1.BackColor = System.Drawing.SystemColors.Control;
        resources.ApplyResources(this.label1, "label1");
        this.label1.Name = "label1";
        // 
        // toolStrip1
        // 
        resources.ApplyResources(this.toolStrip1, "toolStrip1");
        this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripTextBoxPdf,
            this.toolStripButtonPdf,
            this.toolStripSeparator7,
            this.toolStripButtonAreaSettings,
            this.toolStripSeparator2,
            this.toolStripLabelPage,
            this.toolStripButtonPrev,
            this.toolStripButtonNext,
            this.toolStripTextBoxPage,
            this.toolStripLabelPages,
            this.toolStripSeparator1,
            this.toolStripLabelZoom,
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripTextBoxZoom,
            this.toolStripSplitButtonZoom,
            this.toolStripButtonBestFit,
            this.toolStripButtonFitWidth,
            this.toolStripButtonFitHeight,
            this.toolStripButtonActual,
            this.toolStripButtonTest});
        this.toolStrip1.Name = "toolStrip1";
        // 
        // toolStripLabel1
        // 
        resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
        this.toolStripLabel1.Name = "toolStripLabel1";
        // 
        // toolStripTextBoxPdf
        // 
        this.toolStripTextBoxPdf.AcceptsReturn = true;
        resources.ApplyResources(this.toolStripTextBoxPdf, "toolStripTextBoxPdf");
        this.toolStripTextBoxPdf.Name = "toolStripTextBoxPdf";
        this.toolStripTextBoxPdf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxPdf_KeyPress);
        // 
        // toolStripButtonPdf
        // 
        this.toolStripButtonPdf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonPdf, "toolStripButtonPdf");
        this.toolStripButtonPdf.Name = "toolStripButtonPdf";
        this.toolStripButtonPdf.Click += new System.EventHandler(this.toolStripButtonPdf_Click);
        // 
        // toolStripSeparator7
        // 
        resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
        this.toolStripSeparator7.Name = "toolStripSeparator7";
        // 
        // toolStripButtonAreaSettings
        // 
        this.toolStripButtonAreaSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonAreaSettings, "toolStripButtonAreaSettings");
        this.toolStripButtonAreaSettings.Name = "toolStripButtonAreaSettings";
        this.toolStripButtonAreaSettings.Click += new System.EventHandler(this.toolStripButtonAreaSettings_Click);
        // 
        // toolStripSeparator2
        // 
        resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        // 
        // toolStripLabelPage
        // 
        resources.ApplyResources(this.toolStripLabelPage, "toolStripLabelPage");
        this.toolStripLabelPage.Name = "toolStripLabelPage";
        // 
        // toolStripButtonPrev
        // 
        this.toolStripButtonPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonPrev, "toolStripButtonPrev");
        this.toolStripButtonPrev.Name = "toolStripButtonPrev";
        this.toolStripButtonPrev.Click += new System.EventHandler(this.toolStripButtonPrev_Click);
        // 
        // toolStripButtonNext
        // 
        this.toolStripButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonNext, "toolStripButtonNext");
        this.toolStripButtonNext.Name = "toolStripButtonNext";
        this.toolStripButtonNext.Click += new System.EventHandler(this.toolStripButtonNext_Click);
        // 
        // toolStripTextBoxPage
        // 
        resources.ApplyResources(this.toolStripTextBoxPage, "toolStripTextBoxPage");
        this.toolStripTextBoxPage.Name = "toolStripTextBoxPage";
        this.toolStripTextBoxPage.Leave += new System.EventHandler(this.toolStripTextBoxPage_Leave);
        this.toolStripTextBoxPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxPage_KeyPress);
        // 
        // toolStripLabelPages
        // 
        resources.ApplyResources(this.toolStripLabelPages, "toolStripLabelPages");
        this.toolStripLabelPages.Name = "toolStripLabelPages";
        // 
        // toolStripSeparator1
        // 
        resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        // 
        // toolStripLabelZoom
        // 
        resources.ApplyResources(this.toolStripLabelZoom, "toolStripLabelZoom");
        this.toolStripLabelZoom.Name = "toolStripLabelZoom";
        // 
        // toolStripButtonZoomIn
        // 
        this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonZoomIn, "toolStripButtonZoomIn");
        this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
        this.toolStripButtonZoomIn.Click += new System.EventHandler(this.toolStripButtonZoomIn_Click);
        // 
        // toolStripButtonZoomOut
        // 
        this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonZoomOut, "toolStripButtonZoomOut");
        this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
        this.toolStripButtonZoomOut.Click += new System.EventHandler(this.toolStripButtonZoomOut_Click);
        // 
        // toolStripTextBoxZoom
        // 
        resources.ApplyResources(this.toolStripTextBoxZoom, "toolStripTextBoxZoom");
        this.toolStripTextBoxZoom.Name = "toolStripTextBoxZoom";
        this.toolStripTextBoxZoom.Enter += new System.EventHandler(this.toolStripTextBoxZoom_Enter);
        this.toolStripTextBoxZoom.Leave += new System.EventHandler(this.toolStripTextBoxZoom_Leave);
        this.toolStripTextBoxZoom.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.toolStripTextBoxZoom_KeyPress);
        // 
        // toolStripSplitButtonZoom
        // 
        this.toolStripSplitButtonZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolStripSplitButtonZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem25,
            this.toolStripMenuItem33,
            this.toolStripMenuItem50,
            this.toolStripMenuItem75,
            this.toolStripMenuItem100,
            this.toolStripMenuItem125,
            this.toolStripMenuItem150,
            this.toolStripMenuItem200,
            this.toolStripMenuItem300,
            this.toolStripMenuItem400,
            this.toolStripMenuItem3,
            this.toolStripMenuItemBestFit,
            this.toolStripMenuItemFitWidth,
            this.toolStripMenuItemFitHeight});
        resources.ApplyResources(this.toolStripSplitButtonZoom, "toolStripSplitButtonZoom");
        this.toolStripSplitButtonZoom.Name = "toolStripSplitButtonZoom";
        this.toolStripSplitButtonZoom.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripSplitButtonZoom_DropDownItemClicked);
        // 
        // toolStripMenuItem25
        // 
        resources.ApplyResources(this.toolStripMenuItem25, "toolStripMenuItem25");
        this.toolStripMenuItem25.Name = "toolStripMenuItem25";
        // 
        // toolStripMenuItem33
        // 
        resources.ApplyResources(this.toolStripMenuItem33, "toolStripMenuItem33");
        this.toolStripMenuItem33.Name = "toolStripMenuItem33";
        // 
        // toolStripMenuItem50
        // 
        resources.ApplyResources(this.toolStripMenuItem50, "toolStripMenuItem50");
        this.toolStripMenuItem50.Name = "toolStripMenuItem50";
        // 
        // toolStripMenuItem75
        // 
        resources.ApplyResources(this.toolStripMenuItem75, "toolStripMenuItem75");
        this.toolStripMenuItem75.Name = "toolStripMenuItem75";
        // 
        // toolStripMenuItem100
        // 
        resources.ApplyResources(this.toolStripMenuItem100, "toolStripMenuItem100");
        this.toolStripMenuItem100.Name = "toolStripMenuItem100";
        // 
        // toolStripMenuItem125
        // 
        resources.ApplyResources(this.toolStripMenuItem125, "toolStripMenuItem125");
        this.toolStripMenuItem125.Name = "toolStripMenuItem125";
        // 
        // toolStripMenuItem150
        // 
        resources.ApplyResources(this.toolStripMenuItem150, "toolStripMenuItem150");
        this.toolStripMenuItem150.Name = "toolStripMenuItem150";
        // 
        // toolStripMenuItem200
        // 
        resources.ApplyResources(this.toolStripMenuItem200, "toolStripMenuItem200");
        this.toolStripMenuItem200.Name = "toolStripMenuItem200";
        // 
        // toolStripMenuItem300
        // 
        resources.ApplyResources(this.toolStripMenuItem300, "toolStripMenuItem300");
        this.toolStripMenuItem300.Name = "toolStripMenuItem300";
        // 
        // toolStripMenuItem400
        // 
        resources.ApplyResources(this.toolStripMenuItem400, "toolStripMenuItem400");
        this.toolStripMenuItem400.Name = "toolStripMenuItem400";
        // 
        // toolStripMenuItem3
        // 
        resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
        this.toolStripMenuItem3.Name = "toolStripMenuItem3";
        // 
        // toolStripMenuItemBestFit
        // 
        resources.ApplyResources(this.toolStripMenuItemBestFit, "toolStripMenuItemBestFit");
        this.toolStripMenuItemBestFit.Name = "toolStripMenuItemBestFit";
        // 
        // toolStripMenuItemFitWidth
        // 
        resources.ApplyResources(this.toolStripMenuItemFitWidth, "toolStripMenuItemFitWidth");
        this.toolStripMenuItemFitWidth.Name = "toolStripMenuItemFitWidth";
        // 
        // toolStripMenuItemFitHeight
        // 
        resources.ApplyResources(this.toolStripMenuItemFitHeight, "toolStripMenuItemFitHeight");
        this.toolStripMenuItemFitHeight.Name = "toolStripMenuItemFitHeight";
        // 
        // toolStripButtonBestFit
        // 
        this.toolStripButtonBestFit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonBestFit, "toolStripButtonBestFit");
        this.toolStripButtonBestFit.Name = "toolStripButtonBestFit";
        this.toolStripButtonBestFit.Click += new System.EventHandler(this.toolStripButtonBestFit_Click);
        // 
        // toolStripButtonFitWidth
        // 
        this.toolStripButtonFitWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonFitWidth, "toolStripButtonFitWidth");
        this.toolStripButtonFitWidth.Name = "toolStripButtonFitWidth";
        this.toolStripButtonFitWidth.Click += new System.EventHandler(this.toolStripButtonFitWidth_Click);
        // 
        // toolStripButtonFitHeight
        // 
        this.toolStripButtonFitHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonFitHeight, "toolStripButtonFitHeight");
        this.toolStripButtonFitHeight.Name = "toolStripButtonFitHeight";
        this.toolStripButtonFitHeight.Click += new System.EventHandler(this.toolStripButtonFitHeight_Click);
        // 
        // toolStripButtonActual
        // 
        this.toolStripButtonActual.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonActual, "toolStripButtonActual");
        this.toolStripButtonActual.Name = "toolStripButtonActual";
        this.toolStripButtonActual.Click += new System.EventHandler(this.toolStripButtonActual_Click);
        // 
        // toolStripButtonTest
        // 
        this.toolStripButtonTest.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.toolStripButtonTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        resources.ApplyResources(this.toolStripButtonTest, "toolStripButtonTest");
        this.toolStripButtonTest.Name = "toolStripButtonTest";
        this.toolStripButtonTest.Click += new System.EventHandler(this.toolStripButtonTest_Click_1);
        // 
        // contextMenuStripArea
        // 
        this.contextMenuStripArea.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAreaSettings,
            this.toolStripMenuItem16,
            this.toolStripMenuItem4,
            this.toolStripMenuItem17,
            this.removeAreaToolStripMenuItem});
        resources.ApplyResources(this.contextMenuStripArea, "contextMenuStripArea");
        this.contextMenuStripArea.Name = "contextMenuStripViewer";
        // 
        // toolStripMenuItemAreaSettings
        // 
        resources.ApplyResources(this.toolStripMenuItemAreaSettings, "toolStripMenuItemAreaSettings");
        this.toolStripMenuItemAreaSettings.Name = "toolStripMenuItemAreaSettings";
        this.toolStripMenuItemAreaSettings.Click += new System.EventHandler(this.toolStripMenuItemAreaSettings_Click);
        // 
        // toolStripMenuItem16
        // 
        resources.ApplyResources(this.toolStripMenuItem16, "toolStripMenuItem16");
        this.toolStripMenuItem16.Name = "toolStripMenuItem16";
        // 
        // toolStripMenuItem4
        // 
        resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
        this.toolStripMenuItem4.Name = "toolStripMenuItem4";
        this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
        // 
        // toolStripMenuItem17
        // 
        resources.ApplyResources(this.toolStripMenuItem17, "toolStripMenuItem17");
        this.toolStripMenuItem17.Name = "toolStripMenuItem17";
        // 
        // removeAreaToolStripMenuItem
        // 
        resources.ApplyResources(this.removeAreaToolStripMenuItem, "removeAreaToolStripMenuItem");
        this.removeAreaToolStripMenuItem.Name = "removeAreaToolStripMenuItem";
        this.removeAreaToolStripMenuItem.Click += new System.EventHandler(this.removeAreaToolStripMenuItem_Click);
        // 
        // areasControl1
        // 
        resources.ApplyResources(this.areasControl1, "areasControl1");
        this.areasControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.areasControl1.Name = "areasControl1";
        this.areasControl1.RemoveArea += new PDFmdx.AreasControl.RemoveAreaDelegate(this.areasControl1_RemoveArea);
        this.areasControl1.SetDirty += new PDFmdx.AreasControl.SetDirtyDelegate(this.areasControl1_SetDirty);
        this.areasControl1.LabelMoved += new PDFmdx.AreasControl.LabelMovedDelegate(this.areasControl1_LabelMoved);
        this.areasControl1.SelectArea += new PDFmdx.AreasControl.SelectAreaDelegate(this.areasControl1_SelectArea);
        // 
        // PDFmdxEditor
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.splitContainer1);
        this.Controls.Add(this.toolStrip1);
        this.Controls.Add(this.panel1);
        this.Name = "PDFmdxEditor";
        this.splitContainer1.Panel1.ResumeLayout(false);
        this.splitContainer1.Panel2.ResumeLayout(false);
        this.splitContainer1.ResumeLayout(false);
        this.contextMenuStripViewer.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.panel3.ResumeLayout(false);
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.contextMenuStripArea.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ContextMenuStrip contextMenuStripViewer;
    private System.Windows.Forms.ToolStripMenuItem menuFirstPage;
    private System.Windows.Forms.ToolStripMenuItem menuPrevPage;
    private System.Windows.Forms.ToolStripMenuItem menuNextPage;
    private System.Windows.Forms.ToolStripMenuItem menuLastPage;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem menuActualView;
    private System.Windows.Forms.ToolStripMenuItem menuBestFit;
    private System.Windows.Forms.ToolStripMenuItem menuFitWidth;
    private System.Windows.Forms.ToolStripMenuItem menuFitHeight;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    private System.Windows.Forms.ToolStripMenuItem menuZoomIn;
    private System.Windows.Forms.ToolStripMenuItem menuZoomOut;
    private System.Windows.Forms.Panel panel1;
    /// <summary>
    /// Read-only box holding the text DisplayContent read. AreaSettings and the AddEmpty menu item
    /// reuse that text.
    /// </summary>
    private System.Windows.Forms.TextBox textBoxRes;
    private System.Windows.Forms.Panel panel2;
    /// <summary>
    /// Field list on the left of the splitter. Its LabelMoved, SelectArea, RemoveArea and SetDirty
    /// events are wired in InitializeComponent.
    /// </summary>
    private AreasControl areasControl1;
    private System.Windows.Forms.SplitContainer splitContainer1;
    /// <summary>
    /// Viewer in select mouse mode. Its annotation selected, moved and resized events, and its
    /// click, mouse click and key events, are wired to the handlers above.
    /// </summary>
    private GdPicture10.GdViewer gdViewer1;
    private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    private System.Windows.Forms.ToolStripTextBox toolStripTextBoxPdf;
    private System.Windows.Forms.ToolStripButton toolStripButtonPdf;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
    private System.Windows.Forms.ToolStripButton toolStripButtonAreaSettings;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripLabel toolStripLabelPage;
    private System.Windows.Forms.ToolStripButton toolStripButtonPrev;
    private System.Windows.Forms.ToolStripButton toolStripButtonNext;
    private System.Windows.Forms.ToolStripTextBox toolStripTextBoxPage;
    private System.Windows.Forms.ToolStripLabel toolStripLabelPages;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripLabel toolStripLabelZoom;
    private System.Windows.Forms.ToolStripButton toolStripButtonZoomIn;
    private System.Windows.Forms.ToolStripButton toolStripButtonZoomOut;
    private System.Windows.Forms.ToolStripTextBox toolStripTextBoxZoom;
    private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonZoom;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem33;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem50;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem75;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem100;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem125;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem150;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem200;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem300;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem400;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBestFit;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFitWidth;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFitHeight;
    private System.Windows.Forms.ToolStripButton toolStripButtonBestFit;
    private System.Windows.Forms.ToolStripButton toolStripButtonFitWidth;
    private System.Windows.Forms.ToolStripButton toolStripButtonFitHeight;
    private System.Windows.Forms.ToolStripButton toolStripButtonActual;
    private System.Windows.Forms.ToolStrip toolStrip1;
    /// <summary>
    /// Cover panel that HideViewer places over the viewer and ShowViewer parks outside the visible
    /// area.
    /// </summary>
    private System.Windows.Forms.Panel panelHide;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox textBoxCoords;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
    private System.Windows.Forms.ToolStripButton toolStripButtonTest;
    /// <summary>
    /// Right-click menu for a selected field annotation. Its Tag carries the clicked field's
    /// layout.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip contextMenuStripArea;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAreaSettings;
    private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem16;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem17;
    private System.Windows.Forms.ToolStripMenuItem removeAreaToolStripMenuItem;

    /// <summary>
    /// Returns the template the host is currently editing, or null when there is none. Every caller
    /// in this class stops on null.
    /// </summary>
    public delegate MdxTemplate GetTemplateDelegate();
  }
}
