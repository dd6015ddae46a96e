/*
 * Holds four print-setting objects: page size, general print and thumbnail options, resolution,
 * and margins. Each one restores its properties from an XmlElement through ElementRW and writes
 * them back through an XmlWriter under its own element name. The constructors set the values an
 * object keeps until it is read. OtherSettings passes read fallbacks equal to those constructor
 * values, while PageSize and Margins read most fields without a fallback. PageSize also turns its
 * stored format into a System.Drawing.Printing.PaperSize, either built from its custom width and
 * height or looked up in a printer's list of paper sizes.
 */
using System;
using System.Text;
using System.Xml;
using System.Drawing.Printing;

using NETCommon.DataAccessLayer;
using NETCommon;
using PbView.PbPrint;

namespace renteBex.Actions.Variables
{
    /// <summary>
    /// A named format such as "A4", or the word "custom" together with Width and Height, plus an
    /// orientation flag and an Enabled switch.
    /// </summary>
    class PageSize : XmlDataObject
    {
        /// <summary>
        /// prefered page size string format
        /// eg: 'A4', 'A3', 'LETTER'
        /// </summary>
        public string Format
        {
            get;
            set;
        }


        // either format of custom width & height
        public float Width
        {
            get;
            set;
        }

        public float Height
        {
            get;
            set;
        }

        public bool Landscape
        {
            get;
            set;
        }
        public bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// A new PageSize is custom and disabled until ReadFromXml or the setters change it.
        /// </summary>
        public PageSize()
        {
            this.Format = "Custom";
            this.Enabled = false;
        }

        public override void ReadFromXml(XmlElement el)
        {
            ElementRW rw = new ElementRW(el);

            Format = rw.GetString("format");
            Width = rw.GetInt32("width");
            Height = rw.GetInt32("height");
            // Only the exact lowercase text "landscape" turns Landscape on. A missing attribute
            // falls back to "portrait", and any other value, including "Landscape", also gives
            // portrait.
            string orient = rw.GetString("orientation", "portrait");
            if (orient == "landscape")
                Landscape = true;
            else
                Landscape = false;

            Enabled = rw.GetBool("enabled");
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // The element name "pagesize" is passed only when writeElement is true; otherwise
            // ElementRW gets an empty name.
            using (ElementRW rw = new ElementRW(writer, writeElement ? "pagesize" : ""))
            {
                rw.WriteString("format", Format);
                rw.WriteFloat("width", Width);
                rw.WriteFloat("height", Height);
                // Orientation is stored as text rather than as the bool, so it round-trips through
                // the comparison in ReadFromXml.
                rw.WriteString("orientation", Landscape ? "landscape" : "portrait");
                rw.WriteBool("enabled", Enabled);
            }
        }

        /// <summary>
        /// Returns a custom PaperSize built from Width and Height, the first printer size whose
        /// name matches Format, or null when no printer size matches.
        /// </summary>
        public PaperSize GetPageSize(PbPrinter printer)
        {
            int w, h;
            PaperSize ps;

            // The comparison ignores case, so "Custom", "CUSTOM" and "custom" all take this
            // branch.
            if (Format.ToLower() == "custom") // if custom then it's not in the predefined list
            {
                // PaperSize measures in hundredths of an inch, so the Utils.Mm2Inch result is
                // multiplied by 100 and truncated to int. For example, a result of 8.27 becomes
                // 827.
                w = (int)(Utils.Mm2Inch(Width) * 100);
                h = (int)(Utils.Mm2Inch(Height) * 100);

                ps = new PaperSize("custom", w, h);
                return ps;
            }

            // The loop matches PaperName case-insensitively and returns the first hit, so when a
            // printer lists a name twice the earlier entry wins.
            foreach (PaperSize size in printer.PaperSizes)
            {
                if (size.PaperName.ToLower() == Format.ToLower())
                {
                    ps = size;
                    return ps;
                }
            }

            return null;
            
        }


        public bool IsCustom
        {
            get
            {
                // The IsNullOrEmpty check comes first, so a null or empty Format gives false here
                // instead of reaching ToLower.
                return !string.IsNullOrEmpty(Format) && Format.ToLower() == "custom";
            }
        }
    }

    /// <summary>
    /// things like duplex, collate, copies, reverse etc
    /// </summary>
    class OtherSettings : XmlDataObject
    {
        #region Prints

        public string ResizeOptions
        {
            get;
            set;
        }

        public string HorzAlign
        {
            get;
            set;
        }


        public string VertAlign
        {
            get;
            set;
        }

        public float HorzOffset
        {
            get;
            set;
        }

        public float VertOffset
        {
            get;
            set;
        }

        public bool Duplex
        {
            get;
            set;
        }

        public bool Collate
        {
            get;
            set;
        }

        public int Copies
        {
            get;
            set;
        }

        public bool ReverseOrder
        {
            get;
            set;
        }

        public float ScaleFactor
        {
            get;
            set;
        }

        public bool Borderless
        {
            get;
            set;
        }

