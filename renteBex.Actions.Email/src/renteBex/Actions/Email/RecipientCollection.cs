using NETCommon.DataAccessLayer;

namespace renteBex.Actions.Email
{
    /// <summary>
    /// XML-backed list of recipients, stored as recipient elements inside a recipients element.
    /// </summary>
    public class RecipientCollection : XmlDataObjectsEx<Recipient>
    {
        protected override string ElementName
        {
            get { return "recipient"; }
        }

        protected override string CollectionName
        {
            get { return "recipients"; }
        }

        public override Recipient CreateElement()
        {
            return new Recipient();
        }

        /// <summary>
        /// True when a To, Cc or Bcc recipient with an address is set (a From entry sends nowhere).
        /// </summary>
        public bool HasDestination()
        {
            foreach (Recipient r in this)
                if (r.Type != RecipientType.From && !string.IsNullOrEmpty(r.Address) && r.Address.Trim().Length > 0)
                    return true;
            return false;
        }
    }
}
