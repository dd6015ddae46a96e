/*
 * Wraps a PDF version as a Compatibility value, converting between "PDF-1.x" header text and the
 * enum by shifting the minor number up by one. PdfVersionException reports headers that cannot be
 * parsed.
 */
using System;

namespace PdfLL
{
    class PdfVersionException : PdfException
    {
        public PdfVersionException(string message)
            : base(message)
        {
        }
    }

    class PdfVersion
    {
        private Compatibility ver;
        private string unknownVersion = "";
        public PdfVersion(Compatibility v)
        {
            if (v == Compatibility.UnknownVersion)
                throw new ArgumentOutOfRangeException("v");
            ver = v;
        }
        /// <summary>
        /// "PDF-1.4" gives m = 4 and Compatibility value 5. Any other prefix is kept as text and
        /// ver stays at its default, while a null or non-numeric suffix becomes a
        /// PdfVersionException.
        /// </summary>
        internal PdfVersion(string v)
        {
            try
            {
                if (v.StartsWith("PDF-1."))
                {
                    int m = int.Parse(v.Substring(6));
                    ver = (Compatibility)(m + 1);
                }
                else
                    this.unknownVersion = v;
            }
            catch
            {
                throw new PdfVersionException("Invalid PDF version");
            }
        }
        public override string ToString()
        {
            if (ver == Compatibility.UnknownVersion)
                return this.unknownVersion;
            else 
                return string.Format("PDF-1.{0}", (int)ver - 1);
        }

        public Compatibility Compatibility
        {
            get
            {
                return ver;
            }
        }
    }
}
