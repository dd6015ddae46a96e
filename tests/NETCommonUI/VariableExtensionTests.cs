/*
 * Drives VariableExtension, which links a button's context menu of variable names to a text box.
 * Choosing a name writes it, wrapped in the separator character, over the current selection. The
 * tests check the inserted text and caret, the separator line between fixed and custom names, and
 * that a canceled VariableSelected leaves the text box as it was.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NETCommon;
using Xunit;

namespace renteBex.Tests.NETCommonUI
{
    public class VariableExtensionTests
    {
        /// <summary>
        /// Clicking the button fills its context menu; item texts come back with separators as "-"
        /// so whole menus can be compared as arrays.
        /// </summary>
        private static List<string> OpenMenu(Button button)
        {
            button.PerformClick();
            List<string> names = new List<string>();
            foreach (ToolStripItem item in button.ContextMenuStrip.Items)
                names.Add(item is ToolStripSeparator ? "-" : item.Text);
            return names;
        }

        /// <summary>
        /// Clicks the first menu item with that text and throws when none matches, so a missing
        /// name fails the test.
        /// </summary>
        private static void Choose(Button button, string name)
        {
            foreach (ToolStripItem item in button.ContextMenuStrip.Items)
            {
                if (item.Text == name)
                {
                    item.PerformClick();
                    return;
                }
            }
            throw new InvalidOperationException("no menu item " + name);
        }

        [Fact]
        public void ChosenVariableReplacesSelectionAtCaret()
        {
            FormsThread.Run(delegate()
            {
                TextBox txt = new TextBox();
                Button btn = new Button();
                using (Form form = FormsThread.Show(txt, btn))
                using (VariableExtension ve = new VariableExtension())
                {
                    ve.Button = btn;
                    ve.TextBox = txt;
                    ve.Variables = new string[] { "DATE", "TIME" };
                    ve.VariableSeparator = '%';

                    txt.Text = "report-XX.pdf";
                    // Selects "XX"; after %TIME% (6 characters) is inserted at 7, the caret sits
                    // at 7 + 6 = 13, just after the inserted text.
                    txt.SelectionStart = 7;
                    txt.SelectionLength = 2;
                    OpenMenu(btn);
                    Choose(btn, "TIME");

                    Assert.Equal("report-%TIME%.pdf", txt.Text);
                    Assert.Equal(13, txt.SelectionStart);
                }
            });
        }

        [Fact]
        public void CustomVariablesFollowFixedOnesAndCancelLeavesTextBox()
        {
            FormsThread.Run(delegate()
            {
                TextBox txt = new TextBox();
                Button btn = new Button();
                using (Form form = FormsThread.Show(txt, btn))
                using (VariableExtension ve = new VariableExtension())
                {
                    ve.Button = btn;
                    ve.TextBox = txt;
                    ve.Variables = new string[] { "DATE" };
                    ve.VariableSeparator = '$';
                    string[] extra = null;
                    // The handler reads extra each time the menu opens, so changing it changes the
                    // next menu; while it is null no custom names are added.
                    ve.AddingCustomVariables += delegate(object s, CustomVariablesEventArgs e) { e.Variables = extra; };
                    string seen = null;
                    ve.VariableSelected += delegate(object s, VariableExtensionEventArgs e)
                    {
                        // e.Value already holds the name wrapped in the separator, and setting
                        // Cancel keeps it out of the text box.
                        seen = e.Value;
                        e.Cancel = true;
                    };

                    // Names are asked for each time the menu opens.
                    Assert.Equal(new string[] { "DATE" }, OpenMenu(btn).ToArray());
                    extra = new string[] { "INVOICE_NO" };
                    Assert.Equal(new string[] { "DATE", "-", "INVOICE_NO" }, OpenMenu(btn).ToArray());

                    txt.Text = "abc";
                    txt.SelectionStart = 1;
                    // The menu built by the last OpenMenu still holds INVOICE_NO, so it can be
                    // chosen without opening the menu again.
                    Choose(btn, "INVOICE_NO");
                    Assert.Equal("$INVOICE_NO$", seen);
                    Assert.Equal("abc", txt.Text);
                }
            });
        }
    }
}
