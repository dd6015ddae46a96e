// Stand-in for SpiceLogic.WinHTMLEditor's HTMLEditor (a commercial WYSIWYG HTML editor control): here the HTML
// is edited as plain text in a multi-line text box. Only the members the PDFmdx template editor calls.
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SpiceLogic.WinHTMLEditor
{
    public delegate void HtmlChangedEventHandler(object sender, HtmlChangedEventArgs e);

    public class HtmlChangedEventArgs : EventArgs
    {
    }

    public class HTMLEditor : UserControl
    {
        private readonly TextBox textBox = new TextBox();
        private bool setting;

        /// <summary>Raised when the HTML changes, by typing or by InsertText; not when DocumentHtml is set.</summary>
        public event HtmlChangedEventHandler HtmlChanged;

        public HTMLEditor()
        {
            textBox.Multiline = true;
            textBox.AcceptsReturn = true;
            textBox.AcceptsTab = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.Dock = DockStyle.Fill;
            textBox.TextChanged += delegate
            {
                if (!setting && HtmlChanged != null)
                    HtmlChanged(this, new HtmlChangedEventArgs());
            };
            Controls.Add(textBox);
        }

        /// <summary>The whole HTML document as text (null reads back as "").</summary>
        public string DocumentHtml
        {
            get { return textBox.Text; }
            set
            {
                setting = true;
                try { textBox.Text = value ?? ""; }
                finally { setting = false; }
            }
        }

        /// <summary>
        /// The text of the document's body: tags dropped (line breaks, paragraphs and block ends
        /// become new lines), entities decoded.
        /// </summary>
        public string GetBodyText()
        {
            string html = textBox.Text;
            Match body = Regex.Match(html, @"<body[^>]*>(.*?)(</body>|$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (body.Success)
                html = body.Groups[1].Value;
            html = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            html = Regex.Replace(html, @"[\r\n]+", " ");
            html = Regex.Replace(html, @"<br\s*/?>", "\r\n", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"</(p|div|h[1-6]|li|tr)\s*>", "\r\n", RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"<[^>]*>", "");
            return WebUtility.HtmlDecode(html).Trim();
        }

        /// <summary>Puts the text (HTML-encoded) in place of the selection, at the caret.</summary>
        public void InsertText(string text)
        {
            textBox.SelectedText = WebUtility.HtmlEncode(text ?? "");
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            textBox.Focus();
        }
    }
}
