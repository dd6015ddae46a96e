/*
 * Keeps the list of attachments as "attachment" elements inside an "attachments" collection, and
 * describes a two-column view of them.
 */
using System;
using NETCommon.DataAccessLayer;
using renteBex.Actions.Email.Properties;

namespace renteBex.Actions.Email
{
    public class AttachmentCollection : XmlDataObjectsEx <Attachment >
    {

        public AttachmentCollection()
        {

        }
        #region XmlDataObjectsEx Members

        /// <summary>
        /// يعيد اسم العنصر 
        /// </summary>
        protected override string ElementName
        {
            // Matches the element name that Attachment.WriteToXml writes when it writes its own
            // element.
            get { return "attachment"; }
        }

        /// <summary>
        /// يعيد اسم المجموع 
        /// </summary>
        protected override string CollectionName
        {
            get { return "attachments"; }
        }

        /// <inheritdoc />
        public override Attachment CreateElement()
        {
            return new Attachment();
        }


        /// <inheritdoc />
        public override XmlDataObjectView View
        {
            get
            {
                // The name column is bound to RealDisplayName, so a row without a display name
                // shows its file name. Both columns are strings, 200 wide.
                return new XmlDataObjectView(
                     new XmlDataObjectViewColumn("RealDisplayName", Resources.strAttName, 200, DataPropertyType.String),
                     new XmlDataObjectViewColumn("FilePath", Resources.strAttPath, 200, DataPropertyType.String));
            }
        }


        #endregion
    }
}
