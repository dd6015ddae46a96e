/*
 * Drives ActionSettingsControl against ActionCollections built from the engine's plug-ins. Each
 * test shows the control, finds its tree and buttons by name, and clicks them. Message boxes and
 * the add dialog are answered by Dialogs handlers. After each step the test checks that the
 * collection's order, the tree's nodes, the selection and the button states match. The tests share
 * the engine collection because the actions come from Application.Current.ActionManager.
 */
using System.Linq;
using System.Windows.Forms;
using renteBex.Actions;
using renteBex.Core;
using renteBex.Core.UI;
using renteBex.Tests.Core;
using renteBex.Tests.NETCommonUI;
using Xunit;
using Application = renteBex.Core.Application;

namespace renteBex.Tests.CoreUI
{
    /// <summary>
    /// The action list editor of the watched folders and the client: the tree and the collection it edits
    /// stay in step through add, remove and reorder, and the buttons follow the selection.
    /// </summary>
    [Collection(CoreFixture.Name)]
    public class ActionSettingsControlTests
    {
        /// <summary>
        /// The fixture parameter ties the class to CoreFixture, so the engine is initialised before
        /// the tests use Application.Current. The body needs nothing from it.
        /// </summary>
        public ActionSettingsControlTests(CoreFixture fx)
        {
        }

        /// <summary>
        /// Each step is a new instance made from the plug-in's name and switched on. Lowercase
        /// names such as "security" come back with display names such as "Security", as the asserts
        /// show.
        /// </summary>
        static ActionCollection NewActions(params string[] names)
        {
            ActionCollection actions = new ActionCollection();
            foreach (string name in names)
            {
                IAction act = Application.Current.ActionManager.CreateInstanceOf(name);
                act.Enabled = true;
                actions.Add(act);
            }
            return actions;
        }

        static ActionSettingsControl NewControl()
        {
            ActionSettingsControl ctl = new ActionSettingsControl();
            // Default actions are turned off so the tree shows only the collection the test
            // assigns.
            ctl.LoadDefaultActions = false;
            ctl.Size = new System.Drawing.Size(600, 380);
            return ctl;
        }

        static string[] Names(ActionCollection actions)
        {
            return actions.Select(a => a.Name).ToArray();
        }

        static string[] NodeNames(TreeView tree)
        {
            return tree.Nodes.Cast<ActionNode>().Select(n => n.Action.Name).ToArray();
        }

        [Fact]
        public void MoveUpAndDownReorderTheListAndItsTree()
        {
            FormsThread.Run(delegate
            {
                ActionSettingsControl ctl = NewControl();
                using (Form form = FormsThread.Show(ctl))
                {
                    ActionCollection actions = NewActions("security", "run", "saveas");
                    // Assigning Actions fills the tree and selects its first node, which the next
                    // asserts rely on.
                    ctl.Actions = actions;
                    TreeView tree = Dialogs.Find<TreeView>(ctl, "treeActions");
                    Button up = Dialogs.Find<Button>(ctl, "btnMoveUp");
                    Button down = Dialogs.Find<Button>(ctl, "btnMoveDown");

                    // The first step is selected: it cannot go further up.
                    Assert.Same(tree.Nodes[0], tree.SelectedNode);
                    Assert.False(up.Enabled);
                    Assert.True(down.Enabled);

                    tree.SelectedNode = tree.Nodes[1];
                    // Moving Security up from index 1 turns Security, Run, SaveAs into Run,
                    // Security, SaveAs, and the moved node keeps the selection.
                    up.PerformClick();
                    Assert.Equal(new[] { "Run", "Security", "SaveAs" }, Names(actions));
                    Assert.Equal(Names(actions), NodeNames(tree));
                    Assert.Equal(0, tree.SelectedNode.Index);
                    Assert.False(up.Enabled);

                    // Security is now at index 0 with the selection, so two clicks move it down to
                    // index 2.
                    down.PerformClick();
                    down.PerformClick();
                    Assert.Equal(new[] { "Security", "SaveAs", "Run" }, Names(actions));
                    Assert.Equal(Names(actions), NodeNames(tree));
                    // The moved step stays selected, now the last one: down is off, up is on.
                    Assert.Equal(2, tree.SelectedNode.Index);
                    // Assert.Same checks that the node wraps the very instance held in the
                    // collection, not a copy.
                    Assert.Same(actions[2], ((ActionNode)tree.SelectedNode).Action);
                    Assert.False(down.Enabled);
                    Assert.True(up.Enabled);
                }
            });
        }

        [Fact]
        public void RemoveAsksFirstAndOnlyYesRemovesTheStep()
        {
            FormsThread.Run(delegate
            {
                ActionSettingsControl ctl = NewControl();
                using (Form form = FormsThread.Show(ctl))
                {
                    ActionCollection actions = NewActions("security", "run");
                    ctl.Actions = actions;
                    TreeView tree = Dialogs.Find<TreeView>(ctl, "treeActions");
                    Button remove = Dialogs.Find<Button>(ctl, "btnRemove");
                    tree.SelectedNode = tree.Nodes[1];

                    // The handler answers the confirmation with No. Texts records exactly one box,
                    // and both the list and the tree keep two entries.
                    using (Dialogs boxes = new Dialogs(box => Dialogs.Click(box, "No")))
                    {
                        remove.PerformClick();
                        Assert.Single(boxes.Texts);
                    }
                    Assert.Equal(2, actions.Count);
                    Assert.Equal(2, tree.Nodes.Count);

                    using (Dialogs boxes = new Dialogs(box => Dialogs.Click(box, "Yes")))
                        remove.PerformClick();
                    Assert.Equal(new[] { "Security" }, Names(actions));
                    Assert.Equal(new[] { "Security" }, NodeNames(tree));
                }
            });
        }

