/*
 * Records a stationery file path, whether it is an underlay or an overlay, and a condition, value
 * and mode, and copies these to and from attributes of an xml element. The constructor sets the
 * defaults, FromXml overwrites only the settings whose attributes are present, and ToXml writes
 * all five back in the form FromXml reads.
 */
using System;
using System.Xml;

namespace PDFmdx {
    public class MultiStationery
    {
        public enum typeEnum
        {
            underlay = 0,
            overlay = 1
        }
        public enum modeEnum
        {
            match= 0,
            contains = 1,
            strart = 2,
            end = 3
        }

        typeEnum overlay;
        public typeEnum Overlay
        {
            get { return overlay; }
            set { overlay = value; }
        }
        string filePath;
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        string condition;
        public string Condition
        {
            get { return condition; }
            set { condition = value; }
        }
        string value;
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
        modeEnum mode;
        public modeEnum Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        public MultiStationery()
        {
            Overlay = typeEnum.underlay;
            FilePath = "";
            Condition = "";
            Value = "";
            Mode = modeEnum.match;
        }
        public void FromXml(XmlElement xe)
        {
            // Only "yes" selects overlay; any other value, including "no", gives underlay.
            if (xe.HasAttribute("overlay")) Overlay = xe.Attributes["overlay"].Value == "yes" ? typeEnum.overlay : typeEnum.underlay;
            if (xe.HasAttribute("path")) FilePath = xe.Attributes["path"].Value;
            if (xe.HasAttribute("condition")) Condition = xe.Attributes["condition"].Value;
            if (xe.HasAttribute("value")) Value = xe.Attributes["value"].Value;
            // Enum.Parse is case-sensitive and throws ArgumentException unless the text is a
            // number or a member name spelled exactly as declared, such as strart.
            if (xe.HasAttribute("mode")) Mode = (modeEnum)Enum.Parse(typeof(modeEnum), xe.Attributes["mode"].Value);
       }
        /// <summary>
        /// An existing attribute is reused and overwritten instead of being appended again, so
        /// repeated calls keep one copy of each attribute and leave other attributes alone.
        /// </summary>
        public void ToXml(XmlElement xe)
        {
            XmlAttribute xa;
            xa = xe.Attributes["overlay"];
            if (xa == null)
            {
                xa = xe.OwnerDocument.CreateAttribute("overlay");
                xe.Attributes.Append(xa);
            }
            xa.Value = Overlay == typeEnum.overlay ? "yes" : "no";
            xa = xe.Attributes["path"];
            if (xa == null)
            {
                xa = xe.OwnerDocument.CreateAttribute("path");
                xe.Attributes.Append(xa);
            }
            xa.Value = FilePath;
            xa = xe.Attributes["condition"];
            if (xa == null)
            {
                xa = xe.OwnerDocument.CreateAttribute("condition");
                xe.Attributes.Append(xa);
            }
            xa.Value = Condition;
            xa = xe.Attributes["value"];
            if (xa == null)
            {
                xa = xe.OwnerDocument.CreateAttribute("value");
                xe.Attributes.Append(xa);
            }
            xa.Value = Value;
            xa = xe.Attributes["mode"];
            if (xa == null)
            {
                xa = xe.OwnerDocument.CreateAttribute("mode");
                xe.Attributes.Append(xa);
            }
            // The mode is written as its member name, which is the form FromXml parses back.
            xa.Value = Mode.ToString();
        }
    }
}
