/*
 * Drives BasicDbGrid on an STA thread inside a shown form, bound to an XmlDataObjectsEx collection
 * whose View defines the columns. The tests check that Init builds columns and rows from that view
 * and that selected objects come back in row order. They also check that removals through the grid
 * or its BindingSource reach the collection's overridden Remove methods, and that changes made
 * directly to the collection show up in the grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using NETCommon.DataAccessLayer;
using Xunit;

namespace renteBex.Tests.NETCommonUI
{
    public class BasicDbGridTests
    {
        /// <summary>
        /// Reading and writing do nothing because these tests never serialize entries; the grid
        /// only uses the Name and Enabled properties.
        /// </summary>
        public class Entry : XmlDataObject
        {
            public Entry(string name) { Name = name; Enabled = true; }
            public string Name { get; set; }
            public bool Enabled { get; set; }
            public override void ReadFromXml(XmlElement el) { }
            public override void WriteToXml(XmlWriter writer, bool writeElement) { }
        }

        public class Entries : XmlDataObjectsEx<Entry>
        {
            /// <summary>
            /// Records each entry taken out through Remove or RemoveAt, so a test can tell the
            /// removal went through the collection and not only through the grid's view.
            /// </summary>
            public List<Entry> Removed = new List<Entry>();
            protected override string ElementName { get { return "entry"; } }
            protected override string CollectionName { get { return "entries"; } }
            public override Entry CreateElement() { return new Entry(""); }

            /// <summary>
            /// The Boolean column becomes a check box column in the grid and the other one a text
            /// box column, each named after its property.
            /// </summary>
            public override XmlDataObjectView View
            {
                get
                {
                    return new XmlDataObjectView(
                        new XmlDataObjectViewColumn("Enabled", "", 20, DataPropertyType.Boolean),
                        new XmlDataObjectViewColumn("Name", "Name", 150));
                }
            }

            // like FileQueue: removing from the list has a side effect
            public override bool Remove(Entry item)
            {
                Removed.Add(item);
                return base.Remove(item);
            }

            public override void RemoveAt(int index)
            {
                // The item is recorded before base.RemoveAt, because afterwards the index no
                // longer refers to it.
                Removed.Add(this[index]);
                base.RemoveAt(index);
            }
        }

        private static Entries Make(params string[] names)
        {
            Entries list = new Entries();
            foreach (string n in names)
                list.Add(new Entry(n));
            return list;
        }

        /// <summary>
        /// Full-row selection lets a test select rows by setting Rows[i].Selected, and with no
        /// new-row line Rows.Count equals the number of objects.
        /// </summary>
        private static BasicDbGrid NewGrid()
        {
            BasicDbGrid grid = new BasicDbGrid();
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AllowUserToAddRows = false;
            grid.Height = 150;
            return grid;
        }

        [Fact]
        public void ColumnsFollowTheCollectionsView()
        {
            FormsThread.Run(delegate()
            {
                BasicDbGrid grid = NewGrid();
                using (Form form = FormsThread.Show(grid))
                {
                    // Before Init the grid has no BindingSource.
                    Assert.Null(grid.BindingSource);
                    Entries list = Make("a", "b");
                    grid.Init(list);

                    Assert.Same(list, grid.BindingSource.DataSource);
                    Assert.Equal(2, grid.Columns.Count);
                    Assert.IsType<DataGridViewCheckBoxColumn>(grid.Columns["Enabled"]);
                    Assert.IsType<DataGridViewTextBoxColumn>(grid.Columns["Name"]);
                    Assert.Equal(2, grid.Rows.Count);
                    Assert.Equal("b", grid.Rows[1].Cells["Name"].Value);
                }
            });
        }

        [Fact]
        public void SelectedObjectsComeInRowOrderAndCanBeRemovedFromTheList()
        {
            FormsThread.Run(delegate()
            {
                BasicDbGrid grid = NewGrid();
                using (Form form = FormsThread.Show(grid))
                {
                    Entries list = Make("a", "b", "c", "d");
                    grid.Init(list);
                    // Clearing first leaves only the two rows selected below, whatever row the
                    // grid selected when it was bound.
                    grid.ClearSelection();
                    grid.Rows[3].Selected = true;
                    grid.Rows[1].Selected = true;

                    Assert.Equal(2, grid.GetSelectedCount());
                    object[] selected = grid.GetSelectedObjects();
                    // The rows were selected as 3 then 1, but the objects come back in row order:
                    // b before d.
                    Assert.Equal(new object[] { list[1], list[3] }, selected);

                    // as QueueForm deletes: each selected object through the BindingSource
                    foreach (Entry e in selected)
                        grid.BindingSource.Remove(e);
                    // Each removal went through the collection's Remove override, and the grid
                    // dropped both rows.
                    Assert.Equal(new string[] { "a", "c" }, Array.ConvertAll(list.ToArray(), x => x.Name));
                    Assert.Equal(2, list.Removed.Count);
                    Assert.Equal(2, grid.Rows.Count);
                }
            });
        }

        [Fact]
        public void AddMakesTheNewObjectCurrentAndRemoveCurrentTakesItOut()
        {
            FormsThread.Run(delegate()
            {
                BasicDbGrid grid = NewGrid();
                using (Form form = FormsThread.Show(grid))
                {
                    Entries list = Make("a", "b");
                    grid.Init(list);
                    Entry added = new Entry("new");
                    // Add appends to the list and makes the new object current, so RemoveCurrent
                    // then takes out exactly that object.
                    grid.Add(added);

                    Assert.Equal(3, list.Count);
                    Assert.Same(added, grid.GetSelectedObject());
                    grid.RemoveCurrent();
                    Assert.Equal(new string[] { "a", "b" }, Array.ConvertAll(list.ToArray(), x => x.Name));
                    Assert.Equal(new Entry[] { added }, list.Removed.ToArray());
                }
            });
        }

        [Fact]
        public void GridFollowsChangesMadeDirectlyToTheList()
        {
            FormsThread.Run(delegate()
            {
                BasicDbGrid grid = NewGrid();
                using (Form form = FormsThread.Show(grid))
                {
                    Entries list = Make("a");
                    grid.Init(list);
                    // An object added straight to the list shows up as a row and in the
                    // BindingSource, and Clear empties the grid.
                    list.Add(new Entry("b"));
                    Assert.Equal(2, grid.Rows.Count);
                    Assert.Equal(1, grid.BindingSource.IndexOf(list[1]));
                    list.Clear();
                    Assert.Equal(0, grid.Rows.Count);
                }
            });
        }
    }
}
