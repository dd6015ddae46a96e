/*
 * Splits a PDF into several PDFs wherever a page's text matches the search options. Process checks
 * the inputs, then reads each page's text with GdPicturePDF (the whole page, or a rectangle
 * converted from millimetres to inches) and records the start page of each part. It then passes
 * that list to SplitDocument, which uses PdfNET to extract each page range into OutputFolder and
 * stores the written paths in ResultFiles. The license is registered once per process, before the
 * imaging object is created.
 */
using System;
using System.Collections.Generic;
using GdPicture10;
using System.IO;
using PdfNET;

namespace renteBex.SplitByText
{
    public class DocumentSplitter : IDisposable
    {
        private GdPictureImaging gdPicture;
        #region Public Properties
        public string FilePath { get; set; }
        public string OutputFolder { get; set; }
        public TextSearchOptions SearchOptions { get; set; }
        public string[] ResultFiles { get; private set; }
        public bool AreResults
        {
            get
            {
                // True only after a split has written at least one file; a run with no matching
                // page leaves an empty array.
                return ((ResultFiles != null) && (ResultFiles.Length > 0)); 
            }
        }
        #endregion

        #region Constructor

        public DocumentSplitter()
        {
            FilePath = OutputFolder = "";
            SearchOptions = new TextSearchOptions();
            ResultFiles = new string[0];
            // Registers the license before the first GdPicture object is created.
            InitLicense();
            gdPicture = new GdPictureImaging();
        }
        #endregion

        #region License interface
        /// <summary>
        /// Shared by all instances, so keys are registered only on the first InitLicense call in
        /// the process.
        /// </summary>
        static LicenseManager lm= null;
        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent constructors cannot
        /// register keys twice.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static void InitLicense()
        {
            try
            {
                if (lm != null)
                    return;
                lm = new LicenseManager();
                lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-1");
                lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-2");
                lm.RegisterKEY("YOUR-GDPICTURE-LICENSE-KEY-3");
            }
            catch (Exception)
            {
                // Registration errors are swallowed, so construction continues even if
                // registration fails.
                return;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Errors from the imaging object's Dispose are ignored, and the field is nulled, so a
        /// second call does nothing.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (gdPicture != null)
                    gdPicture.Dispose();
            }
            catch (Exception)
            {
            }
            finally
            {
                gdPicture = null;
            }
        }

        #endregion

        #region Public Methods

        public void Process()
        {
            try
            {
                if (string.IsNullOrEmpty(FilePath))
                    throw new InvalidOperationException("The FilePath property should not be empty.");
                if (!File.Exists(FilePath))
                    throw new InvalidOperationException("The file identified by the FilePath does not exist.");
                if (string.IsNullOrEmpty(OutputFolder))
                    throw new InvalidOperationException("The OutputFolder property should not be empty.");
                if (!Directory.Exists(OutputFolder))
                    throw new InvalidOperationException("The directory specified by the Output folder does not exist.");
                if (SearchOptions == null)
                    throw new InvalidOperationException("The SearchOptions property should be set.");
                if (!SearchOptions.IsValid)
                    throw new InvalidOperationException("The search criteria is not valid.");


                //Here we use GdPicturePDF to find the pages that hold the text and 
                //later we use PdfNET to do the actual decomposition.
                GdPicturePDF pdf = new GdPicturePDF();
                // The document is opened here only to read text; it is closed in the finally block
                // even if a page fails.
                GdPictureStatus loadStat = pdf.LoadFromFile(FilePath, false);
                if (loadStat != GdPictureStatus.OK)
                    throw new Exception("Failed to load the file:'" + FilePath + "'");

                List<int> Positions = new List<int>();
                // Cleared before the scan, so an exception or a run with no matches does not leave
                // the previous run's files listed.
                ResultFiles = new string[0];
                try
                {
                    int pageCount = pdf.GetPageCount();
                    // GdPicture page numbers are 1-based, so the loop runs from 1 to pageCount
                    // inclusive.
                    for (int i = 1; i <= pageCount; i++)
                    {
                        pdf.SelectPage(i);
                        if (pdf.GetStat() != GdPictureStatus.OK)
                            throw new Exception("Failed to select the page no." + i.ToString());
                        bool found = false;
                        // Pages without a text layer are never treated as a match.
                        if (pdf.PageHasText())
                        {
                            string txt;
                            if (SearchOptions.IsArea )
                            {
                                txt = pdf.GetPageTextArea(SearchOptions.LeftIn, SearchOptions.TopIn, SearchOptions.WidthIn, SearchOptions.HeightIn);
                            }
                            else
                            {
                                txt = pdf.GetPageText();
                            }
                            found = SearchOptions.IsMatch(txt);
                        }

                        if (found)
                        {
                            // If the first match is after page 1, page 1 is added as a start so
                            // the leading pages become their own part. Example: 5 pages with
                            // matches on 3 and 5 give [1,3,5].
                            if (i > 1 && Positions.Count == 0)
                            {
                                Positions.Add(1);
                            }
                            Positions.Add(i);
                        }
                    }
                }
                finally
                {
                    pdf.CloseDocument();
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if ( Positions.Count == 0 )
                {
                    ResultFiles = new string[0];
                    return;
                }

                SplitDocument(Positions);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Splitting
        /// <summary>
        /// Each entry is a 1-based start page in ascending order. A part ends one page before the
        /// next start, and the last part ends at the final page. Example: [1,3,5] on 5 pages gives
        /// 1-2, 3-4 and 5-5.
        /// </summary>
        public void SplitDocument(List<int> documentStartPages)
        {
            // For "report.pdf" the first part above is named "reportpage1-2.pdf".
            string pageFileNameFormat = Path.GetFileNameWithoutExtension(FilePath) + "page{0}-{1}.pdf";
            string tempFolder = this.OutputFolder;
            List<string> newFileList = new List<string>();
            for (int i = 0; i < documentStartPages.Count; i++)
            {
                // The source is reopened for every part, and the using block closes it after each
                // extraction.
                using (PdfDocument doc = PdfDocument.Open(FilePath, false))
                {
                    int startRange = documentStartPages[i];
                    int endingRange = (i < documentStartPages.Count - 1) ? documentStartPages[i + 1] - 1 : doc.PageCount;
                    string finalFullFileName = Path.Combine(tempFolder, string.Format(pageFileNameFormat, startRange, endingRange));
                    doc.ExtractPages(startRange, endingRange, finalFullFileName);
                    newFileList.Add(finalFullFileName);
                }
            }
            // Set only after every part is extracted, so an exception here leaves ResultFiles
            // empty.
            ResultFiles = newFileList.ToArray();
        }
        #endregion
        }
}
