// Stand-in for GdPicture.NET 10's viewer control GdViewer: shows one page of a GdPicturePDF (rendered through
// PDFium, as GdPicturePDF renders), zooms (100 %, fit page / width / height, a factor), pages, scrolls, and lets
// the mouse select, move and resize the page's annotations (GdPicture10.Annotations). Only the members the
// PDFmdx editor uses. Document pixels are 96 per inch of the page as displayed; viewer pixels are those times
// the zoom.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using GdPicture10.Annotations;

namespace GdPicture10
{
    public partial class GdPicturePDF
    {
        /// <summary>The loaded document's bytes, for the viewer (null when none is loaded).</summary>
        internal byte[] ViewerData
        {
            get { return data; }
        }
    }

    public class GdViewer : UserControl
    {
        public delegate void AnnotationSelectedEventHandler(int AnnotationIdx);
        public delegate void AnnotationMovedEventHandler(int AnnotationIdx);
        public delegate void AnnotationResizedEventHandler(int AnnotationIdx);

        public event AnnotationSelectedEventHandler AnnotationSelected;
        public event AnnotationMovedEventHandler AnnotationMoved;
        public event AnnotationResizedEventHandler AnnotationResized;

        private const float DocDpi = 96f;
        private const int HandleSize = 7;

        private Pdfium.Document doc;
        private int pageCount;
        private int currentPage;
        private SizeF[] pageSizes = new SizeF[0];     // points, unrotated
        private int[] rotations = new int[0];
        private List<Annotation>[] annotations = new List<Annotation>[0];
        private readonly AnnotationManager manager;

        private double zoom = 1.0;
        private ViewerZoomMode zoomMode = ViewerZoomMode.vzmActualSize;

        private Bitmap pageImage;
        private int pageImagePage;
        private float pageImageDpi;

        // mouse drag state
        private Annotation dragAnnotation;
        private int dragHandle = -1;                 // -1 move, 0..7 resize handle
        private Point dragStart;
        private RectangleF dragBounds;
        private bool dragChanged;

