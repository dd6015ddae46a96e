/*
 * Wraps an action in a tree node, copying its name, description and enabled flag into the node's
 * text, tooltip and check box.
 */
using System;
using System.Windows.Forms;
using renteBex.Actions;

namespace renteBex.Core.UI
{
    public class ActionNode : TreeNode
    {
        public IAction Action { get; private set; }

        protected ActionNode() : base() { }

        public ActionNode(IAction action)
            : this()
        {
            this.Action = action;
            this.Text = action.Name;
            this.ToolTipText = action.Description;
            this.Checked = action.Enabled;
            // A non-empty display name replaces the name as node text.
            if (!String.IsNullOrEmpty(action.DisplayName))
            {
                this.Text = action.DisplayName;
            }
        }
    }
}
