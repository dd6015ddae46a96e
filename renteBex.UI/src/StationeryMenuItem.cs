/*
 * Builds and drives a two-level stationery picker menu, where each top-level item stands for one
 * Stationery and its children stand for the subtypes it offers. An item built with an empty
 * subtype is a top-level item: it titles itself with FormName and adds one child per subtype the
 * stationery reports, pre-checking whichever matches its current state. A click clears the checks
 * under the shared root, checks the chosen entry, writes the subtype onto the Stationery, makes it
 * the application's selected stationery and retitles the root. CheckCurrent does the same syncing
 * from outside, given only a stationery.
 */
using System;
using System.Windows.Forms;
using renteBex.Actions.Stationery;
using renteBex.UI.Properties;
using renteBex.Core;

namespace renteBex.UI
{
    class StationeryMenuItem : ToolStripMenuItem
    {
        /// <summary>
        /// Shared by a top-level item and all of its children, so choosing a subtype changes this
        /// same object's Subtype.
        /// </summary>
        public Stationery Stationery { get; private set; }
        /// <summary>
        /// Empty marks a top-level item; otherwise the subtype name that a click writes back to the
        /// Stationery.
        /// </summary>
        public string Subtype { get; private set; }
        
        public StationeryMenuItem(Stationery stat)
            :this(stat, "")
        {
        }

        public StationeryMenuItem(Stationery stat, string subtype)
        {
            Stationery = stat;
            Subtype = subtype;
            if (string.IsNullOrEmpty(subtype))
            {
                Text = stat.FormName;
                // Only the top-level item is checked here; children are checked by their own
                // subtype tests below.
                if (stat == Core.Application.Current.SelectedStationery)
                {
                    Checked = true;
                }
                if (stat.HasLogoOnly)
                {
                    var child = new StationeryMenuItem(stat, StationerySubtype.Logo.Name);
                    if (stat.IsLogoOnly())
                    {
                        child.Checked = true;
                    }
                    DropDownItems.Add(child);
                }
                if (stat.HasColor)
                {
                    var child = new StationeryMenuItem(stat, StationerySubtype.Color.Name);
                    if (stat.IsColor())
                    {
                        child.Checked = true;
                    }
                    DropDownItems.Add(child);
                }
                if (stat.HasBW)
                {
                    var child = new StationeryMenuItem(stat, StationerySubtype.Bw.Name);
                    if (stat.IsBw())
                    {
                        child.Checked = true;
                    }
                    DropDownItems.Add(child);
                }
            }
            else
            {
                // A child shows the subtype's display name instead of the stationery's name.
                Text = StationerySubtype.Name2DisplayName(subtype);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (string.IsNullOrEmpty(Subtype))
            {
                // A top-level item with subtype children ignores its own click, so the user must
                // pick one of the children.
                if (DropDownItems.Count == 0)
                {
                    UncheckAll();
                    Checked = true;
                    if (GetRoot() != null)
                    {
                        GetRoot().Text = Text;
                    }
                    // Clears any subtype left over from an earlier child selection.
                    Stationery.Subtype = "";
                    renteBex.Core.Application.Current.SelectedStationery = Stationery;
                }
            }
            else
            {
                UncheckAll();
                Checked = true;
                (OwnerItem as ToolStripMenuItem).Checked = true;
                Stationery.Subtype = Subtype;
                renteBex.Core.Application.Current.SelectedStationery = Stationery;
                // Any exception while retitling is discarded; the selection set above stays in
                // effect.
                try
                {
                    if (GetRoot() != null)
                    {
                        GetRoot().Text = (OwnerItem as ToolStripMenuItem).Text 
                            + " - " + Text;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// A top-level item's owner is the root; a child's owner is its top-level item, so the root
        /// is one level higher.
        /// </summary>
        private ToolStripItem GetRoot()
        {
            if (string.IsNullOrEmpty(Subtype))
            {
                return OwnerItem;
            }
            return OwnerItem.OwnerItem;
        }

        private void UncheckAll()
        {
            var root = GetRoot();
            UncheckAll(root);
        }

        /// <summary>
        /// Clears exactly two levels, the top-level items and their direct children; every
        /// drop-down entry is cast to ToolStripMenuItem.
        /// </summary>
        private static void UncheckAll(ToolStripItem root)
        {
            foreach (ToolStripMenuItem item in (root as ToolStripMenuItem).DropDownItems)
            {
                item.Checked = false;
                foreach (ToolStripMenuItem child in item.DropDownItems)
                {
                    child.Checked = false;
                }
            }
        }

        public static void CheckCurrent(Stationery stat, ToolStripItem root)
        {
            // With no stationery the root falls back to the resource title and every check is
            // cleared.
            if (stat == null)
            {
                root.Text = Resources.strStationeries;
                UncheckAll(root);
                return;
            }
            foreach (StationeryMenuItem item in (root as ToolStripMenuItem).DropDownItems)
            {
                item.Checked = (item.Stationery == stat);
                if (item.Checked)
                {
                    root.Text = item.Stationery.FormName; 
                }
                foreach (StationeryMenuItem child in item.DropDownItems)
                {
                    // The child loop runs after the parent test, so a matching child overrides the
                    // root text: a stationery named Letter with a matching child titled Color
                    // gives "Letter - Color".
                    child.Checked = (child.Stationery == stat && child.Subtype == stat.Subtype);
                    if (child.Checked)
                    {
                        root.Text = child.Stationery.FormName + " - " + child.Text;
                    }
                }
            }
        }
    }
}
