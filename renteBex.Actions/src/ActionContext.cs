/*
 * Holds the state that actions share during one run. Most scalar settings live in a
 * PropertyDictionary under fixed keys, so the typed properties are thin wrappers over its read and
 * write calls with defaults. Init must run with the source file path before actions rely on
 * PdfOpenError or on PDF metadata. It checks the file header once and copies the document metadata
 * into the dictionary under keys prefixed with pdfmeta_. ContextData holds arbitrary objects by
 * string key.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using PdfNET;
using System.Collections.Generic;
using NETCommon.DataAccessLayer;

namespace renteBex.Actions
{
	public class ActionContext
	{
        /// <summary>
        /// Set once TestPdf has run, so the header check happens at most once per context, even if
        /// Init is later called with another path.
        /// </summary>
        private bool tested = false;


        /// <summary>Lista dos erros que ocorreram durante a execução dos
        /// actions.
        /// </summary>
        public IList<ActionException> Errors { get; private set; }

        /// <summary>
        /// Backing store for the named settings. Props exposes it, so other code can also read and
        /// write keys such as HasMetadata and the pdfmeta_ entries.
        /// </summary>
        private PropertyDictionary props = new PropertyDictionary();

		public ActionContext ()
		{
            ContextData = new Dictionary<string, object>();
            // Seeds the keys that the typed properties read, so the dictionary holds their
            // defaults before any setter runs.
            props.WriteString("ActionDefinition", "");
            props.WriteBool("IsBatch", false);
            props.WriteBool("StopOnFirstError", false);
            props.WriteBool("pdfopenerror", false);
            Errors = new List<ActionException>();

            // Stationeries and Variables start null and must be assigned by the caller before use.
            Stationeries = null;
            Variables = null;
		}

        public bool IsBatch
        {
            get { return props.ReadBool("IsBatch", false); }
            set { props.WriteBool("IsBatch", value); }
        }

        public string ActionDefinition
		{
            get { return props.ReadString("ActionDefinition", ""); }
            set { props.WriteString("ActionDefinition", value); }
		}

		/// <summary>
		/// Parses ActionDefinition as an XML document and returns its root element. Empty text or
		/// any parse error gives null instead of an exception.
		/// </summary>
		public XmlElement CreateActionDefinitionElement ()
		{
            try
            {
                if (string.IsNullOrEmpty(ActionDefinition)) return null;

                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the text are not
                // fetched while loading.
                doc.XmlResolver = null;
                doc.LoadXml(ActionDefinition);

                return doc.DocumentElement;
            }
            catch
            {

                return null;
            }
        }


        public Stationery.StationeryCollection Stationeries { get; set; }

        public bool PdfOpenError
        {
            get { return props.ReadBool("pdfopenerror", false); }
            set { props.WriteBool("pdfopenerror", value); }
        }


        public PropertyDictionary Props
        {
            get { return props; }
        }

        /// <summary>
        /// Sets PdfOpenError unless the file's first bytes equal the PDF signature, compared
        /// case-insensitively. A file that cannot be opened or read also counts as an error.
        /// </summary>
        private void TestPdf (string path)
        {
            if (tested) return;

            try
            {
                using (FileStream stm = File.OpenRead(path))
                {
                    string testStr = "%PDF-";
                    byte[] bytes = new byte[testStr.Length];

                    // A file shorter than the signature leaves zero bytes at the end of the
                    // buffer, so the comparison fails and PdfOpenError becomes true.
                    int cntBytes = stm.Read(bytes, 0, testStr.Length);
                    this.PdfOpenError = Encoding.ASCII.GetString(bytes).ToLower() != testStr.ToLower();
                }
            }
            catch
            {
                this.PdfOpenError = true;
            }
            finally
            {
                // Marked as tested even when the check failed, so later calls never retry it.
                tested = true;
            }
        }

        /// <summary>
        /// Runs the header check, then loads PDF metadata at most once. If HasMetadata is already
        /// true it returns early, so a second Init keeps the metadata of the first file.
        /// </summary>
        public void Init (string origFilePath)
        {
            try
            {
                TestPdf(origFilePath);

                //
                // Read PDF info
                if (Props.ReadBool("HasMetadata", false)) return;

                var mds = PdfDocument.GetMetadata(origFilePath);
                string key;
                foreach (string name in mds.Keys)
                {
                    // For example, a metadata entry named Title is stored under the key
                    // pdfmeta_Title.
                    key = "pdfmeta_" + name;
                    Props.WriteString(key, mds[name]);
                }

                Props.WriteBool("HasMetadata", true);
            }
            catch
            {
                // Any failure leaves HasMetadata false, so a later Init tries to read the metadata
                // again.
                Props.WriteBool("HasMetadata", false);
            }
        }

        public bool StopOnFirstError
        {
            get { return props.ReadBool("StopOnFirstError", false); }
            set { props.WriteBool("StopOnFirstError", value); }
        }

        public VariableCollection Variables { get; set; }

        public Dictionary<string, object> ContextData { get; private set; }
    }
}