        [Fact]
        public void AddOffersThePlugInsWithoutStationeryAndAppendsTheChosenOne()
        {
            // This is a precondition: the Stationery plug-in exists, so its absence from the
            // offered list can only come from IgnoreStationeryAction.
            Assert.NotNull(Application.Current.ActionManager.FindByName("stationery"));
            FormsThread.Run(delegate
            {
                ActionSettingsControl ctl = NewControl();
                ctl.IgnoreStationeryAction = true;
                using (Form form = FormsThread.Show(ctl))
                {
                    ActionCollection actions = NewActions("security");
                    ctl.Actions = actions;
                    TreeView tree = Dialogs.Find<TreeView>(ctl, "treeActions");
                    string[] offered = null;

                    using (Dialogs dialogs = new Dialogs(delegate(Form dlg)
                    {
                        // The handler records every offered plug-in by its Tag name, selects Run
                        // and confirms with OK.
                        ListView list = Dialogs.Find<ListView>(dlg, "listActions");
                        offered = list.Items.Cast<ListViewItem>().Select(i => (string)i.Tag).ToArray();
                        list.Items.Cast<ListViewItem>().First(i => (string)i.Tag == "Run").Selected = true;
                        Dialogs.Find<Button>(dlg, "btnOk").PerformClick();
                    }))
                    {
                        Dialogs.Find<Button>(ctl, "btnAdd").PerformClick();
                    }

                    Assert.DoesNotContain("Stationery", offered);
                    Assert.Contains("Security", offered);
                    Assert.Equal(new[] { "Security", "Run" }, Names(actions));
                    Assert.Equal(new[] { "Security", "Run" }, NodeNames(tree));
                    // The new step is appended at the end and becomes the selected node.
                    Assert.Equal(1, tree.SelectedNode.Index);
                    // A new step is another instance than the plug-in's own.
                    Assert.NotSame(Application.Current.ActionManager.FindByName("run"), actions[1]);
                }
            });
        }

        [Fact]
        public void OneAtATimeModeKeepsASingleEnabledStep()
        {
            FormsThread.Run(delegate
            {
                ActionSettingsControl ctl = NewControl();
                // ExclusiveAct puts the control in the mode where at most one step stays enabled.
                ctl.ExclusiveAct = true;
                using (Form form = FormsThread.Show(ctl))
                {
                    ActionCollection actions = NewActions("security", "run", "saveas");
                    // Security is switched off, so Run becomes the first enabled step when the
                    // collection is assigned.
                    actions[0].Enabled = false;
                    ctl.Actions = actions;
                    TreeView tree = Dialogs.Find<TreeView>(ctl, "treeActions");

                    // Run was the first checked step: it alone stays checked and enabled.
                    Assert.Equal(new[] { false, true, false }, actions.Select(a => a.Enabled).ToArray());
                    Assert.Equal(new[] { false, true, false }, tree.Nodes.Cast<TreeNode>().Select(n => n.Checked).ToArray());

                    // Checking another step unchecks and disables the rest.
                    tree.Nodes[2].Checked = true;
                    Assert.Equal(new[] { false, false, true }, actions.Select(a => a.Enabled).ToArray());
                    Assert.Equal(new[] { false, false, true }, tree.Nodes.Cast<TreeNode>().Select(n => n.Checked).ToArray());

                    // With no step checked at all, the first one is checked and enabled.
                    ActionCollection none = NewActions("security", "run");
                    foreach (IAction a in none)
                        a.Enabled = false;
                    // Assigning a new collection applies the single-step rule again, this time to
                    // a list where no step is checked.
                    ctl.Actions = none;
                    Assert.Equal(new[] { true, false }, none.Select(a => a.Enabled).ToArray());
                }
            });
        }

        [Fact]
        public void AnExtractVarsStepCannotBeRemovedNorAddedTwice()
        {
            FormsThread.Run(delegate
            {
                ActionSettingsControl ctl = NewControl();
                using (Form form = FormsThread.Show(ctl))
                {
                    ActionCollection actions = NewActions("ExtractVars", "security");
                    ctl.Actions = actions;
                    TreeView tree = Dialogs.Find<TreeView>(ctl, "treeActions");
                    // ExtractVars is selected, so Remove acts on the step it refuses to drop.
                    tree.SelectedNode = tree.Nodes[0];

                    // Remove only tells why (one OK box, no question) and keeps the step.
                    using (Dialogs boxes = new Dialogs(box => Dialogs.Click(box, "OK")))
                    {
                        Dialogs.Find<Button>(ctl, "btnRemove").PerformClick();
                        Assert.Single(boxes.Texts);
                    }
                    Assert.Equal(new[] { "ExtractVars", "Security" }, Names(actions));

                    // While the list has one, the add dialog does not offer ExtractVars again.
                    string[] offered = null;
                    using (Dialogs dialogs = new Dialogs(delegate(Form dlg)
                    {
                        offered = Dialogs.Find<ListView>(dlg, "listActions").Items.Cast<ListViewItem>().Select(i => (string)i.Tag).ToArray();
                        // Cancel closes the dialog without adding anything, so the collection
                        // keeps its two steps.
                        Dialogs.Find<Button>(dlg, "btnCancel").PerformClick();
                    }))
                    {
                        Dialogs.Find<Button>(ctl, "btnAdd").PerformClick();
                    }
                    Assert.DoesNotContain("ExtractVars", offered);
                    // This control leaves IgnoreStationeryAction unset, so Stationery is offered
                    // here, unlike in the add test above.
                    Assert.Contains("Stationery", offered);
                    Assert.Equal(2, actions.Count);
                }
            });
        }
    }
}
