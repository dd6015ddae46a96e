/*
 * Read-only event data pairing a PDF path with a found flag, both fixed at construction.
 */
using System;

namespace PDFmdx
{
    public class PrototypeEventArgs : EventArgs
    {

        public PrototypeEventArgs(string path, bool found)
        {
            this.pdfPath = path;
            this.found = found;
        }

        private bool found;
        public bool Found
        {
            get { return found; }
        }

        /// <summary>
        /// The constructor overwrites this default, so a null path passes through.
        /// </summary>
        private string pdfPath = "";
        public string PdfPath
        {
            get { return pdfPath; }
        }

               

    }
}
