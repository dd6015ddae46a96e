// Stand-in for GdPicture.NET 10's annotations (namespace GdPicture10.Annotations) as the GdViewer control shows
// them: rectangles on a page, in inches from the top left of the page as displayed. Left and Top of an
// annotation are its centre; the Add* calls take the top left corner.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GdPicture10.Annotations
{
    public abstract class Annotation
    {
        private string tag = "";

        /// <summary>Horizontal centre, inches.</summary>
        public float Left { get; set; }
        /// <summary>Vertical centre, inches.</summary>
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public bool Visible { get; set; }
        public bool CanRotate { get; set; }
        public bool CanResize { get; set; }
        public bool CanMove { get; set; }
        public bool Selected { get; internal set; }

        /// <summary>Never null.</summary>
        public string Tag
        {
            get { return tag; }
            set { tag = value ?? ""; }
        }

        protected Annotation(float left, float top, float width, float height)
        {
            Width = width;
            Height = height;
            Left = left + width / 2f;
            Top = top + height / 2f;
            Visible = true;
            CanRotate = true;
            CanResize = true;
            CanMove = true;
        }

        /// <summary>The annotation's rectangle in inches (top left corner, size).</summary>
        internal RectangleF Bounds
        {
            get { return new RectangleF(Left - Width / 2f, Top - Height / 2f, Width, Height); }
        }

        internal abstract void Draw(Graphics g, RectangleF r);
    }

    /// <summary>A coloured, see-through rectangle over the page (a highlighter pen).</summary>
    public class AnnotationRectangleHighlighter : Annotation
    {
        public Color Color { get; set; }

        internal AnnotationRectangleHighlighter(Color color, float left, float top, float width, float height)
            : base(left, top, width, height)
        {
            Color = color;
        }

        internal override void Draw(Graphics g, RectangleF r)
        {
            using (Brush b = new SolidBrush(Color.FromArgb(110, Color)))
                g.FillRectangle(b, r);
        }
    }

    /// <summary>A rectangle with a border and a fill (either may be transparent).</summary>
    public class AnnotationRectangle : Annotation
    {
        public Color BorderColor { get; set; }
        public Color BackColor { get; set; }
        public float BorderWidth { get; set; }

        internal AnnotationRectangle(Color borderColor, Color backColor, float left, float top, float width, float height)
            : base(left, top, width, height)
        {
            BorderColor = borderColor;
            BackColor = backColor;
            BorderWidth = 1f;
        }

        internal override void Draw(Graphics g, RectangleF r)
        {
            if (BackColor.A > 0)
                using (Brush b = new SolidBrush(BackColor))
                    g.FillRectangle(b, r.X, r.Y, System.Math.Max(1f, r.Width), System.Math.Max(1f, r.Height));
            if (BorderColor.A > 0)
                using (Pen p = new Pen(BorderColor, BorderWidth))
                    g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
        }
    }

    /// <summary>Adds annotations to the page the viewer shows.</summary>
    public class AnnotationManager
    {
        private readonly GdViewer viewer;

        internal AnnotationManager(GdViewer viewer)
        {
            this.viewer = viewer;
        }

        public AnnotationRectangleHighlighter AddRectangleHighlighterAnnot(Color color, float left, float top, float width, float height)
        {
            var a = new AnnotationRectangleHighlighter(color, left, top, width, height);
            viewer.AddAnnotation(a);
            return a;
        }

        public AnnotationRectangle AddRectangleAnnot(Color borderColor, Color backColor, float left, float top, float width, float height)
        {
            var a = new AnnotationRectangle(borderColor, backColor, left, top, width, height);
            viewer.AddAnnotation(a);
            return a;
        }
    }
}
