/*
 * Treats the signature as a Body whose template is the control's signature text, plus an enabled
 * flag. IsHtml and Encoding are not overridden, so a Signature and a Body on the same control
 * share one format and one encoding.
 */
using NETCommon.DataAccessLayer;
using System.Xml;

namespace renteBex.Actions.Email
{
    /// <summary>
    /// التوقيع
    /// </summary>
    public class Signature : Body
    {
         /// <summary>
        /// يعيد و يضبط ما إذا كان التوقيع مفعلا 
        /// </summary>
        public bool Enabled
        {
            get { return SettingsControl.SignatureEnabled; }
            set { SettingsControl.SignatureEnabled = value; }
        }

        /// <inheritdoc />
        public override string Template
        {
            // Because of this override, the inherited XML methods and constructor use
            // SignatureText instead of the message text.
            get { return SettingsControl.SignatureText; }
            set { SettingsControl.SignatureText = value; }
        }

        /// <summary>
        /// تنشئ جديد 
        /// </summary>
        public Signature()
        {
            
        }
     
        #region XmlDataObject Members

        /// <inheritdoc />
        public override void ReadFromXml(XmlElement el)
        {
            // The base reads format, template and encoding from this same element; "enabled" is
            // read after that.
            base.ReadFromXml(el);
			
            ElementRW e = new ElementRW (el); 
			Enabled = e.GetBool ("enabled"); 
        }

        /// <inheritdoc />
        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW e = new ElementRW ( writer, writeElement?"signature":""))
			{
				e.WriteBool ("enabled", Enabled); 
                // With writeElement false the base writes its values inside the "signature"
                // element opened above and does not open a "body" element.
                base.WriteToXml (writer, false); 
			}
            
        }


        #endregion

        #region internal

        /// <summary>
        /// ينشؤ عنصر جديد 
        /// </summary>
        /// <param name="settings"></param>
        internal Signature(SettingsControl settings)
            : base(settings)
        {
            // The base constructor has already cleared the flag and the signature text, the text
            // through the overridden Template.
            Enabled = false;
        }
        #endregion
    }
}
