/*
 * Extends Area with an integer id, an anchor page and per-page offsets keyed by page number. A
 * page with no stored offset reads back as (0, 0).
 */
namespace PDFmdx
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Xml;

    public class RunnerArea : Area
    {
        /// <summary>
        /// One offset per page; SetOffset replaces any existing entry for that page instead of
        /// throwing.
        /// </summary>
        private Dictionary<int, PointF> offsets = new Dictionary<int, PointF>();
        private int id = -1;
        /// <summary>
        /// Stays -1 until a caller assigns AnchorPage.
        /// </summary>
        private int anchorPage = -1;
     
        public RunnerArea(int id)
        {
            this.id = id;

        }

        public RunnerArea(XmlElement area, int id) : base(area)
        {
            this.id = id;
        }

        public void SetOffset(int page, PointF offset)
        {
            this.offsets[page] = offset;
        }

        public PointF GetOffset(int page)
        {
            if(this.offsets.ContainsKey(page))
                return this.offsets[page];
            return new PointF(0.0f, 0.0f);
        }

        /// <summary>
        /// After clearing, GetOffset returns (0, 0) for every page until offsets are set again.
        /// </summary>
        public void ClearOffsets()
        {
            this.offsets.Clear();
        }

        public int Id
        {
            get
            {
                return id;
            }
        }

        public int AnchorPage
        {
            get
            {
                return anchorPage;
            }
            set
            {
                this.anchorPage = value;
            }
        }

    }
}
