/*
 * Shows one document page inside a scrollable user control using two nested double-buffered
 * panels: panelRect covers the page plus margins and drop shadow, and panelPage is the page
 * itself. SetPage recomputes the size and position of both panels from the fit mode (fit all, fit
 * width, fit height or an explicit zoom percentage), the rotation, the margins and the screen DPI.
 * It runs whenever any of these or the page changes. Mouse events on panelPage drag-scroll the
 * view and are raised again on the control with shifted coordinates. After each paint of the page,
 * PageRendered lets callers draw on top.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PbView.PbViewer
{
  /// <summary>
  /// Visualizzatore di una pagina del documento
  /// </summary>
  public class PbPageView : UserControl
  {
    public delegate void PageRenderedDelegate(PageRenderedEventArgs e);

    private System.ComponentModel.IContainer components;
    private PbPanel panelPage;
    private PbPanel panelRect;

    bool moving;
    Point crtMouse = Point.Empty;
    Cursor openHand;
    Cursor closeHand;
    PdfPage page;
    PageRotation rotation;
    bool demoStamp;
    FitMode fit;
    /// <summary>
    /// Zoom percentages walked by ZoomIn and ZoomOut; they must stay in ascending order for those
    /// searches to find the nearest step.
    /// </summary>
    float[] zoomScale = new float[] { 10f, 12f, 15f, 20f, 25f, 33f, 50f, 75f, 100f, 125f, 150f, 200f, 300f, 400f, 500f, 750f, 1000f };
    /// <summary>
    /// Replaced in the constructor by the screen DPI. Page sizes are in points, 72 per inch, so
    /// pixels = points / 72 * DPI * zoom / 100.
    /// </summary>
    SizeF DPI = new SizeF(100f, 100f);
    int margins = 4;
    int shadow = 4;
    bool showAnnotations = true;
    float zoomFactor = 100f;
    SizeF origin = new SizeF(0f, 0f);

    /// <summary>
    /// Evento generato dopo il disegno della pagina
    /// </summary>
    public event PageRenderedDelegate PageRendered;

    public PbPageView()
    {
      InitializeComponent();
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      SetStyle(ControlStyles.ContainerControl, true);
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      SetStyle(ControlStyles.ResizeRedraw, false);
      // Cursors built from embedded resource bytes: the open hand shows when idle, the closed hand
      // while dragging with a scrollbar visible.
      openHand = new Cursor(new MemoryStream(Properties.Resource.hand_open));
      closeHand = new Cursor(new MemoryStream(Properties.Resource.hand_close));
      panelPage.Cursor = openHand;
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      using (Graphics g = CreateGraphics())
      {
        DPI.Width = g.DpiX;
        DPI.Height = g.DpiY;
      }
      panelPage.MouseDoubleClick += new MouseEventHandler(panelPage_MouseDoubleClick);
      panelPage.MouseClick += new MouseEventHandler(panelPage_MouseClick);
    }

    private void panelPage_MouseClick(object sender, MouseEventArgs e)
    {
      OnMouseClick(TransformMouse(e));
    }

    private void panelPage_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      OnMouseDoubleClick(TransformMouse(e));
    }

    /// <summary>
    /// Livelli di zoom usati da ZoomIn e ZoomOut
    /// </summary>
    public float[] ZoomScale
    {
      get { return zoomScale; }
      set { zoomScale = value; }
    }

    /// <summary>
    /// Passa al livello di zoom successivo
    /// </summary>
    public void ZoomIn()
    {
      // Picks the first step strictly above the current effective zoom. From a fit mode showing
      // 87%, it goes to 100% and switches to explicit zoom; at or above the last step it does
      // nothing.
      float current = CurrentZoom;
      foreach (float zoom in zoomScale)
      {
        if (zoom > current)
        {
          fit = FitMode.zoomFactor;
          zoomFactor = zoom;
          SetPage(true);
          return;
        }
      }
    }

    /// <summary>
    /// Passa al livello di zoom precedente
    /// </summary>
    public void ZoomOut()
    {
      float current = CurrentZoom;
      // Mirror of ZoomIn: scans from the top for the first step strictly below the current zoom,
      // and does nothing at or below the first step.
      for (int i = zoomScale.Length - 1; i >= 0; i--)
      {
        if (zoomScale[i] < current)
        {
          fit = FitMode.zoomFactor;
          zoomFactor = zoomScale[i];
          SetPage(true);
          return;
        }
      }
    }

    /// <summary>
    /// Pagina visualizzata
    /// </summary>
    public PdfPage Page
    {
      get { return page; }
      set
      {
        page = value;
        SetPage(false);
        Refresh();
      }
    }

    /// <summary>
    /// Zoom corrente in percentuale
    /// </summary>
    public float CurrentZoom
    {
      get
      {
        // In fit modes the zoom is derived from the panel size. A 612x792 pt page at 96 DPI is
        // 816x1056 px at 100%, so a 408x528 panel gives 50 on each axis and returns their average,
        // 50.
        if (fit == FitMode.zoomFactor)
          return zoomFactor;
        if (page != null)
        {
          float zoomX = panelPage.Width * 100f / (page.PageSize.Width / 72f * DPI.Width);
          float zoomY = panelPage.Height * 100f / (page.PageSize.Height / 72f * DPI.Height);
          return (zoomX + zoomY) / 2f;
        }
        return 100f;
      }
    }

    /// <summary>
    /// Dimensioni della pagina nell'unita' richiesta
    /// </summary>
    public SizeF GetPageSize(PbUnit unit)
    {
      // Page sizes are in points; any unit other than inch is returned in millimetres, e.g. 612 pt
      // = 8.5 in = 215.9 mm.
      if (page == null)
        return new SizeF(0f, 0f);
      if (unit == PbUnit.inch)
        return new SizeF(page.PageSize.Width / 72f, page.PageSize.Height / 72f);
      return new SizeF(25.4f * page.PageSize.Width / 72f, 25.4f * page.PageSize.Height / 72f);
    }

    private void SetPage(bool keepCenter)
    {
      SuspendLayout();
      panelRect.SuspendLayout();
      panelPage.SuspendLayout();
      if (page != null)
      {
        Rectangle client = ClientRectangle;
        // Adds back the room taken by visible scrollbars so the layout starts from the full
        // control area.
        if (HorizontalScroll.Visible)
          client.Height += SystemInformation.HorizontalScrollBarHeight;
        if (VerticalScroll.Visible)
          client.Width += SystemInformation.VerticalScrollBarWidth;

        SizeF pageSize = Page.PageSize;
        // Left and right rotations show the page sideways, so width and height swap.
        if (rotation == PageRotation.left || rotation == PageRotation.right)
          pageSize = new SizeF(pageSize.Height, pageSize.Width);

        Rectangle pageRect = client;

        // Fit all: after removing margins and shadow, the tighter axis keeps its size and the
        // other shrinks around its center. For a 400x600 area and a 612x792 page, ratioY is
        // smaller, so the height becomes 400*792/612 = 517, about 82 px less, split top and
        // bottom.
        if (fit == FitMode.fitAll)
        {
          pageRect.Inflate(-margins, -margins);
          pageRect.Width -= shadow;
          pageRect.Height -= shadow;
          float ratioX = pageSize.Width / pageRect.Width;
          float ratioY = pageSize.Height / pageRect.Height;
          if (ratioX < ratioY)
          {
            int width = (int)(pageRect.Height * pageSize.Width / pageSize.Height);
            pageRect.Inflate((width - pageRect.Width) / 2, 0);
          }
          if (ratioY < ratioX)
          {
            int height = (int)(pageRect.Width * pageSize.Height / pageSize.Width);
            pageRect.Inflate(0, (height - pageRect.Height) / 2);
          }
          panelRect.Location = new Point(0, 0);
          panelRect.Size = client.Size;
          panelPage.Location = new Point(pageRect.Left, pageRect.Top);
          panelPage.Size = pageRect.Size;
        }

        // Fit width: if the scaled height fits, the page is centered vertically. Otherwise room
        // for a vertical scrollbar is reserved, the height is recomputed and panelRect grows to
        // the full page height so the control scrolls.
        if (fit == FitMode.fitWidth)
        {
          pageRect.Inflate(-margins, -margins);
          pageRect.Width -= shadow;
          pageRect.Height -= shadow;
          int height = (int)(pageRect.Width * pageSize.Height / pageSize.Width);
          if (height < pageRect.Height)
          {
            pageRect.Inflate(0, (height - pageRect.Height) / 2);
            panelPage.Location = new Point(margins, pageRect.Top);
          }
          else
          {
            pageRect.Width -= SystemInformation.VerticalScrollBarWidth;
            height = (int)(pageRect.Width * pageSize.Height / pageSize.Width);
            client.Width -= SystemInformation.VerticalScrollBarWidth;
            int grow = (height - pageRect.Height) / 2;
            pageRect.Inflate(0, grow);
            client.Inflate(0, grow);
            client.Y = 0;
            panelPage.Location = new Point(margins, margins);
          }
          // Subtracting the scroll value keeps panelRect at the current scroll offset instead of
          // snapping back to the top.
          panelRect.Location = new Point(client.Left, client.Top - VerticalScroll.Value);
          panelRect.Size = client.Size;
          panelPage.Size = pageRect.Size;
        }

        // Fit height mirrors fit width on the other axis: it centers horizontally, or reserves a
        // horizontal scrollbar and widens panelRect so the control scrolls sideways.
        if (fit == FitMode.fitHeight)
        {
          pageRect.Inflate(-margins, -margins);
          pageRect.Width -= shadow;
          pageRect.Height -= shadow;
          int width = (int)(pageRect.Height * pageSize.Width / pageSize.Height);
          if (width < pageRect.Width)
          {
            pageRect.Inflate((width - pageRect.Width) / 2, 0);
            panelPage.Location = new Point(pageRect.Left, margins);
          }
          else
          {
            pageRect.Height -= SystemInformation.HorizontalScrollBarHeight;
            width = (int)(pageRect.Height * pageSize.Width / pageSize.Height);
            client.Height -= SystemInformation.HorizontalScrollBarHeight;
            int grow = (width - pageRect.Width) / 2;
            pageRect.Inflate(grow, 0);
            client.Inflate(grow, 0);
            client.X = 0;
            panelPage.Location = new Point(margins, margins);
          }
          panelRect.Location = new Point(client.Left - HorizontalScroll.Value, client.Top);
          panelRect.Size = client.Size;
          panelPage.Size = pageRect.Size;
        }

        if (fit == FitMode.zoomFactor)
        {
          float centerX = 0f;
          float centerY = 0f;
          // Records the point at the middle of the viewport as a fraction of panelRect (0.5 means
          // centered), so after resizing the same fraction can be scrolled back to the middle.
          if (keepCenter)
          {
            centerX = (ClientRectangle.Width / 2f - AutoScrollPosition.X) / panelRect.Width;
            centerY = (ClientRectangle.Height / 2f - AutoScrollPosition.Y) / panelRect.Height;
          }
          // E.g. a 612 pt wide page at 96 DPI and 150% gives 612/72*96*1.5 = 1224 px.
          int width = (int)(pageSize.Width / 72f * DPI.Width * zoomFactor / 100f);
          int height = (int)(pageSize.Height / 72f * DPI.Height * zoomFactor / 100f);
          panelPage.Location = new Point(margins, margins);
          panelRect.Size = new Size(width + 2 * margins + shadow, height + 2 * margins + shadow);
          panelPage.Size = new Size(width, height);
          int left = 0;
          int top = 0;
          // A panel smaller than the visible area is centered; a larger one starts at the left or
          // top edge and the control scrolls.
          if (panelRect.Width < client.Width)
            left = (client.Width - panelRect.Width) / 2;
          if (panelRect.Height < client.Height)
            top = (client.Height - panelRect.Height) / 2;
          panelRect.Location = new Point(left - HorizontalScroll.Value, top - VerticalScroll.Value);
          if (keepCenter)
          {
            left = (int)(ClientRectangle.Width / 2f - centerX * panelRect.Width);
            top = (int)(ClientRectangle.Height / 2f - centerY * panelRect.Height);
            // AutoScrollPosition is set with positive offsets but read back as negative ones,
            // hence the negation here and in the reads above.
            AutoScrollPosition = new Point(-left, -top);
          }
        }
        panelRect.Visible = true;
      }
      else
        panelRect.Visible = false;
      panelRect.ResumeLayout();
      panelPage.ResumeLayout();
      ResumeLayout();
      panelPage.Refresh();
      panelRect.Refresh();
    }

    /// <summary>
    /// Zoom effettivo della pagina visualizzata
    /// </summary>
    public float GetRealZoom()
    {
      float zoom = 100f;
      // Explicit zoom, or no page, returns ZoomFactor. Otherwise the zoom is derived from the
      // shown width: 408 px for a 612 pt page at 96 DPI gives 408*7200/612/96 = 50.
      if (FitMode == FitMode.zoomFactor || Page == null)
        zoom = ZoomFactor;
      else
      {
        SizeF pageSize = Page.PageSize;
        if (rotation == PageRotation.left || rotation == PageRotation.right)
          pageSize = new SizeF(pageSize.Height, pageSize.Width);
        zoom = PageRect.Width * 7200 / pageSize.Width / DPI.Width;
      }
      return zoom;
    }

    public int Margins
    {
      get { return margins; }
      set
      {
        margins = value;
        SetPage(false);
      }
    }

    public int ShadowWidth
    {
      get { return shadow; }
      set
      {
        shadow = value;
        SetPage(false);
      }
    }

    public bool ShowAnnotations
    {
      get { return showAnnotations; }
      set
      {
        showAnnotations = value;
        panelPage.Refresh();
      }
    }

    /// <summary>
    /// Rettangolo della pagina
    /// </summary>
    public Rectangle PageRect
    {
      get
      {
        // panelRect's location is relative to the visible area. Subtracting the negative
        // AutoScrollPosition adds the scroll offset back, giving the page's place within the whole
        // scrollable area.
        return new Rectangle(panelRect.Location.X + panelPage.Location.X - AutoScrollPosition.X,
          panelRect.Location.Y + panelPage.Location.Y - AutoScrollPosition.Y,
          panelPage.Size.Width, panelPage.Size.Height);
      }
    }

    public void InvalidateRect(Rectangle r)
    {
      panelPage.Invalidate(r);
    }

    public PageRotation Rotation
    {
      get { return rotation; }
      set
      {
        rotation = value;
        SetPage(false);
      }
    }

    public bool DemoStamp
    {
      get { return demoStamp; }
      set { demoStamp = value; }
    }

    public float ZoomFactor
    {
      get { return zoomFactor; }
      set
      {
        // Clamped to 1..10000 percent. Outside zoom mode the value is only stored and takes effect
        // when FitMode switches to zoomFactor.
        if (value < 1f)
          value = 1f;
        if (value > 10000f)
          value = 10000f;
        zoomFactor = value;
        if (FitMode == FitMode.zoomFactor)
          SetPage(true);
      }
    }

    public SizeF Origin
    {
      get { return origin; }
      set
      {
        origin = value;
        panelPage.Refresh();
      }
    }

    public FitMode FitMode
    {
      get { return fit; }
      set
      {
        if (fit != value)
        {
          // Leaving zoom mode resets the scroll to the top-left so the fit layouts start
          // unscrolled.
          if (fit == FitMode.zoomFactor)
            AutoScrollPosition = new Point(0, 0);
          fit = value;
          SetPage(false);
        }
      }
    }

    /// <summary>
    /// Disegna la pagina sulla grafica indicata
    /// </summary>
    public void RenderPage(Graphics gr)
    {
      if (page != null)
      {
        // Draws the same content as panelPage_Paint onto any Graphics, but does not raise
        // PageRendered.
        gr.FillRectangle(Brushes.White, panelPage.ClientRectangle);
        page.Render(gr, new RectangleF(panelPage.ClientRectangle.Left, panelPage.ClientRectangle.Top,
          panelPage.ClientRectangle.Width, panelPage.ClientRectangle.Height), rotation, showAnnotations, false, false);
      }
    }

    public Control GetRenderingControl()
    {
      return panelPage;
    }

    private void panelPage_Paint(object sender, PaintEventArgs e)
    {
      if (page != null)
      {
        e.Graphics.FillRectangle(Brushes.White, panelPage.ClientRectangle);
        page.Render(e.Graphics, new RectangleF(panelPage.ClientRectangle.Left, panelPage.ClientRectangle.Top,
          panelPage.ClientRectangle.Width, panelPage.ClientRectangle.Height), rotation, showAnnotations, false, false);
        // Handlers receive the paint Graphics after the page is rendered, so what they draw lies
        // on top, in panelPage coordinates.
        if (PageRendered != null)
          PageRendered(new PageRenderedEventArgs(e.Graphics, panelPage.ClientRectangle.Size, Page));
      }
    }

    private void panelRect_Paint(object sender, PaintEventArgs e)
    {
      if (page != null)
      {
        // The shadow color is the background at two thirds of each channel, e.g. 240 becomes 160.
        Pen pen = new Pen(Color.FromArgb(2 * BackColor.R / 3, 2 * BackColor.G / 3, 2 * BackColor.B / 3));
        Rectangle r = new Rectangle(panelPage.Location, panelPage.Size);
        // Draws one line per shadow pixel, each shifted one pixel right and down, building a band
        // along the right and bottom edges of the page.
        for (int i = 0; i < shadow; i++)
        {
          e.Graphics.DrawLine(pen, r.Right + i, r.Top + i, r.Right + i, r.Bottom + i);
          e.Graphics.DrawLine(pen, r.Left + i, r.Bottom + i, r.Right + i, r.Bottom + i);
        }
      }
    }

    private void panelPage_MouseUp(object sender, MouseEventArgs e)
    {
      moving = false;
      panelPage.Cursor = openHand;
      OnMouseUp(TransformMouse(e));
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      base.OnMouseDoubleClick(e);
    }

    private MouseEventArgs TransformMouse(MouseEventArgs e)
    {
      // Adds panelPage's offset inside panelRect, so re-raised events carry coordinates relative
      // to panelRect rather than to the page.
      return new MouseEventArgs(e.Button, e.Clicks, e.X + panelPage.Location.X, e.Y + panelPage.Location.Y, e.Delta);
    }

    private void panelPage_MouseDown(object sender, MouseEventArgs e)
    {
      moving = true;
      // Screen coordinates are used because panelPage itself moves while scrolling, which would
      // distort deltas taken in its own coordinates.
      crtMouse = Cursor.Position;
      if (HorizontalScroll.Visible || VerticalScroll.Visible)
        panelPage.Cursor = closeHand;
      OnMouseDown(TransformMouse(e));
    }

    private void panelPage_MouseMove(object sender, MouseEventArgs e)
    {
      if (moving)
      {
        int dx = Cursor.Position.X - crtMouse.X;
        int dy = Cursor.Position.Y - crtMouse.Y;
        crtMouse = Cursor.Position;
        // Dragging right by dx moves the view left: the positive scroll offset shrinks by dx, so
        // the content follows the mouse.
        AutoScrollPosition = new Point(-AutoScrollPosition.X - dx, -AutoScrollPosition.Y - dy);
      }
      OnMouseMove(TransformMouse(e));
    }

    protected override void OnResize(EventArgs e)
    {
      // In fit modes AutoScroll is off during layout, so scrollbars from the old size do not
      // shrink the client area SetPage measures; it is re-enabled afterwards.
      if (fit != FitMode.zoomFactor)
        AutoScroll = false;
      base.OnResize(e);
      SetPage(false);
      if (fit != FitMode.zoomFactor)
        AutoScroll = true;
      Refresh();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.panelPage = new PbView.PbPanel();
      this.panelRect = new PbView.PbPanel();
      this.panelRect.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelPage
      // 
      this.panelPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panelPage.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panelPage.Location = new System.Drawing.Point(18, 23);
      this.panelPage.Name = "panelPage";
      this.panelPage.Size = new System.Drawing.Size(123, 100);
      this.panelPage.TabIndex = 0;
      this.panelPage.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPage_Paint);
      this.panelPage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelPage_MouseMove);
      this.panelPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelPage_MouseDown);
      this.panelPage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelPage_MouseUp);
      // 
      // panelRect
      // 
      this.panelRect.Controls.Add(this.panelPage);
      this.panelRect.Location = new System.Drawing.Point(3, 53);
      this.panelRect.Name = "panelRect";
      this.panelRect.Size = new System.Drawing.Size(257, 191);
      this.panelRect.TabIndex = 1;
      this.panelRect.Visible = false;
      this.panelRect.Paint += new System.Windows.Forms.PaintEventHandler(this.panelRect_Paint);
      // 
      // PbPageView
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panelRect);
      this.Name = "PbPageView";
      this.Size = new System.Drawing.Size(319, 432);
      this.panelRect.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
