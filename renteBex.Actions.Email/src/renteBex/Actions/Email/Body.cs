/*
 * Exposes message body settings whose values all live on a SettingsControl. The HTML flag,
 * encoding and template text are read and written straight through to it, and they are stored in
 * XML as "format", "encoding" and "template". A Body keeps no values itself, so a control must be
 * attached before any property is used.
 */
using System.Text;
using NETCommon.DataAccessLayer;
using System.Xml;

namespace renteBex.Actions.Email
{
    /// <summary>
    /// خصائص النص 
    /// </summary>
    public class Body : XmlDataObject
    {
        /// <summary>
        /// يشير إلى ما إذا كان النص هي صفحة ويب 
        /// </summary>
        public bool IsHtml
        {
            get
            {
                return SettingsControl.IsHtml;
            }
            set
            {
                SettingsControl.IsHtml = value;
            }
        }

        /// <summary>
        /// يعيد و يضبط التشفير 
        /// </summary>
        public string Encoding
        {
            get
            {
                return SettingsControl.GetEncoding();
            }
            set { SettingsControl.SetEncoding(value); }
        }

        /// <summary>
        /// يعيد و يضبط الشكل 
        /// </summary>
        public virtual string Template
        {
            get { return SettingsControl.MessageText; }
            set { SettingsControl.MessageText = value; }
        }

        /// <summary>
        /// This is null after the public constructor and is set only by the internal constructor or
        /// a later assignment.
        /// </summary>
        internal SettingsControl SettingsControl;
        /// <summary>
        /// تنشئ جديد 
        /// </summary> 
        public Body()
        {
            
        }

        #region XmlDataObject Members

        /// <inheritdoc />
        public override void ReadFromXml(XmlElement el)
        {
            ElementRW e = new ElementRW (el); 
            // Only the exact value "html" turns HTML on; any other value leaves plain text.
            IsHtml = e.GetString ("format") == "html"; 
            Template = e.GetString ("template"); 
            // "UTF8" is passed as the default for a missing encoding.
            Encoding = e.GetString("encoding", "UTF8");
        }

        /// <inheritdoc />
        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW e = new ElementRW( writer, writeElement ? "body": ""))
            {
                e.WriteString("format", (IsHtml ? "html" : "text"));
                e.WriteString("encoding", Encoding);
                e.WriteString("template", Template); 
            }
        }


        #endregion

        #region internal

        /// <summary>
        /// تنشئ جديد 
        /// </summary>
        /// <param name="settingsControl"></param>
        internal Body(SettingsControl settingsControl)
        {
            SettingsControl = settingsControl;
            // Binding to a control clears that control's HTML flag and template text right away.
            IsHtml = false;
            Template = "";
        }
        #endregion
    }
}
