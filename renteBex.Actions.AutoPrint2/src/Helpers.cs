/*
 * Defines three settings objects for a print action: a page size, layout and output options, and a
 * resolution. Each one derives from XmlDataObject and pairs ReadFromXml with WriteToXml through
 * ElementRW, using the same lowercase keys in both directions. WriteToXml passes ElementRW an
 * element name ("pagesize", "settings" or "resolution") when writeElement is true, and an empty
 * name otherwise. PageSize can also turn its stored format into a System.Drawing PaperSize for a
 * given printer, either by building a custom size or by finding a printer size with that name.
 */
using System;
using NETCommon.DataAccessLayer;
using NETCommon;
namespace renteBex.Actions.AutoPrint2
{
    /// <summary>
    /// A page size is stored as XML under "pagesize". Width and Height are in millimetres, as
    /// GetPageSize converts them from mm.
    /// </summary>
    class PageSize : NETCommon.DataAccessLayer.XmlDataObject
    {
        #region Attributes
        /// <summary>
        /// Format is either "Custom", matched ignoring case, or the name of a paper size that
        /// GetPageSize looks up in the printer's list.
        /// </summary>
        public string Format { get; set; }
        public bool Enabled { get; set; }
        #endregion
        #region Constructor
        public PageSize()
            :base()
        {
            // Width, Height and Landscape are not set here, so they start at 0, 0 and false until
            // ReadFromXml runs or a caller sets them.
            this.Format = "Custom";
            this.Enabled = false;
        }
        #endregion
        /// <summary>
        /// Only the custom branch of GetPageSize uses Width and Height; a named format takes its
        /// size from the printer instead.
        /// </summary>
        public float Width { get; set; }
        public float Height { get; set; }
        public bool Landscape { get; set; }
        #region Methods
        public override void ReadFromXml(System.Xml.XmlElement el)
        {
            NETCommon.DataAccessLayer.ElementRW rw = new NETCommon.DataAccessLayer.ElementRW(el);
            Format = rw.GetString("format");
            // Width and height are read as whole numbers but written as floats, so any fraction is
            // lost on reload.
            Width = rw.GetInt32("width");
            Height = rw.GetInt32("height");
            string orientation = rw.GetString("orientation", "portrait");
            // Any orientation other than exactly "landscape", including a missing one, is read as
            // portrait.
            if (orientation == "landscape")
                Landscape = true;
            else
                Landscape = false;
            this.Enabled = rw.GetBool("enabled");
        }
        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            // With writeElement false, ElementRW gets an empty name instead of "pagesize". rw is
            // disposed after all five values are written.
            using (NETCommon.DataAccessLayer.ElementRW rw = new NETCommon.DataAccessLayer.ElementRW(writer, writeElement ? "pagesize" : ""))
            {
                rw.WriteString("format", Format);
                rw.WriteFloat("width", Width);
                rw.WriteFloat("height", Height);
                // Only these two strings are written, and ReadFromXml recognises "landscape"
                // exactly.
                rw.WriteString("orientation", Landscape ? "landscape" : "portrait");
                rw.WriteBool("enabled", this.Enabled);
            }
        }
        /// <summary>
        /// A custom format builds a size in hundredths of an inch from the millimetre values; for
        /// example, 210 mm gives about 8.27 in, which becomes 826. Any other format is matched by
        /// name against the printer's sizes, ignoring case, and null is returned when none matches.
        /// </summary>
        public System.Drawing.Printing.PaperSize GetPageSize(global::PbView.PbPrint.PbPrinter printer)
        {
            // A null Format throws here. IsCustom checks for null, but this method does not.
            if(Format.ToLower() == "custom")
            {
                // The cast drops the fraction. For example, 297 mm is about 11.693 in, which gives
                // 1169.29 and is stored as 1169.
                int width = (int)(Utils.Mm2Inch(Width) * 100.0);
                int height = (int)(Utils.Mm2Inch(Height) * 100.0);
                // System.Drawing PaperSize takes its width and height in hundredths of an inch,
                // which is why the inch values are multiplied by 100. Every custom size gets the
                // fixed paper name "custom".
                return new System.Drawing.Printing.PaperSize("custom", width, height);
            }
            // Sizes are checked in the printer's own order, so if two sizes share a name, the
            // first one is returned.
            foreach (System.Drawing.Printing.PaperSize ps in printer.PaperSizes)
            {
                if (ps.PaperName.ToLower() == Format.ToLower())
                    return ps;
            }
            return null;
        }
        /// <summary>
        /// IsCustom returns false for a null or empty Format rather than throwing, so it can be
        /// called before Format is set.
        /// </summary>
        public bool IsCustom
        {
            get
            {
                return !string.IsNullOrEmpty(Format) && Format.ToLower() == "custom";
            }
        }
        #endregion
    }
    /// <summary>
    /// Holds the layout and output options and writes them under "settings". The constructor sets
    /// each property to the same default that ReadFromXml passes for that key. For example, Copies
    /// is 1 and Borderless is true in both places.
    /// </summary>
    class OtherSettings : NETCommon.DataAccessLayer.XmlDataObject
    {
        #region Constructor
        public OtherSettings()
        {
            Borderless = true;
            ResizeOptions = "scale";
            HorzAlign = "left";
            VertAlign = "top";
            HorzOffset = VertOffset = 0f;
            Duplex = false;
            Copies = 1;
            ReverseOrder = false;
            Collate = false;
            // ScaleFactor is a percentage, so 100 means the original size.
            ScaleFactor = 100f;
            Rotation = "none";
            ThumbHeight = ThumbWidth = 100f;
        }
        #endregion
        #region Attributes
        public string ResizeOptions { get; set; }
        public string HorzAlign { get; set; }
        public string VertAlign { get; set; }
        public float HorzOffset { get; set; }
        public float  VertOffset { get; set; }
        public bool Duplex { get; set; }
        public bool Collate { get; set; }
        public int Copies { get; set; }
        public bool ReverseOrder { get; set; }
        public float ScaleFactor { get; set; }
        public bool Borderless { get; set; }
        public string Rotation { get; set; }
        public float ThumbWidth { get; set; }
        public float ThumbHeight { get; set; }
        #endregion
        #region Methods
        public override void ReadFromXml(System.Xml.XmlElement el)
        {
            ElementRW rw = new ElementRW(el);
            // Each value is fetched by its key along with a fallback value, so the order of these
            // reads does not matter.
            ResizeOptions = rw.GetString("resizeoptions", "scale");
            HorzAlign = rw.GetString("horzalign", "left");
            VertAlign = rw.GetString("vertalign", "top");
            HorzOffset = rw.GetFloat("horzoffset", 0f);
            VertOffset = rw.GetFloat("vertoffset", 0f);
            Duplex = rw.GetBool("duplex", false);
            Collate = rw.GetBool("collate", false);
            Copies = rw.GetInt32("copies", 1);
            ReverseOrder = rw.GetBool("reverseorder", false);
            ScaleFactor = rw.GetFloat("scalefactor", 100f);
            // A scale factor of zero or less would collapse the output, so it is reset to 100
            // percent.
            if (ScaleFactor <= 0)
                ScaleFactor = 100;
            Borderless = rw.GetBool("borderless", true);
            Rotation = rw.GetString("rotation", "none");
            ThumbHeight = rw.GetFloat("thumbheight", 100f);
            ThumbWidth = rw.GetFloat("thumbwidth", 100f);
        }
        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            // The write order differs from the read order (scalefactor comes before copies). This
            // causes no trouble because ReadFromXml looks up every key by name.
            using (ElementRW rw = new ElementRW(writer, writeElement ? "settings" : ""))
            {
                rw.WriteString("resizeoptions", ResizeOptions);
                rw.WriteString("horzalign", HorzAlign);
                rw.WriteString("vertalign", VertAlign);
                rw.WriteFloat("horzoffset", HorzOffset);
                rw.WriteFloat("vertoffset", VertOffset);
                rw.WriteBool("duplex", Duplex);
                rw.WriteBool("collate", Collate);
                rw.WriteBool("reverseorder", ReverseOrder);
                rw.WriteFloat("scalefactor", ScaleFactor);
                rw.WriteInt32("copies", Copies);
                rw.WriteBool("borderless", Borderless);
                rw.WriteString("rotation", Rotation);
                rw.WriteFloat("thumbwidth", ThumbWidth);
                rw.WriteFloat("thumbheight", ThumbHeight);
            }
        }
        #endregion
    }
    /// <summary>
    /// Holds a printer resolution and writes it under "resolution", as a predefined name plus
    /// horizontal and vertical DPI values.
    /// </summary>
    class Resolution : NETCommon.DataAccessLayer.XmlDataObject
    {
        #region Attributes
        public string Predefined { get; set; }
        public float DpiX { get; set; }
        public float DpiY { get; set; }
        public bool Enabled { get; set; }
        #endregion
        #region Constructor
        /// <summary>
        /// Resolution is off by default and both DPI values are 0 until they are read from XML.
        /// </summary>
        public Resolution()
            :base()
        {
            Enabled = false;
            Predefined = "";
            DpiY = DpiX = 0;
        }
        #endregion
        #region Methods
        public override void ReadFromXml(System.Xml.XmlElement el)
        {
            ElementRW rw = new ElementRW(el);
            // Unlike the DPI and enabled keys, predefined is read without an explicit fallback
            // value.
            Predefined = rw.GetString("predefined");
            // When either DPI key is missing, its value falls back to 0, the same value the
            // constructor sets.
            DpiX = rw.GetFloat("dpix", 0f);
            DpiY = rw.GetFloat("dpiy", 0f);
            this.Enabled = rw.GetBool("enabled", false);
        }
        public override void WriteToXml(System.Xml.XmlWriter writer, bool writeElement)
        {
            // As in PageSize, writeElement chooses between a "resolution" element and an empty
            // name, and rw is disposed after the four values are written.
            using (NETCommon.DataAccessLayer.ElementRW rw = new NETCommon.DataAccessLayer.ElementRW(writer, writeElement ? "resolution" : ""))
            {
                rw.WriteString("predefined", Predefined);
                rw.WriteFloat("dpix", DpiX);
                rw.WriteFloat("dpiy", DpiY);
                rw.WriteBool("enabled", this.Enabled);
            }
        }
        #endregion
    }
}
