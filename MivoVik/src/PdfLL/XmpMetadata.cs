/*
 * Records whether a PDF's catalog has a Metadata entry that resolves to a stream; if either is
 * absent the constructor returns early and both fields stay null. HasXmp reports true only when
 * both the reader and an XML document were set.
 */
using System;

namespace PdfLL
{
    class XmpMetadata
    {
        const string PacketID = "W5M0MpCehiHzreSzNTczkc9";
        const string RDF = "";
        private PdfReader reader;
        private System.Xml.XmlDocument xmpDoc;
        internal XmpMetadata(PdfReader reader)
        {
            PdfDictionary catalog = (PdfDictionary)reader.GetCatalog();
            if (!catalog.ContainsKey(PdfName.Metadata))
                return;
            PdfStream meta = reader.GetPdfObject( catalog[PdfName.Metadata]) as PdfStream;
            if (meta == null)
                return;

            try
            {
                xmpDoc = new System.Xml.XmlDocument();
                this.reader = reader;
            }
            catch
            {
                xmpDoc = null;
                reader = null;
            }

        }

        public Boolean HasXmp
        {
            get
            {
                if (reader == null || xmpDoc == null)
                    return false;
                return true;
            }
        }
    }
}
