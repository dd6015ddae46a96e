namespace renteBex.Core.UI
{
    partial class PdfViewerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pdfViewerControl1 = new renteBex.Core.UI.PdfViewerControl();
            this.SuspendLayout();
            //
            // pdfViewerControl1
            //
            this.pdfViewerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfViewerControl1.Location = new System.Drawing.Point(0, 0);
            this.pdfViewerControl1.Name = "pdfViewerControl1";
            this.pdfViewerControl1.Size = new System.Drawing.Size(700, 560);
            this.pdfViewerControl1.TabIndex = 0;
            //
            // PdfViewerForm
            //
            this.ClientSize = new System.Drawing.Size(700, 560);
            this.Controls.Add(this.pdfViewerControl1);
            this.Name = "PdfViewerForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Preview";
            this.ResumeLayout(false);
        }

        #endregion

        private renteBex.Core.UI.PdfViewerControl pdfViewerControl1;
    }
}
