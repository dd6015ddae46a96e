using System;
using System.Text;
using System.Xml;
using NETCommon.DataAccessLayer;

namespace renteBex.SplitByText
{
    public class TextSearchOptions : XmlDataObject
    {
        #region Public Properties
        public string Text { get; set; }

        /// <summary>
        /// Coordinates are in mm
        /// </summary>
        public float Left { get; set; }
        /// <summary>
        /// Coordinates are in mm
        /// </summary>
        public float Top { get; set; }
        /// <summary>
        /// Coordinates are in mm
        /// </summary>
        public float Right { get; set; }
        /// <summary>
        /// Coordinates are in mm
        /// </summary>
        public float Bottom { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// GdPicture uses inches to describe text area, here we return inches
        /// </summary>
        internal float LeftIn
        {
            // 25.4 mm per inch, so 50.8 mm becomes 2 inches.
            get { return Left / 25.4F; }
        }
        /// <summary>
        /// GdPicture uses inches to describe text area, here we return inches
        /// </summary>
        internal float TopIn
        {
            get { return Top / 25.4F; }
        }

        /// <summary>
        /// GdPicture uses inches to describe text area, here we return inches
        /// </summary>
        internal float WidthIn
        {
            // Negative when Right is left of Left; IsArea rejects such boxes before this is used.
            get { return (Right - Left) / 25.4F; }
        }

        /// <summary>
        /// GdPicture uses inches to describe text area, here we return inches
        /// </summary>
        internal float HeightIn
        {
            get { return (Bottom - Top) / 25.4F; }
        }

        #endregion

        #region Public Interface
        public bool IsValid
        {
            get
            {
                // Only the text is checked; an empty pattern would make the search meaningless.
                return (!string.IsNullOrEmpty(Text));
            }
        }

        /// <summary>
        /// Both width and height must be positive; the default all-zero box means the whole page is
        /// searched.
        /// </summary>
        public bool IsArea
        {
            get
            {
                return (((Right - Left) > 0) && ((Bottom - Top) > 0));
            }
        }
               
        #endregion

        #region Internal procs
        internal bool IsMatch(string instance)
        {
            // "\r\n" is replaced before the single characters so one line break becomes one space,
            // not two; the pattern should therefore expect spaces instead of line breaks.
            instance = instance.Replace("\r\n", " ");
            instance = instance.Replace("\t", " ");
            instance = instance.Replace("\r", " ");
            instance = instance.Replace("\n", " ");
            return Wildcard.CheckString(instance, Text);
        }
        #endregion

        #region Constructor

        public TextSearchOptions() 
        {
            Enabled = false;
            Text = "";
            Left = Top = Right = Bottom = 0;
        }
        #endregion
        #region XML persistence

        public override void ReadFromXml(XmlElement el)
        {
            using (ElementRW r = new ElementRW(el))
            {
                // Missing attributes fall back to the constructor defaults, so an element without
                // coordinates loads as a whole page search.
                this.Enabled = r.GetBool("enabled", false);
                this.Left = r.GetFloat("left", 0);
                this.Top = r.GetFloat("top", 0);
                this.Right = r.GetFloat("right", 0);
                this.Bottom = r.GetFloat("bottom", 0);
                this.Text = r.GetString("text", "");
            }
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // With writeElement false an empty element name is passed, so the values go onto the
            // element the caller has already opened.
            using (ElementRW r = new ElementRW(writer, (writeElement) ? "split-options" : ""))
            {
                r.WriteBool("enabled", Enabled);
                r.WriteFloat("left", Left);
                r.WriteFloat("top", Top);
                r.WriteFloat("right", Right);
                r.WriteFloat("bottom", Bottom);
                r.WriteString("text", Text);
            }
        }

        #endregion
    }
}
