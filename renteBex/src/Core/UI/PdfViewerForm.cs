using System;
using System.IO;
using System.Windows.Forms;

namespace renteBex.Core.UI
{
    /// <summary>
    /// The preview window: a PdfViewerControl showing a (processed) copy of a document. Its bounds,
    /// splitter, fit, zoom and thumbnail state are kept in the UI section of the config.
    /// </summary>
    public partial class PdfViewerForm : Form
    {
        public PdfViewerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the PDF pdf modally; the title names the original file filePath and the stationery
        /// (formName, subtype) the preview was made with, where there is one.
        /// </summary>
        public static void ViewPdf(string pdf, string filePath, string formName, string subtype)
        {
            using (PdfViewerForm frm = new PdfViewerForm())
            {
                string title = Path.GetFileName(filePath);
                if (!string.IsNullOrEmpty(formName))
                {
                    title += " - " + formName;
                    if (!string.IsNullOrEmpty(subtype))
                        title += " (" + subtype + ")";
                }
                frm.Text = title;

                frm.pdfViewerControl1.OpenDocument(pdf);
                frm.ShowDialog();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            renteBexConfig config = Application.Current.Config;
            Bounds = config.PreviewRectangle.IsEmpty ? Bounds : config.PreviewRectangle;
            if (config.PreviewSplitter > 0)
                pdfViewerControl1.SplitterDistance = config.PreviewSplitter;
            pdfViewerControl1.SplitterOff = config.PreviewSplitterOff;
            if (config.PreviewFit == (int)PbView.FitMode.zoomFactor)
                pdfViewerControl1.Zoom = config.PreviewZoom;
            else
                pdfViewerControl1.Fit = config.PreviewFit;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            renteBexConfig config = Application.Current.Config;
            if (WindowState == FormWindowState.Normal)
                config.PreviewRectangle = Bounds;
            config.PreviewSplitter = pdfViewerControl1.SplitterDistance;
            config.PreviewSplitterOff = pdfViewerControl1.SplitterOff;
            config.PreviewFit = pdfViewerControl1.Fit;
            config.PreviewZoom = pdfViewerControl1.Zoom;

            // The previewed file is a temp copy the caller deletes: the viewer lets go of it first.
            pdfViewerControl1.CloseDocument();
            base.OnFormClosed(e);
        }
    }
}