        public GdViewer()
        {
            manager = new AnnotationManager(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            AutoScroll = true;
            ZoomStep = 25;
            MouseMode = ViewerMouseMode.vmmSelect;
            EnableMouseWheel = true;
            ScrollBars = true;
        }

        #region Designer settings (kept, not acted on beyond what is said)
        /// <summary>
        /// Of these settings, only EnableMouseWheel, LockViewer, MouseMode and ZoomStep change what
        /// this stub does, and PdfDisplayFormField only decides whether PDFium draws the page's
        /// annotations; the others are stored and read back unused. So ContinuousViewMode still
        /// shows one page at a time here, unlike GdPicture's viewer, which lays the pages out one
        /// after another when it is set.
        /// </summary>
        public bool AllowDropFile { get; set; }
        public bool AnimateGIF { get; set; }
        public bool AnnotationDropShadow { get; set; }
        public bool ContinuousViewMode { get; set; }
        public DisplayQuality DisplayQuality { get; set; }
        public bool DisplayQualityAuto { get; set; }
        public ViewerDocumentAlignment DocumentAlignment { get; set; }
        public ViewerDocumentPosition DocumentPosition { get; set; }
        public bool EnabledProgressBar { get; set; }
        public bool EnableICM { get; set; }
        public bool EnableMenu { get; set; }
        public bool EnableMouseWheel { get; set; }
        public bool ForceScrollBars { get; set; }
        public bool ForceTemporaryModeForImage { get; set; }
        public bool ForceTemporaryModeForPDF { get; set; }
        public float Gamma { get; set; }
        public bool HQAnnotationRendering { get; set; }
        public bool IgnoreDocumentResolution { get; set; }
        public bool KeepDocumentPosition { get; set; }
        /// <summary>No mouse editing while set.</summary>
        public bool LockViewer { get; set; }
        public int MagnifierHeight { get; set; }
        public int MagnifierWidth { get; set; }
        public float MagnifierZoomX { get; set; }
        public float MagnifierZoomY { get; set; }
        /// <summary>
        /// Not read: selecting, moving and resizing always use the left button here, whatever
        /// button is set, unlike GdPicture, where this setting picks the button.
        /// </summary>
        public MouseButton MouseButtonForMouseMode { get; set; }
        /// <summary>vmmSelect: the left button selects, moves and resizes annotations.</summary>
        public ViewerMouseMode MouseMode { get; set; }
        /// <summary>
        /// Not read: the wheel only scrolls, through the base AutoScroll handling, or does nothing
        /// when EnableMouseWheel is false. In GdPicture this mode can make the wheel zoom instead.
        /// </summary>
        public ViewerMouseWheelMode MouseWheelMode { get; set; }
        public bool OptimizeDrawingSpeed { get; set; }
        public bool PdfDisplayFormField { get; set; }
        public bool PdfEnableFileLinks { get; set; }
        public bool PdfEnableLinks { get; set; }
        public bool PdfShowDialogForPassword { get; set; }
        public bool PdfVerifyDigitalCertificates { get; set; }
        public Color RectBorderColor { get; set; }
        public int RectBorderSize { get; set; }
        public bool RectIsEditable { get; set; }
        public bool RegionsAreEditable { get; set; }
        /// <summary>
        /// Not read: the scroll bars come from AutoScroll, set in the constructor, and appear
        /// whenever the zoomed page is larger than the client area. Setting this false does not
        /// hide them as it does in GdPicture.
        /// </summary>
        public bool ScrollBars { get; set; }
        public short ScrollLargeChange { get; set; }
        public short ScrollSmallChange { get; set; }
        public bool SilentMode { get; set; }
        public bool ZoomCenterAtMousePosition { get; set; }
        /// <summary>Percent added or taken by ZoomIN / ZoomOUT.</summary>
        public int ZoomStep { get; set; }
        #endregion

        #region Document and pages

        /// <summary>Shows the document the GdPicturePDF has loaded, from its first page; annotations start empty.</summary>
        public GdPictureStatus DisplayFromGdPicturePDF(GdPicturePDF pdf)
        {
            CloseDocument();
            byte[] data = pdf == null ? null : pdf.ViewerData;
            if (data == null)
                return GdPictureStatus.NotInitialized;
            int count = pdf.GetPageCount();
            var sizes = new SizeF[count];
            var rots = new int[count];
            for (int i = 0; i < count; i++)
            {
                pdf.SelectPage(i + 1);
                sizes[i] = new SizeF(pdf.GetPageWidth(), pdf.GetPageHeight());
                rots[i] = pdf.GetPageRotation();
            }
            if (count > 0)
                pdf.SelectPage(1);
            try
            {
                doc = new Pdfium.Document(data);
            }
            catch (Exception)
            {
                return GdPictureStatus.GenericError;
            }
            pageCount = count;
            pageSizes = sizes;
            rotations = rots;
            annotations = new List<Annotation>[count];
            for (int i = 0; i < count; i++)
                annotations[i] = new List<Annotation>();
            currentPage = count > 0 ? 1 : 0;
            PageChanged();
            return GdPictureStatus.OK;
        }

        public GdPictureStatus CloseDocument()
        {
            if (doc != null)
                doc.Dispose();
            doc = null;
            pageCount = 0;
            currentPage = 0;
            pageSizes = new SizeF[0];
            rotations = new int[0];
            annotations = new List<Annotation>[0];
            dragAnnotation = null;
            DropImage();
            PageChanged();
            return GdPictureStatus.OK;
        }

        /// <summary>Empties the display.</summary>
        public void Clear()
        {
            CloseDocument();
        }

        public int PageCount
        {
            get { return pageCount; }
        }

        /// <summary>1-based; 0 with no document.</summary>
        public int CurrentPage
        {
            get { return currentPage; }
        }

        public GdPictureStatus DisplayPage(int page)
        {
            if (page < 1 || page > pageCount)
                return GdPictureStatus.InvalidParameter;
            if (page != currentPage)
            {
                currentPage = page;
                dragAnnotation = null;
                PageChanged();
            }
            return GdPictureStatus.OK;
        }

        public GdPictureStatus DisplayFirstPage()
        {
            return DisplayPage(1);
        }

        public GdPictureStatus DisplayLastPage()
        {
            return DisplayPage(pageCount);
        }

        public GdPictureStatus DisplayNextPage()
        {
            return DisplayPage(currentPage + 1);
        }

        public GdPictureStatus DisplayPreviousPage()
        {
            return DisplayPage(currentPage - 1);
        }

        /// <summary>Width of the current page in points, as stored (unrotated).</summary>
        public float PdfGetPageWidth()
        {
            return currentPage > 0 ? pageSizes[currentPage - 1].Width : 0;
        }

        /// <summary>Height of the current page in points, as stored (unrotated).</summary>
        public float PdfGetPageHeight()
        {
            return currentPage > 0 ? pageSizes[currentPage - 1].Height : 0;
        }

        /// <summary>The current page's size as displayed, inches.</summary>
        private SizeF PageInches
        {
            get
            {
                if (currentPage < 1)
                    return SizeF.Empty;
                SizeF s = pageSizes[currentPage - 1];
                int r = rotations[currentPage - 1];
                if (r == 90 || r == 270)
                    s = new SizeF(s.Height, s.Width);
                return new SizeF(s.Width / 72f, s.Height / 72f);
            }
        }

        /// <summary>Width of the current page as displayed, document pixels.</summary>
        public int PageWidth
        {
            get { return (int)Math.Round(PageInches.Width * DocDpi); }
        }

        /// <summary>Height of the current page as displayed, document pixels.</summary>
        public int PageHeight
        {
            get { return (int)Math.Round(PageInches.Height * DocDpi); }
        }

        #endregion

        #region Zoom and scrolling

        /// <summary>The scale of document pixels to viewer pixels (1 = 100 %). Setting it leaves the fit modes.</summary>
        public double Zoom
        {
            get { return zoom; }
            set
            {
                if (value <= 0)
                    return;
                zoom = value;
                zoomMode = ViewerZoomMode.vzmCustom;
                Relayout();
            }
        }

        public ViewerZoomMode ZoomMode
        {
            get { return zoomMode; }
            set
            {
                zoomMode = value;
                if (value == ViewerZoomMode.vzmActualSize)
                    zoom = 1.0;
                Relayout();
            }
        }

        public GdPictureStatus ZoomIN()
        {
            Zoom = zoom * (1 + ZoomStep / 100.0);
            return GdPictureStatus.OK;
        }

        public GdPictureStatus ZoomOUT()
        {
            Zoom = zoom / (1 + ZoomStep / 100.0);
            return GdPictureStatus.OK;
        }

        public int GetHScrollBarPosition()
        {
            return -AutoScrollPosition.X;
        }

        public int GetVScrollBarPosition()
        {
            return -AutoScrollPosition.Y;
        }

        public void SetHScrollBarPosition(int pos)
        {
            AutoScrollPosition = new Point(Math.Max(0, pos), -AutoScrollPosition.Y);
            Invalidate();
        }

        public void SetVScrollBarPosition(int pos)
        {
            AutoScrollPosition = new Point(-AutoScrollPosition.X, Math.Max(0, pos));
            Invalidate();
        }

        /// <summary>The part of the page in view, in viewer pixels from the page's top left corner.</summary>
        public void GetDisplayedArea(ref int left, ref int top, ref int width, ref int height)
        {
            Rectangle page = PageRectangle();
            Rectangle vis = Rectangle.Intersect(page, ClientRectangle);
            left = vis.Left - page.Left;
            top = vis.Top - page.Top;
            width = vis.Width;
            height = vis.Height;
        }

        /// <summary>Document pixels of the current page to viewer (client) pixels.</summary>
        public void CoordDocumentToViewer(int docX, int docY, ref int viewerX, ref int viewerY)
        {
            Rectangle page = PageRectangle();
            viewerX = page.Left + (int)Math.Round(docX * zoom);
            viewerY = page.Top + (int)Math.Round(docY * zoom);
        }

        /// <summary>Where the page lies in the client area: centred where it is smaller, scrolled otherwise.</summary>
        private Rectangle PageRectangle()
        {
            int w = (int)Math.Round(PageWidth * zoom);
            int h = (int)Math.Round(PageHeight * zoom);
            Size client = ClientSize;
            int x = w < client.Width ? (client.Width - w) / 2 : AutoScrollPosition.X;
            int y = h < client.Height ? (client.Height - h) / 2 : AutoScrollPosition.Y;
            return new Rectangle(x, y, w, h);
        }

        /// <summary>Works the zoom out for the fit modes and sizes the scroll area.</summary>
        private void Relayout()
        {
            if (currentPage > 0)
            {
                Size client = ClientSize;
                double zw = PageWidth > 0 ? (client.Width - 2.0) / PageWidth : 1.0;
                double zh = PageHeight > 0 ? (client.Height - 2.0) / PageHeight : 1.0;
                if (zoomMode == ViewerZoomMode.vzmFitAll)
                    zoom = Math.Min(zw, zh);
                else if (zoomMode == ViewerZoomMode.vzmFitWidth)
                    zoom = zw;
                else if (zoomMode == ViewerZoomMode.vzmFitHeight)
                    zoom = zh;
                if (zoom <= 0.01)
                    zoom = 0.01;
                AutoScrollMinSize = new Size((int)Math.Round(PageWidth * zoom), (int)Math.Round(PageHeight * zoom));
            }
            else
            {
                AutoScrollMinSize = Size.Empty;
            }
            Invalidate();
        }

        private void PageChanged()
        {
            AutoScrollPosition = Point.Empty;
            Relayout();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (zoomMode == ViewerZoomMode.vzmFitAll || zoomMode == ViewerZoomMode.vzmFitWidth || zoomMode == ViewerZoomMode.vzmFitHeight)
                Relayout();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (EnableMouseWheel)
                base.OnMouseWheel(e);
            Invalidate();
        }

        #endregion

        #region Annotations

        public AnnotationManager GetAnnotationManager()
        {
            return manager;
        }

        internal void AddAnnotation(Annotation a)
        {
            if (currentPage < 1)
                throw new InvalidOperationException("No page is displayed.");
            annotations[currentPage - 1].Add(a);
            Invalidate();
        }

        private List<Annotation> PageAnnotations
        {
            get { return currentPage > 0 ? annotations[currentPage - 1] : new List<Annotation>(); }
        }

        /// <summary>Annotations of the displayed page.</summary>
        public int GetAnnotationCount()
        {
            return PageAnnotations.Count;
        }

        public Annotation GetAnnotationFromIdx(int idx)
        {
            List<Annotation> list = PageAnnotations;
            return idx >= 0 && idx < list.Count ? list[idx] : null;
        }

        public GdPictureStatus DeleteAnnotation(int idx)
        {
            List<Annotation> list = PageAnnotations;
            if (idx < 0 || idx >= list.Count)
                return GdPictureStatus.InvalidParameter;
            if (list[idx] == dragAnnotation)
                dragAnnotation = null;
            list.RemoveAt(idx);
            Invalidate();
            return GdPictureStatus.OK;
        }

        /// <summary>Selects the annotation alone (-1: none).</summary>
        public void SelectAnnotation(int idx)
        {
            List<Annotation> list = PageAnnotations;
            for (int i = 0; i < list.Count; i++)
                list[i].Selected = i == idx;
            Invalidate();
        }

        /// <summary>An annotation's rectangle in viewer pixels.</summary>
        private RectangleF ToViewer(RectangleF inches)
        {
            Rectangle page = PageRectangle();
            float f = (float)(DocDpi * zoom);
            return new RectangleF(page.Left + inches.Left * f, page.Top + inches.Top * f, inches.Width * f, inches.Height * f);
        }

        private static RectangleF[] Handles(RectangleF r)
        {
            float h = HandleSize, x0 = r.Left - h / 2, x1 = r.Left + r.Width / 2 - h / 2, x2 = r.Right - h / 2;
            float y0 = r.Top - h / 2, y1 = r.Top + r.Height / 2 - h / 2, y2 = r.Bottom - h / 2;
            // 0 TL, 1 T, 2 TR, 3 R, 4 BR, 5 B, 6 BL, 7 L
            return new[]
            {
                new RectangleF(x0, y0, h, h), new RectangleF(x1, y0, h, h), new RectangleF(x2, y0, h, h),
                new RectangleF(x2, y1, h, h), new RectangleF(x2, y2, h, h), new RectangleF(x1, y2, h, h),
                new RectangleF(x0, y2, h, h), new RectangleF(x0, y1, h, h)
            };
        }

        private int HitAnnotation(Point p)
        {
            List<Annotation> list = PageAnnotations;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (!list[i].Visible)
                    continue;
                RectangleF r = ToViewer(list[i].Bounds);
                r.Inflate(2, 2);
                if (r.Contains(p))
                    return i;
            }
            return -1;
        }

