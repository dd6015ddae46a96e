using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MivoVik
{
    /// <summary>
    /// Editor of an e-mail body, HTML or plain text (the HTML is edited as text). A tool bar offers
    /// Save and Close, which are raised to the host as HtmlBodyEvent, and the %...% placeholders,
    /// which are put in at the caret. IsDirty is set by every edit and cleared by IsSaved.
    /// </summary>
    public class HtmlEmailBody : UserControl
    {
        public enum bodyTextFormat { html, plain }

        public delegate void HtmlBodyEventHandler(object sender, HtmlBodyEventArgs args);
        public event HtmlBodyEventHandler HtmlBodyEvent;

        private readonly TextBox editor = new TextBox();
        private readonly ToolStrip toolBar = new ToolStrip();
        private readonly ToolStripButton btSave = new ToolStripButton();
        private readonly ToolStripButton btClose = new ToolStripButton();
        private readonly ToolStripDropDownButton btTemplates = new ToolStripDropDownButton();
        private bodyTextFormat bodyFormat = bodyTextFormat.html;
        private bool isDirty;
        private bool loading;
        private string pathImages = "";

        public HtmlEmailBody()
        {
            btSave.Text = "Save";
            btSave.Image = ResourceEMailCtrl.disk_blue;
            btSave.Click += delegate { RaiseEvent(HtmlBodyEventArgs.EventType.save); };
            btClose.Text = "Close";
            btClose.Image = ResourceEMailCtrl.close;
            btClose.Click += delegate { RaiseEvent(HtmlBodyEventArgs.EventType.close); };
            btTemplates.Text = "Placeholders";
            btTemplates.Image = ResourceEMailCtrl.prc;
            foreach (string t in new string[] { "%DATE%", "%TIME%", "%WSNAME%", "%USERNAME%", "%ATTNAME%", "%ATTCOUNT%" })
            {
                btTemplates.DropDownItems.Add(t, null, delegate(object s, EventArgs e)
                {
                    editor.SelectedText = ((ToolStripItem)s).Text;
                    editor.Focus();
                });
            }
            toolBar.Items.AddRange(new ToolStripItem[] { btSave, btClose, btTemplates });
            toolBar.Dock = DockStyle.Top;

            editor.Multiline = true;
            editor.AcceptsReturn = true;
            editor.AcceptsTab = true;
            editor.ScrollBars = ScrollBars.Both;
            editor.WordWrap = false;
            editor.Dock = DockStyle.Fill;
            editor.TextChanged += delegate { if (!loading) isDirty = true; };
            editor.Enter += delegate { OnEnter(EventArgs.Empty); };

            Controls.Add(editor);
            Controls.Add(toolBar);
        }

        private void RaiseEvent(HtmlBodyEventArgs.EventType type)
        {
            if (HtmlBodyEvent != null)
                HtmlBodyEvent(this, new HtmlBodyEventArgs(type));
        }

        /// <summary>Whether BodyText is HTML or plain text.</summary>
        public bodyTextFormat BodyFormat
        {
            get { return bodyFormat; }
            set { bodyFormat = value; }
        }

        /// <summary>The body being edited. Setting it does not make the editor dirty.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string BodyText
        {
            get { return editor.Text; }
            set
            {
                loading = true;
                editor.Text = value ?? "";
                loading = false;
            }
        }

        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        /// <summary>Set when the host has stored the text: the editor is no longer dirty.</summary>
        public bool IsSaved
        {
            get { return !isDirty; }
            set { if (value) isDirty = false; }
        }

        /// <summary>Folder for the images of the body.</summary>
        public string PathImages
        {
            get { return pathImages; }
            set { pathImages = value ?? ""; }
        }

        public bool ShowClose
        {
            get { return btClose.Available; }
            set { btClose.Available = value; }
        }

        public bool ShowSave
        {
            get { return btSave.Available; }
            set { btSave.Available = value; }
        }

        public bool ShowTemplates
        {
            get { return btTemplates.Available; }
            set { btTemplates.Available = value; }
        }
    }
}
