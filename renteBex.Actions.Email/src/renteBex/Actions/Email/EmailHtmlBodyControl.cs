using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace renteBex.Actions.Email
{
    /// <summary>
    /// Editor of an HTML body or signature: the HTML is edited as text. Variables picked in the
    /// editor form are put in at the caret.
    /// </summary>
    public class EmailHtmlBodyControl : UserControl
    {
        private readonly TextBox editor = new TextBox();

        public EmailHtmlBodyControl()
        {
            editor.Multiline = true;
            editor.AcceptsReturn = true;
            editor.AcceptsTab = true;
            editor.ScrollBars = ScrollBars.Both;
            editor.WordWrap = false;
            editor.Font = new Font(FontFamily.GenericMonospace, 9f);
            editor.Dock = DockStyle.Fill;
            Controls.Add(editor);
        }

        /// <summary>The HTML being edited.</summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return editor.Text; }
            set { editor.Text = value ?? ""; }
        }

        /// <summary>Puts text at the caret, in place of the selection.</summary>
        public void AddTextToCurrentPosition(string text)
        {
            editor.SelectedText = text;
            editor.Focus();
        }
    }
}