        private int HitHandle(Annotation a, Point p)
        {
            if (a == null || !a.Selected || !a.CanResize || !a.Visible)
                return -1;
            RectangleF[] hs = Handles(ToViewer(a.Bounds));
            for (int i = 0; i < hs.Length; i++)
            {
                RectangleF h = hs[i];
                h.Inflate(2, 2);
                if (h.Contains(p))
                    return i;
            }
            return -1;
        }

        private Annotation SelectedAnnotation()
        {
            foreach (Annotation a in PageAnnotations)
                if (a.Selected)
                    return a;
            return null;
        }

        #endregion

        #region Mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            if (e.Button == MouseButtons.Left && MouseMode == ViewerMouseMode.vmmSelect && !LockViewer && currentPage > 0)
            {
                Annotation sel = SelectedAnnotation();
                int handle = HitHandle(sel, e.Location);
                if (handle >= 0)
                {
                    StartDrag(sel, handle, e.Location);
                }
                else
                {
                    int idx = HitAnnotation(e.Location);
                    if (idx >= 0)
                    {
                        Annotation a = PageAnnotations[idx];
                        SelectAnnotation(idx);
                        if (AnnotationSelected != null)
                            AnnotationSelected(idx);
                        // the handler may have changed the page or deleted it
                        if (PageAnnotations.IndexOf(a) >= 0 && a.CanMove)
                            StartDrag(a, -1, e.Location);
                    }
                    else
                    {
                        SelectAnnotation(-1);
                    }
                }
            }
            base.OnMouseDown(e);
        }

