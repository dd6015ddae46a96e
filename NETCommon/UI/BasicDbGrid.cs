using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NETCommon.DataAccessLayer
{
    /// <summary>
    /// A grid over the objects of an XmlDataObjectsEx collection, bound through BindingSource
    /// (null until Init) and showing the columns of the collection's View (all public properties
    /// when it has none). Selection is read as the bound objects of the selected rows.
    /// </summary>
    public class BasicDbGrid : DataGridView
    {
        public BindingSource BindingSource { get; private set; }

        /// <summary>
        /// Builds the columns from objects.View and binds the grid to objects.
        /// </summary>
        public void Init<T>(XmlDataObjectsEx<T> objects) where T : IXmlDataObject
        {
            XmlDataObjectView view = objects.View;
            DataSource = null;
            Columns.Clear();
            AutoGenerateColumns = view == null;
            if (view != null)
            {
                foreach (XmlDataObjectViewColumn c in view.Columns)
                {
                    DataGridViewColumn col;
                    if (c.Type == DataPropertyType.Boolean)
                        col = new DataGridViewCheckBoxColumn();
                    else
                        col = new DataGridViewTextBoxColumn();
                    col.Name = c.Name;
                    col.DataPropertyName = c.Name;
                    col.HeaderText = c.Header;
                    if (c.Width > 0)
                        col.Width = c.Width;
                    Columns.Add(col);
                }
            }

            BindingSource = new BindingSource();
            BindingSource.DataSource = objects;
            DataSource = BindingSource;
        }

        /// <summary>
        /// Shows another collection with the same columns (binds with Init the first time).
        /// </summary>
        public void SetObjects<T>(XmlDataObjectsEx<T> objects) where T : IXmlDataObject
        {
            if (BindingSource == null)
            {
                Init(objects);
                return;
            }
            if (!ReferenceEquals(BindingSource.DataSource, objects))
                BindingSource.DataSource = objects;
            else
                BindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Adds item to the bound collection and makes it the current row.
        /// </summary>
        public void Add(object item)
        {
            BindingSource.Add(item);
            int idx = BindingSource.IndexOf(item);
            if (idx >= 0)
                BindingSource.Position = idx;
        }

        public int GetSelectedCount()
        {
            return SelectedRows.Count;
        }

        /// <summary>
        /// The object of the current row when it is selected, else of the first selected row;
        /// null with no selection.
        /// </summary>
        public object GetSelectedObject()
        {
            if (CurrentRow != null && CurrentRow.Selected)
                return CurrentRow.DataBoundItem;
            object[] selected = GetSelectedObjects();
            return selected.Length > 0 ? selected[0] : null;
        }

        /// <summary>
        /// The objects of the selected rows in row order, as a copy that stays valid while they
        /// are removed.
        /// </summary>
        public object[] GetSelectedObjects()
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in SelectedRows)
                rows.Add(row);
            rows.Sort(delegate(DataGridViewRow a, DataGridViewRow b) { return a.Index.CompareTo(b.Index); });
            List<object> result = new List<object>();
            foreach (DataGridViewRow row in rows)
            {
                if (row.DataBoundItem != null)
                    result.Add(row.DataBoundItem);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Shows the changed values of item (after editing it outside the grid).
        /// </summary>
        public void RefreshCurrentItem(object item)
        {
            if (BindingSource == null)
                return;
            int idx = BindingSource.IndexOf(item);
            if (idx >= 0)
                BindingSource.ResetItem(idx);
            Invalidate();
        }

        /// <summary>
        /// Removes the current row's object from the bound collection.
        /// </summary>
        public void RemoveCurrent()
        {
            if (BindingSource == null || BindingSource.Current == null)
                return;
            BindingSource.RemoveCurrent();
        }
    }
}
