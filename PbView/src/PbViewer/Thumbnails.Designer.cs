namespace PbView.PbViewer {
  partial class Thumbnails {
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose (bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose ();
      }
      base.Dispose (disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent () {
      this.SuspendLayout();
      // 
      // Thumbnails
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Name = "Thumbnails";
      this.Size = new System.Drawing.Size(266, 312);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.Thumbnails_Paint);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Thumbnails_MouseDown);
      this.SizeChanged += new System.EventHandler(this.Thumbnails_SizeChanged);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
