/*
 * Holds four float page margins and an Enabled flag, and moves them to and from XML through
 * ElementRW. WriteToXml writes the same five names that ReadFromXml reads.
 */
using System.Xml;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions.AutoPrint2
{
    class Margins : XmlDataObject
    {
        #region Attributes

        // Set page margins
        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }

        public bool Enabled { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// A new instance starts disabled with all four margins at zero until ReadFromXml replaces
        /// them.
        /// </summary>
        public Margins()
        {
            this.Enabled = false;
            this.Left = this.Top = this.Right = this.Bottom = 0;
        }

        #endregion


        // Serialize/Deserialize Methods

        #region override XmlDataObject Methods

        public override void ReadFromXml(XmlElement el)
        {
            ElementRW rw = new ElementRW(el);

            // Every property is overwritten here, so no constructor default survives a read.
            this.Left = rw.GetFloat("left");
            this.Top = rw.GetFloat("top");
            this.Right = rw.GetFloat("right");
            this.Bottom = rw.GetFloat("bottom");

            this.Enabled = rw.GetBool("enabled");
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            // With writeElement true the values go under the name "margins"; otherwise ElementRW
            // is given an empty name.
            using (ElementRW rw = new ElementRW(writer, writeElement ? "margins" : ""))
            {
                rw.WriteFloat("left", this.Left);
                rw.WriteFloat("top", this.Top);
                rw.WriteFloat("right", this.Right);
                rw.WriteFloat("bottom", this.Bottom);
                rw.WriteBool("enabled", this.Enabled);
            }
        }

        #endregion
    }
}
