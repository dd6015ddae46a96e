using System.Xml;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions.Email
{
    /// <summary>
    /// One recipient: an address (or a %variable% solved when sending) and whether it is To, Cc,
    /// Bcc or From.
    /// </summary>
    public class Recipient : XmlDataObject
    {
        public string Address { get; set; }

        public RecipientType Type { get; set; }

        public Recipient()
        {
            Address = "";
            Type = RecipientType.To;
        }

        /// <summary>
        /// The name part of an address written as "Name &lt;address&gt;", else the address itself.
        /// </summary>
        public string GetDisplayName()
        {
            int lt = Address.IndexOf('<');
            if (lt > 0 && Address.TrimEnd().EndsWith(">"))
                return Address.Substring(0, lt).Trim().Trim('"');
            return Address;
        }

        #region XmlDataObject Members

        public override void ReadFromXml(XmlElement el)
        {
            ElementRW e = new ElementRW(el);
            Address = e.GetString("address", "");
            Type = (RecipientType)e.GetInt32("type", (int)RecipientType.To);
        }

        public override void WriteToXml(XmlWriter writer, bool writeElement)
        {
            using (ElementRW e = new ElementRW(writer, writeElement ? "recipient" : ""))
            {
                e.WriteString("address", Address);
                e.WriteInt32("type", (int)Type);
            }
        }

        #endregion
    }
}
