using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PbView.PbViewer {
  /// <summary>
  /// Represents a panel containing a lits of page thumbnails.
  /// </summary>
  public partial class Thumbnails : UserControl {

    #region Public Fields

    /// <summary>
    /// Defines a delegate used in handling SelectedIndexChanged events.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    public delegate void SelectedIndexChangedDelegate (
      SelectedIndexChangedEventArgs e);

    /// <summary>
    /// Thumbnail image quality options.
    /// </summary>
    public enum ThumbnnailQuality {
      /// <summary>Low quality image used for faster redering.</summary>
      low,
      /// <summary>Standard quality image.</summary>
      medium,
      /// <summary>High quality image.</summary>
      high
    };

    #endregion Public Fields

    #region Private Fields
    /// <summary>
    /// Instance of the container used by the designer.
    /// </summary>
    private IContainer components;
    /// <summary>
    /// List of thumbnails available.
    /// </summary>
    private List<Thumbnail> thumbnails = new List<Thumbnail> ();
    /// <summary>
    /// List of thumbnails not yet rendered.
    /// </summary>
    private Dictionary<int, NeededImage> neededImages =
      new Dictionary<int, NeededImage> ();
    /// <summary>
    /// Number of columns of thumbnails.
    /// </summary>
    private int columnsCount = 1;
    /// <summary>
    /// Stores the index of the currently selected thumbnail.
    /// </summary>
    private int selectedIndex = -1;
    /// <summary>
    /// Instance of the timer used in updateing thumbnails.
    /// </summary>
    private System.Windows.Forms.Timer thumbnailsTimer =
      new System.Windows.Forms.Timer ();
    /// <summary>
    /// Instance of the Document shown in this thumbnail view.
    /// </summary>
    private PbViewDoc pdfDocument;
    /// <summary>
    /// Rendering quality option.
    /// </summary>
    private ThumbnnailQuality quality = ThumbnnailQuality.medium;
    /// <summary>
    /// Thumbnail size.
    /// </summary>
    private Size thumbnailSize = new Size (96, 120);
    /// <summary>
    /// Flag indicating if annotations on the pdf file must be shown.
    /// </summary>
    private bool showAnnotations = true;
    #endregion

    #region Constructors
    /// <summary>
    /// Creates a new instance of <c>Thumbnails</c>.
    /// </summary>
    public Thumbnails () {
      // Double buffering lets the paint handler draw borders, numbers and images in several passes
      // without visible flicker.
      InitializeComponent ();
      SetStyle (ControlStyles.AllPaintingInWmPaint |
        ControlStyles.OptimizedDoubleBuffer, true);
      thumbnailsTimer.Tick += new EventHandler (thumbnailsTimer_Tick);
      // A 1 ms interval only yields to the message loop; each tick renders at most one image, so
      // painting and input stay responsive between renders.
      thumbnailsTimer.Interval = 1;
    }
    #endregion

    #region Page Thumbnails Handling
    /// <summary>
    /// Timer tick handler - used to render the next thumbnail image.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event arguments.</param>
    private void thumbnailsTimer_Tick (object sender, EventArgs e) {
      // The timer is stopped while a tick works, so a slow render cannot start a second
      // overlapping tick; it is restarted at the end only if requests remain.
      thumbnailsTimer.Stop ();
      NeededImage ni;
      Rectangle r = Rectangle.Empty;
      while (true) {
        ni = null;
        Monitor.Enter (neededImages);
        try {
          if (neededImages.Count > 0) {
            // Requests are taken in ascending page order, so the lowest pending page renders
            // first.
            List<int> keys = new List<int> (neededImages.Keys);
            keys.Sort ();
            ni = neededImages[keys[0]];
            // Each request is removed once taken, so a page that still lacks an image after this
            // tick is queued again by the next paint.
            neededImages.Remove (ni.Index);
          }
        } finally {
          Monitor.Exit (neededImages);
        }
        if (ni == null) break;
        r = GetThumbRect (ni.Index);
        // Requests whose cell has scrolled out of the client area are dropped without rendering;
        // if the user scrolls back, painting queues them again.
        if (r.Bottom >= 0 && r.Right >= 0 &&
          r.Top <= ClientRectangle.Height && r.Left <= ClientRectangle.Width) {
          break;
        }
      }

      if (ni != null) {
        // The image is drawn straight onto the control instead of repainting, so only this one
        // cell updates and other cells are not redrawn.
        thumbnails[ni.Index].CreateImage (ni.ImgW, ni.ImgH, ni.Quality);
        Graphics gfx = CreateGraphics ();
        try {
          // This inner area must match the one computed in the paint handler, leaving 1 pixel at
          // the top left and 16 pixels plus margin at the bottom for the page number.
          Rectangle i = new Rectangle (r.X + 1, r.Y + 1, r.Width - 4, r.Height - 20);
          SizeF pg = pdfDocument.GetPageSize (PbUnit.millimeter, ni.Index);
          int dx = 0, dy = 0;
          // If the page is wider than the cell, horizontal padding is added; if taller, vertical
          // padding is added, keeping the page's aspect ratio. For example, a 100x100 area and a
          // 210x297 mm page give scalex 0.476 and scaley 0.337, so dx = (100 - 210*100/297)/2 =
          // 14.
          float scalex = i.Width / pg.Width;
          float scaley = i.Height / pg.Height;
          if (scalex > scaley) {
            dx = (int) ((i.Width - pg.Width * i.Height / pg.Height) / 2);
          }
          if (scalex < scaley) {
            dy = (int) ((i.Height - pg.Height * i.Width / pg.Width) / 2);
          }
          i.Inflate (-dx, -dy);
          gfx.DrawImage (thumbnails[ni.Index].Image, i);
          gfx.DrawRectangle (Pens.Black, i);

        } finally {
          if (gfx != null) gfx.Dispose ();
        }
      }

      // The check and the restart happen under the same lock the paint handler uses to add
      // requests, so a request added during this tick is not left without a running timer.
      Monitor.Enter (neededImages);
      try {
        if (neededImages.Count > 0) {
          // more thumbnail images are needded,
          // so restart the timer to continue processing
          thumbnailsTimer.Start ();
        }
      } finally {
        Monitor.Exit (neededImages);
      }
    }

    /// <summary>
    /// Gets or sets the document shown in this thumbnail view.
    /// </summary>
    public PbViewDoc PDFDocument {
      get { return pdfDocument; }
      set { pdfDocument = value; }
    }

    /// <summary>
    /// Gets or sets the rendering quality of the thumbnail images.
    /// </summary>
    public ThumbnnailQuality Quality {
      get { return quality; }
      // Changing the quality throws away every cached image; the next paint queues them again at
      // the new quality.
      set {
        if (quality != value) {
          quality = value;
          RefreshThumbs ();
        }
      }
    }

    /// <summary>
    /// Flag indicating if annotations on the existing pages must be 
    /// shown in the Thumbnails.
    /// </summary>
    public bool ShowAnnotations {
      get { return showAnnotations; }
      // Existing thumbnails are rebuilt with the new setting, keeping their rotation, and the
      // refresh then queues their images again.
      set {
        if (showAnnotations != value) {
          showAnnotations = value;
          for (int i = 0; i < thumbnails.Count; i++) {
            PageRotation rotation = thumbnails[i].Rotation;
            thumbnails[i].Clear ();
            thumbnails[i] = new Thumbnail (pdfDocument, i, showAnnotations);
            thumbnails[i].Rotation = rotation;
          }
          RefreshThumbs ();
        }
      }
    }

    /// <summary>
    /// Method used to change the size of the thumbnail.
    /// </summary>
    public Size ThumbnailSize {
      get { return thumbnailSize; }
      set {
        // Each dimension is capped at 240 pixels; no lower bound is applied.
        if (value.Width > 240)
          value.Width = 240;
        if (value.Height > 240)
          value.Height = 240;
        // The layout is recalculated after the images are cleared so that the refresh inside
        // Recalc paints the new grid and queues images at the new size.
        if (thumbnailSize != value) {
          thumbnailSize = value;
          RefreshThumbs ();
          Recalc ();
        }
      }
    }

    /// <summary>
    /// Method used to rotate all thumbnail images.
    /// </summary>
    /// <param name="rotation">Required rotation.</param>
    public void RotateThumbnails (PageRotation rotation) {
      foreach (Thumbnail t in thumbnails) {
        // Setting a rotation that differs from the current one clears that thumbnail's image, and
        // the next paint renders it again.
        t.Rotation = rotation;
      }
    }

    /// <summary>
    /// Method used to rotate a page's thumbnail images.
    /// </summary>
    /// <param name="rotation">Required rotation.</param>
    /// <param name="index">Index of the page to rotate.</param>
    public void RotateThumbnail (PageRotation rotation, int index) {
      if (index >= 0 && index < thumbnails.Count) {
        thumbnails[index].Rotation = rotation;
      }
    }
    #endregion Page Thumbnails Handling

    #region Recalculate Thumbnail Layout
    /// <summary>
    /// Handles a resize event.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected override void OnResize (EventArgs e) {
      // Auto scroll is turned off during the base resize and the layout recalculation, then turned
      // back on, so scroll bars are not recomputed from the old minimum size halfway through.
      AutoScroll = false;
      base.OnResize (e);
      Recalc ();
      AutoScroll = true;
      Refresh ();
    }

    /// <summary>
    /// Recalculates the layout and relocates thumbnails in the grid.
    /// </summary>
    private void Recalc () {
      if (thumbnails.Count == 0) {
        columnsCount = 1;
        AutoScrollMinSize = new Size (0, 0);
      } else {
        // Each cell takes its width plus 12 pixels; at least one column is always kept, even when
        // the control is narrower than one cell. For example, a width of 266 and a thumbnail width
        // of 96 give 266 / 108 = 2 columns.
        columnsCount = ClientRectangle.Width / (thumbnailSize.Width + 12);
        if (columnsCount < 1) columnsCount = 1;
        // The row count rounds up: 5 pages in 2 columns gives 3 rows.
        int rowsCount = thumbnails.Count / columnsCount;
        if (columnsCount * rowsCount < thumbnails.Count) rowsCount++;

        AutoScrollMinSize = new Size (columnsCount * (thumbnailSize.Width + 12),
          rowsCount * (thumbnailSize.Height + 12));
      }
      Refresh ();
    }
    #endregion

    #region Refresh Thumbnails Display
    /// <summary>
    /// Clear thumbnails.
    /// </summary>
    public void ClearThumbs () {
      // The timer is stopped before the queue is cleared and the images are disposed, so a tick
      // cannot read a thumbnail that is about to be removed.
      thumbnailsTimer.Stop ();
      Monitor.Enter (neededImages);
      try {
        neededImages.Clear ();
      } finally {
        Monitor.Exit (neededImages);
      }
      foreach (Thumbnail t in thumbnails) {
        t.Clear ();
      }
      thumbnails.Clear ();
      Recalc ();
      // The event reports the old selection and -1, even if nothing was selected before.
      int o = selectedIndex;
      selectedIndex = -1;
      FireSelectedIndexChangedEvent (o, selectedIndex);
    }

    /// <summary>
    /// Refresh thumbnails.
    /// </summary>
    public void RefreshThumbs () {
      foreach (Thumbnail t in thumbnails) {
        t.Clear ();
      }
      thumbnailsTimer.Stop ();
      Monitor.Enter (neededImages);
      try {
        neededImages.Clear ();
      } finally {
        Monitor.Exit (neededImages);
      }
      Refresh ();
    }

    /// <summary>
    /// Refreshes the thumbnail for the specified page.
    /// </summary>
    /// <param name="index">Index of the page to refresh.</param>
    public void RefreshThumb (int index) {
      if (index >= 0 && index < thumbnails.Count) {
        // Only the cached image is released; nothing is queued or repainted here, so the new image
        // appears on the next paint.
        thumbnails[index].Clear ();
      }
    }

    /// <summary>
    /// Loads thumbnails.
    /// </summary>
    public void LoadThumbs () {
      ClearThumbs ();
      if (pdfDocument != null) {
        for (int i = 0; i < pdfDocument.PageCount; i++) {
          thumbnails.Add (new Thumbnail (pdfDocument, i, showAnnotations));
        }
      }
      // Page 0 is selected without raising SelectedIndexChanged, even when the document is null or
      // has no pages.
      selectedIndex = 0;
      Recalc ();
    }

    /// <summary>
    /// Handles the resize event of this panel.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event arguments.</param>
    private void Thumbnails_SizeChanged (object sender, EventArgs e) {
      Recalc ();
    }
    #endregion Refresh Thumbnails Display

    #region Repaint Area
    /// <summary>
    /// Handles the Paint event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Event arguments.</param>
    private void Thumbnails_Paint (object sender, PaintEventArgs e) {
      // capture the visible area first now
      Point p = AutoScrollPosition;
      // Both bounds are page indexes, not rows: the first visible row times the column count, and
      // one row past the last visible row, capped at the page count.
      int fromRow = -p.Y / (12 + thumbnailSize.Height) * columnsCount;
      if (fromRow < 0) fromRow = 0;
      int tillRow =
        ((-AutoScrollPosition.Y + Height) / (12 + thumbnailSize.Height)) *
          columnsCount + columnsCount;
      if (tillRow > thumbnails.Count) tillRow = thumbnails.Count;

      // draw thumbnails between row fromRow and tillRow
      using (Font font = new Font (FontFamily.GenericMonospace,
        12.0f / e.Graphics.DpiY * 72.0f)) {

        for (int i = fromRow; i < tillRow; i++) {
          bool isSelected = selectedIndex == i;
          Rectangle r = GetThumbRect (i);

          // draw page number
          Rectangle m = new Rectangle (r.Left, r.Bottom - 16, r.Width, 16);
          StringFormat fmt = new StringFormat ();
          fmt.Alignment = StringAlignment.Center;
          fmt.LineAlignment = StringAlignment.Center;
          e.Graphics.DrawString ((i + 1).ToString (), font,
            SystemBrushes.WindowText, m, fmt);

          // The same inner rectangle and centering as the timer tick; both must change together or
          // images will be drawn out of place.
          m = new Rectangle (r.X + 1, r.Y + 1, r.Width - 4, r.Height - 20);

          // calculate the optimal position, centered 
          SizeF pg = pdfDocument.GetPageSize (PbUnit.millimeter, i);
          int dx = 0, dy = 0;
          float scalex = m.Width / pg.Width;
          float scaley = m.Height / pg.Height;
          if (scalex > scaley) {
            dx = (int) ((m.Width - pg.Width * m.Height / pg.Height) / 2);
          }
          if (scalex < scaley) {
            dy = (int) ((m.Height - pg.Height * m.Width / pg.Width) / 2);
          }
          m.Inflate (-dx, -dy);

          // draw page border
          if (isSelected) {
            Rectangle htrect = m;
            htrect.Inflate (1, 1);
            e.Graphics.DrawRectangle (Pens.SteelBlue, htrect);
            htrect.Inflate (1, 1);
            e.Graphics.DrawRectangle (Pens.SteelBlue, htrect);

            for (int ix = 0; ix < 2; ix++) {
              e.Graphics.DrawLine (Pens.Silver, m.Left - 1 + ix,
                m.Bottom + 3 + ix, m.Right + 3 + ix, m.Bottom + 3 + ix);
              e.Graphics.DrawLine (Pens.Silver, m.Right + ix + 3, m.Top + ix - 1,
                m.Right + ix + 3, m.Bottom + ix + 3);
            }
          } else {
            for (int ix = 0; ix < 2; ix++) {
              e.Graphics.DrawLine (Pens.Silver, m.Left + 1 + ix,
                m.Bottom + 1 + ix, m.Right + 1 + ix, m.Bottom + 1 + ix);
              e.Graphics.DrawLine (Pens.Silver, m.Right + ix + 1, m.Top + ix + 1,
                m.Right + ix + 1, m.Bottom + ix + 1);
            }
          }

          // draw thumbnail or mark this thumbnail needded
          Bitmap thumbnailImg = thumbnails[i].Image;
          if (thumbnailImg != null) {
            e.Graphics.DrawImage (thumbnailImg, m);
          } else {
            Monitor.Enter (neededImages);
            try {
              // A request is keyed by page index, so repeated paints never queue the same page
              // twice, and the size and quality of the first request are kept.
              if (!neededImages.ContainsKey (i)) {
                neededImages.Add (i, new NeededImage (i, m.Width, m.Height,
                  quality));
              }
            } finally {
              Monitor.Exit (neededImages);
            }
            thumbnailsTimer.Start ();
          }

          e.Graphics.DrawRectangle (Pens.Black, m);
        }
      }
    }
    #endregion

    /// <summary>
    /// Gets thumbnail rectangle for a give page.
    /// </summary>
    /// <param name="index">Index of the page.</param>
    /// <returns>Bounds of the thumbnail.</returns>
    internal Rectangle GetThumbRect (int index) {
      // Cells start at a 4 pixel margin and step by the size plus 12; the scroll position is
      // negative when scrolled, which shifts the cells into client coordinates.
      int row = index / columnsCount;
      int col = index % columnsCount;
      return new Rectangle (4 + col * (12 + thumbnailSize.Width) +
        AutoScrollPosition.X, 4 + row * (12 + thumbnailSize.Height) +
        AutoScrollPosition.Y, thumbnailSize.Width + 2, thumbnailSize.Height + 2);
    }

    /// <summary>
    /// Finds the thumbnail at the specific point and handles indicating that its
    /// page is the currently selected document page.
    /// </summary>
    /// <param name="p">Click point.</param>
    /// <returns>Index of the thumbnail found or -1.</returns>
    private int GetThumbIndex (Point p) {
      int index = -1;
      Point pt = AutoScrollPosition;
      // Only visible cells are tested, using the same range as the paint handler.
      int fromRow = -pt.Y / (12 + thumbnailSize.Height) * columnsCount;
      if (fromRow < 0) fromRow = 0;
      int tillRow =
        ((-AutoScrollPosition.Y + Height) / (12 + thumbnailSize.Height)) *
          columnsCount + columnsCount;
      if (tillRow > thumbnails.Count) tillRow = thumbnails.Count;
      for (int i = fromRow; i < tillRow; i++) {
        Rectangle r = GetThumbRect (i);
        // Cells never overlap, so at most one cell contains the point. The event fires even when
        // the clicked page is already selected.
        if (r.Contains (p)) {
          index = i;
          int o = selectedIndex;
          selectedIndex = i;
          FireSelectedIndexChangedEvent (o, selectedIndex);
          Refresh ();
        }
      }
      return index;
    }

    #region Mouse Handling
    /// <summary>
    /// Handles MouseDown event.
    /// </summary>
    /// <param name="sender">Event sender.</param>
    /// <param name="e">Mouse arguments.</param>
    private void Thumbnails_MouseDown (object sender, MouseEventArgs e) {
      if (e.Button == MouseButtons.Left) {
        // The cursor position is read again instead of using the event's location, so it can
        // differ slightly if the mouse moved.
        Point p = this.PointToClient (Cursor.Position);
        GetThumbIndex (p);
      }
    }
    #endregion

    #region Selection Change Handling
    /// <summary>
    /// Gets or sets the index of the currently selected thumbnail.
    /// </summary>
    public int SelectedIndex {
      get { return selectedIndex; }
      set {
        // Setting the index from code scrolls the page into view but does not raise
        // SelectedIndexChanged; only clicks and ClearThumbs raise it.
        if (selectedIndex != value) {
          selectedIndex = value;
          EnsureVisible (selectedIndex);
          Refresh ();
        }
      }
    }

    /// <summary>
    /// Ensures visibility of the given thumbnail.
    /// </summary>
    /// <param name="index">Index of the thumbnail to make visible.</param>
    public void EnsureVisible (int index) {
      if (index >= 0 && index < thumbnails.Count) {
        Rectangle r = GetThumbRect (index);
        // The scroll position is set as a positive offset and read back as a negative one, so
        // -AutoScrollPosition.Y is the current offset, and r.Top adjusts it to bring the cell to
        // the top edge, or r.Bottom minus the client bottom to bring it to the bottom edge.
        if (r.Top < 0) {
          AutoScrollPosition = new Point (AutoScrollPosition.X,
            - AutoScrollPosition.Y + r.Top);
        } else {
          if (r.Bottom > ClientRectangle.Bottom) {
            AutoScrollPosition = new Point (AutoScrollPosition.X,
              -AutoScrollPosition.Y + r.Bottom - ClientRectangle.Bottom);
          }
        }
      }
    }

    /// <summary>
    /// Event handler of the currently selected thumbnail.
    /// </summary>
    public event SelectedIndexChangedDelegate SelectedIndexChanged;

    /// <summary>
    /// Method used to fire the corresponding event.
    /// </summary>
    /// <param name="oldIndex">Old selection index.</param>
    /// <param name="newIndex">New selection index.</param>
    internal void FireSelectedIndexChangedEvent (int oldIndex, int newIndex) {
      if (SelectedIndexChanged != null) {
        SelectedIndexChanged (
          new SelectedIndexChangedEventArgs (oldIndex, newIndex));
      }
    }

    /// <summary>
    /// Represents a pending thumbnail request.
    /// </summary>
    internal class NeededImage {
      /// <summary>
      /// Page index to re-render.
      /// </summary>
      private int index;
      /// <summary>
      /// Width of the thumbnail image.
      /// </summary>
      private int imgW;
      /// <summary>
      /// Height of the thumbnail image.
      /// </summary>
      private int imgH;
      /// <summary>
      /// Required rendering quality.
      /// </summary>
      private ThumbnnailQuality quality;

      /// <summary>
      /// Constructs a new thumbnail request.
      /// </summary>
      /// <param name="index">Index of the page to refresh.</param>
      /// <param name="imgW">Required thumbnail image width.</param>
      /// <param name="imgH">Required thumbnail image height.</param>
      /// <param name="quality">Required rendering quality.</param>
      internal NeededImage (int index, int imgW, int imgH,
        ThumbnnailQuality quality) {
        this.index = index;
        this.imgH = imgH;
        this.imgW = imgW;
        this.quality = quality;
      }

      internal int Index {
        get { return index; }
      }
      internal int ImgW {
        get { return imgW; }
      }
      internal int ImgH {
        get { return imgH; }
      }
      internal ThumbnnailQuality Quality {
        get { return quality; }
      }
    }
    #endregion
  }
}