        private void StartDrag(Annotation a, int handle, Point p)
        {
            dragAnnotation = a;
            dragHandle = handle;
            dragStart = p;
            dragBounds = a.Bounds;
            dragChanged = false;
            Capture = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragAnnotation != null && (e.Button & MouseButtons.Left) != 0)
            {
                float f = (float)(DocDpi * zoom);
                float dx = (e.X - dragStart.X) / f, dy = (e.Y - dragStart.Y) / f;
                if (dx != 0 || dy != 0)
                {
                    RectangleF r = dragBounds;
                    float min = 4f / f;
                    if (dragHandle < 0)
                    {
                        r.Offset(dx, dy);
                    }
                    else
                    {
                        float l = r.Left, t = r.Top, ri = r.Right, b = r.Bottom;
                        if (dragHandle == 0 || dragHandle == 6 || dragHandle == 7) l = Math.Min(l + dx, ri - min);
                        if (dragHandle == 2 || dragHandle == 3 || dragHandle == 4) ri = Math.Max(ri + dx, l + min);
                        if (dragHandle == 0 || dragHandle == 1 || dragHandle == 2) t = Math.Min(t + dy, b - min);
                        if (dragHandle == 4 || dragHandle == 5 || dragHandle == 6) b = Math.Max(b + dy, t + min);
                        r = RectangleF.FromLTRB(l, t, ri, b);
                    }
                    dragAnnotation.Width = r.Width;
                    dragAnnotation.Height = r.Height;
                    dragAnnotation.Left = r.Left + r.Width / 2f;
                    dragAnnotation.Top = r.Top + r.Height / 2f;
                    dragChanged = true;
                    Invalidate();
                }
            }
            else if (currentPage > 0)
            {
                int handle = HitHandle(SelectedAnnotation(), e.Location);
                if (handle >= 0)
                    Cursor = (handle == 1 || handle == 5) ? Cursors.SizeNS : (handle == 3 || handle == 7) ? Cursors.SizeWE : (handle == 0 || handle == 4) ? Cursors.SizeNWSE : Cursors.SizeNESW;
                else
                    Cursor = HitAnnotation(e.Location) >= 0 ? Cursors.SizeAll : Cursors.Default;
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Annotation a = dragAnnotation;
            bool resized = dragHandle >= 0;
            dragAnnotation = null;
            Capture = false;
            if (a != null && dragChanged)
            {
                int idx = PageAnnotations.IndexOf(a);
                if (idx >= 0)
                {
                    if (resized)
                    {
                        if (AnnotationResized != null)
                            AnnotationResized(idx);
                    }
                    else if (AnnotationMoved != null)
                    {
                        AnnotationMoved(idx);
                    }
                }
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        #endregion

        #region Painting

        private void DropImage()
        {
            if (pageImage != null)
                pageImage.Dispose();
            pageImage = null;
        }

        /// <summary>The current page rendered for the zoom (at most 200 dpi; larger zooms are scaled up).</summary>
        private Bitmap PageImage()
        {
            float dpi = (float)Math.Min(200.0, Math.Max(24.0, DocDpi * zoom));
            if (pageImage != null && pageImagePage == currentPage && Math.Abs(pageImageDpi - dpi) < 0.5f)
                return pageImage;
            DropImage();
            pageImage = doc.RenderPage(currentPage - 1, dpi, dpi, PdfDisplayFormField, false, PixelFormat.Format24bppRgb);
            pageImagePage = currentPage;
            pageImageDpi = dpi;
            return pageImage;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            if (doc != null && currentPage > 0)
            {
                Rectangle page = PageRectangle();
                try
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    g.DrawImage(PageImage(), page);
                }
                catch (Exception)
                {
                    g.FillRectangle(Brushes.White, page);
                }
                g.DrawRectangle(Pens.Gray, page.Left - 1, page.Top - 1, page.Width + 1, page.Height + 1);
                foreach (Annotation a in PageAnnotations)
                {
                    if (!a.Visible)
                        continue;
                    RectangleF r = ToViewer(a.Bounds);
                    a.Draw(g, r);
                    if (a.Selected)
                    {
                        using (Pen p = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
                            g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
                        if (a.CanResize)
                            foreach (RectangleF h in Handles(r))
                            {
                                g.FillRectangle(Brushes.White, h);
                                g.DrawRectangle(Pens.Black, h.X, h.Y, h.Width, h.Height);
                            }
                    }
                }
            }
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DropImage();
                if (doc != null)
                    doc.Dispose();
                doc = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
