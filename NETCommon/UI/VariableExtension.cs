using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace NETCommon
{
    /// <summary>
    /// The chosen variable, as it goes into the text: Separator + name + Separator. A handler may
    /// change Value, or set Cancel to put it somewhere else itself.
    /// </summary>
    public class VariableExtensionEventArgs : EventArgs
    {
        public VariableExtensionEventArgs(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Handlers set Variables to names offered after the fixed ones (null: none).
    /// </summary>
    public class CustomVariablesEventArgs : EventArgs
    {
        public string[] Variables { get; set; }
    }

    /// <summary>
    /// Ties a button to a text box: the button opens a menu of the variable names, and the chosen
    /// one is written into the text box at the caret (replacing any selected text) as
    /// VariableSeparator + name + VariableSeparator, e.g. "%DATE%".
    /// </summary>
    public class VariableExtension : Component
    {
        private Button button;
        private readonly ContextMenuStrip menu;

        public event EventHandler<VariableExtensionEventArgs> VariableSelected;

        /// <summary>
        /// Raised each time the menu opens, so the names offered are current.
        /// </summary>
        public event EventHandler<CustomVariablesEventArgs> AddingCustomVariables;

        public VariableExtension()
        {
            Variables = new string[0];
            VariableSeparator = '%';
            menu = new ContextMenuStrip();
            menu.Opening += new CancelEventHandler(menu_Opening);
        }

        /// <summary>
        /// The button that opens the menu; the menu is also its ContextMenuStrip.
        /// </summary>
        public Button Button
        {
            get { return button; }
            set
            {
                if (button != null)
                {
                    button.Click -= new EventHandler(button_Click);
                    if (button.ContextMenuStrip == menu)
                        button.ContextMenuStrip = null;
                }
                button = value;
                if (button != null)
                {
                    button.Click += new EventHandler(button_Click);
                    button.ContextMenuStrip = menu;
                }
            }
        }

        public TextBox TextBox { get; set; }

        public string[] Variables { get; set; }

        public char VariableSeparator { get; set; }

        private void button_Click(object sender, EventArgs e)
        {
            menu.Show(button, 0, button.Height);
        }

        private void menu_Opening(object sender, CancelEventArgs e)
        {
            menu.Items.Clear();
            if (Variables != null)
            {
                foreach (string name in Variables)
                    AddItem(name);
            }

            CustomVariablesEventArgs args = new CustomVariablesEventArgs();
            EventHandler<CustomVariablesEventArgs> handler = AddingCustomVariables;
            if (handler != null)
                handler(this, args);
            if (args.Variables != null && args.Variables.Length > 0)
            {
                if (menu.Items.Count > 0)
                    menu.Items.Add(new ToolStripSeparator());
                foreach (string name in args.Variables)
                    AddItem(name);
            }
            e.Cancel = menu.Items.Count == 0;
        }

        private void AddItem(string name)
        {
            if (string.IsNullOrEmpty(name))
                return;
            ToolStripMenuItem item = new ToolStripMenuItem(name);
            item.Click += delegate(object sender, EventArgs e) { Select(name); };
            menu.Items.Add(item);
        }

        private void Select(string name)
        {
            VariableExtensionEventArgs args = new VariableExtensionEventArgs(VariableSeparator + name + VariableSeparator);
            EventHandler<VariableExtensionEventArgs> handler = VariableSelected;
            if (handler != null)
                handler(this, args);
            if (args.Cancel || TextBox == null)
                return;

            string text = TextBox.Text ?? "";
            int start = Math.Min(Math.Max(TextBox.SelectionStart, 0), text.Length);
            int length = Math.Min(Math.Max(TextBox.SelectionLength, 0), text.Length - start);
            string value = args.Value ?? "";
            TextBox.Text = text.Substring(0, start) + value + text.Substring(start + length);
            TextBox.SelectionStart = start + value.Length;
            TextBox.SelectionLength = 0;
            TextBox.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Button = null;
                menu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
