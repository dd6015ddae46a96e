/*
 * Describes one processed PDF file as a log entry with fields numbered 1 to 5 by LogEntryField.
 * Setting FilePath, or using the path constructor, runs InitFileSize, which fills the size and
 * page count and collects problems in ErrorStatus; setting Exception flattens its chain into
 * ExceptionMessage.
 */
using System;
using PdfNET;

namespace renteBex.Actions
{
    public class renteBexLogEntry : LogEntry
    {
        private Exception _ex = null;
        private string _filePath = "";

        /// <summary>
        /// Three independent tries, so a failed size read still lets the directory and page-count
        /// checks run; the first failure replaces ErrorStatus and later ones append.
        /// </summary>
        private void InitFileSize()
        {
            try
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(_filePath);
                double kb = fi.Length / 1024f;
                // Invariant N2 adds comma thousands separators, which Replace strips: 1,536,000
                // bytes is 1500 KB, formatted "1,500.00", stored as "Size: 1500.00 KB".
                FileSize = "Size: " + kb.ToString("N2", System.Globalization.CultureInfo.InvariantCulture).Replace(",", "") + " KB";
            }
            catch (Exception ex)
            {
                ErrorStatus = ex.Message;
            }

            try
            {

                string fileDir = System.IO.Path.GetDirectoryName(_filePath);
                if (!System.IO.Directory.Exists(fileDir))
                    ErrorStatus += " Directory does not exists";

            }
            catch (Exception ex)
            {
                ErrorStatus = ErrorStatus + " " + ex.Message;
            }

            try
            {
                int pageCount = PdfDocument.GetPageCount(_filePath);

                StrPageCount = "Pages: " + pageCount.ToString();
            }
            catch 
            {
                ErrorStatus += " Cannot get the pages count of the PDF document!";
            }

        }

        [LogEntryField(1)]
        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
                InitFileSize();
            }
        }

        [LogEntryField(2)]
        public string FileSize
        {
            get;
            private set;
        }
        [LogEntryField(3)]
        public string ErrorStatus
        {
            get;
            private set;
        }
        [LogEntryField(4)]
        public string ExceptionMessage
        {
            get;
            set;
        }
        [LogEntryField(5)]
        public string StrPageCount
        {
            get;
            set;
        }

        public Exception Exception
        {
            get
            {
                return _ex;
            }
            set
            {
                _ex = value;
                ExceptionMessage = "";
                Exception temp = _ex;
                // Joins the inner-exception chain with line breaks turned into spaces: outer "A"
                // wrapping "B" gives "A B "; null gives an empty string.
                while (temp != null)
                {
                    ExceptionMessage += temp.Message.Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ") + " ";
                    temp = temp.InnerException;
                }
            }
        }

        public renteBexLogEntry()
        {
            FileSize = "";
            ErrorStatus = "";
            _filePath = "";
            StrPageCount = "";
        }
        
        public renteBexLogEntry(string filePath)
        {
            // Sets the field directly, then runs InitFileSize once after the other fields are
            // emptied.
            _filePath = filePath;
            FileSize = "";
            ErrorStatus = "";
            StrPageCount = "";
            InitFileSize();
        }
    }
}