        public string Rotation
        {
            get;
            set;
        }

        #endregion

        #region thumbs

        public float ThumbWidth
        {
            get;
            set;
        }

        public float ThumbHeight
        {
            get;
            set;
        }

        #endregion


        /// <summary>
        /// These defaults describe an unrotated, borderless print scaled to 100 and aligned
        /// top-left with no offset: one copy, no duplex, no collation, forward order, and 100 by
        /// 100 thumbnails.
        /// </summary>
        public OtherSettings()
        {
            this.Borderless = true;
            this.ResizeOptions = "scale";
            this.HorzAlign = "left";
            this.VertAlign = "top";
            this.HorzOffset = this.VertOffset = 0;
            Duplex = false;
            Copies = 1;
            ReverseOrder = false;
            Collate = false;
            ScaleFactor = 100;
            Rotation = "none";
            ThumbHeight = ThumbWidth = 100;
        }

        public override void ReadFromXml(XmlElement el)
        {
            ElementRW rw = new ElementRW(el);
            // Every fallback below equals the constructor default, so a missing attribute gives
            // the same value as a fresh instance.
            ResizeOptions = rw.GetString("resizeoptions", "scale");
            HorzAlign = rw.GetString("horzalign", "left");
            VertAlign = rw.GetString("vertalign", "top");
            HorzOffset = rw.GetFloat("horzoffset", 0f);
            VertOffset = rw.GetFloat("vertoffset", 0f);
            Duplex = rw.GetBool("duplex", false);
            Collate = rw.GetBool("collate", false);
            Copies = rw.GetInt32("copies", 1);
            ReverseOrder = rw.GetBool("reverseorder", false);
            ScaleFactor = rw.GetFloat("scalefactor", 100);
            // A scale factor of zero or less is replaced by 100. For example, a stored "0" or "-5"
            // reads back as 100.
            if (ScaleFactor <= 0)
                ScaleFactor = 100;
            Borderless = rw.GetBool("borderless", true);
            Rotation = rw.GetString("rotation", "none");
            ThumbHeight = rw.GetFloat("thumbheight", 100);
            ThumbWidth = rw.GetFloat("thumbwidth", 100);
        }


        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // Written under "settings" when writeElement is true. The attribute order here differs
            // from ReadFromXml, which reads each value by name.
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
    }

    /// <summary>
    /// A predefined resolution name or explicit horizontal and vertical DPI, with an Enabled
    /// switch. It is disabled with zero DPI by default.
    /// </summary>
    class Resolution : XmlDataObject
    {
        public string Predefined
        {
            get;
            set;
        }

        public float DpiX
        {
            get;
            set;
        }

        public float DpiY
        {
            get;
            set;
        }


        public bool Enabled
        {
            get;
            set;
        }

        public Resolution()
        {
            this.Enabled = false;
            this.Predefined = "";
            this.DpiY = DpiX = 0;
        }

        public override void ReadFromXml(XmlElement el)
        {
            ElementRW rw = new ElementRW(el);
            // Predefined is read without a fallback, unlike the DPI values and Enabled, which fall
            // back to 0 and false.
            Predefined = rw.GetString("predefined");
            DpiX = rw.GetFloat("dpix", 0);
            DpiY = rw.GetFloat("dpiy", 0);
            Enabled = rw.GetBool("enabled", false);
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {

            using (ElementRW rw = new ElementRW(writer, writeElement ? "resolution" : ""))
            {
                rw.WriteString("predefined", Predefined);
                rw.WriteFloat("dpix", DpiX);
                rw.WriteFloat("dpiy", DpiY);
                rw.WriteBool("enabled", Enabled);
            }
        }
    }

    /// <summary>
    /// Four margin values plus an Enabled switch. All of them start at zero and disabled.
    /// </summary>
    class Margins : XmlDataObject
    {
        public float Left
        {
            get;
            set;
        }

        public float Right
        {
            get;
            set;
        }

        public float Top
        {
            get;
            set;
        }

        public float Bottom
        {
            get;
            set;
        }

        public bool Enabled
        {
            get;
            set;
        }

        public Margins()
        {
            this.Enabled = false;
            this.Left = this.Top = this.Right = this.Bottom = 0;
        }

        public override void ReadFromXml(XmlElement el)
        {
            ElementRW rw = new ElementRW(el);
            // None of these reads passes a fallback, so a missing attribute yields whatever
            // ElementRW returns by default.
            Left = rw.GetFloat("left");
            Top = rw.GetFloat("top");
            Right = rw.GetFloat("right");
            Bottom = rw.GetFloat("bottom");
            Enabled = rw.GetBool("enabled");
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW rw = new ElementRW(writer, writeElement ? "margins" : ""))
            {
                rw.WriteFloat("left", Left);
                rw.WriteFloat("top", Top);
                rw.WriteFloat("right", Right);
                rw.WriteFloat("bottom", Bottom);
                rw.WriteBool("enabled", Enabled);
            }
        }
    }
}
