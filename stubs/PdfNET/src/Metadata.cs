// Stand-in for the commercial PdfNET library (Metadata, PdfExportSettings), written over PDFsharp 6.2.4.
// PDFsharp writes its own name in front of any Producer on save ("PDFsharp 6.2.4 (Original: ...)").

using PdfSharp.Pdf;

namespace PdfNET
{
    public class Metadata
    {
        internal Metadata()
        {
        }

        internal Metadata(PdfDocumentInformation info)
        {
            Title = info.Title;
            Subject = info.Subject;
            Author = info.Author;
            Keywords = info.Keywords;
            Creator = info.Creator;
            Producer = info.Producer;
        }

        public string Title { get; set; }
        public string Subject { get; set; }
        public string Author { get; set; }
        public string Keywords { get; set; }
        public string Creator { get; set; }
        public string Producer { get; internal set; }

        internal void SetProducer(string producer)
        {
            Producer = producer;
        }
    }

    public class PdfExportSettings
    {
        internal PdfExportSettings()
        {
            KeepOriginalMetadata = true;
            Metadata = new Metadata();
        }

        /// <summary>
        /// true: the document's own entries stay where Metadata leaves a value null;
        /// false: the document's entries are dropped and only Metadata's values are written.
        /// </summary>
        public bool KeepOriginalMetadata { get; set; }

        public Metadata Metadata { get; set; }

        internal void Apply(PdfDocumentInformation info, string defaultCreator)
        {
            if (!KeepOriginalMetadata)
            {
                foreach (string key in new string[] { "/Title", "/Subject", "/Author", "/Keywords", "/Creator", "/Producer" })
                    info.Elements.Remove(key);
            }
            Metadata m = Metadata ?? new Metadata();
            if (m.Title != null) info.Title = m.Title;
            if (m.Subject != null) info.Subject = m.Subject;
            if (m.Author != null) info.Author = m.Author;
            if (m.Keywords != null) info.Keywords = m.Keywords;
            if (m.Creator != null) info.Creator = m.Creator;
            else if (defaultCreator != null && string.IsNullOrEmpty(info.Creator)) info.Creator = defaultCreator;
            if (m.Producer != null) info.Elements.SetString("/Producer", m.Producer);
        }
    }
}
