/*
 * Lists MdxField items whose placement and anchor data live in MdxFieldLayout objects, fetched by
 * name from the bound MdxLayout. The control keeps no copy of that data: its edits write straight
 * into those layout objects. Callers fill Areas, then call SetAreas to bind a layout; the editor
 * afterwards reports page changes through AreaChanged and RestoreArea. A shared updating flag is
 * raised around programmatic changes to the list selection and the anchor controls, so their
 * change handlers return early. After such a change, ShowContent rebuilds the anchor panel from
 * the selected field. The mouse handlers track one drag at a time in dragIndex, dragStart and
 * dragging.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalveLia.Properties;

namespace PDFmdx
{
    /// <summary>
    /// The list of a layout's field areas beside the editor's viewer, with the anchor settings of
    /// the selected one below it. A field not yet placed on the page is dragged out of the list
    /// onto the viewer (or double-clicked) to place it: LabelMoved asks the editor to draw it.
    /// Placed fields show their colour and page; an area dropped back on the list is restored
    /// (not placed any more).
    /// </summary>
    public class AreasControl : UserControl
    {
        public delegate void RemoveAreaDelegate();
        public delegate void SetDirtyDelegate();
        /// <summary>
        /// The bool result tells Place whether the editor accepted the field. Only on true does the
        /// control select the field and raise SetDirty.
        /// </summary>
        public delegate bool LabelMovedDelegate(Point currentPoint, string area);
        public delegate void SelectAreaDelegate(string name);

        /// <summary>The selected placed area is to be removed from the page (the editor deletes its annotation and calls RestoreArea).</summary>
        public event RemoveAreaDelegate RemoveArea;
        /// <summary>
        /// Raised after anchor edits, a successful placement, or RestoreArea; AreaChanged does not
        /// raise it.
        /// </summary>
        public event SetDirtyDelegate SetDirty;
        /// <summary>A field's label was dropped at a screen point (Point.Empty: not dragged); true when the editor placed it.</summary>
        public event LabelMovedDelegate LabelMoved;
        /// <summary>The user selected a field in the list.</summary>
        public event SelectAreaDelegate SelectArea;

        /// <summary>
        /// SetAreas adds these same objects to the list box in this order, so list indices match
        /// this list until it is changed again.
        /// </summary>
        private readonly List<MdxField> areas = new List<MdxField>();
        /// <summary>
        /// Null until SetAreas binds a layout, and SetAreas accepts null. While it is null every
        /// GetLayout call returns null, no field counts as placed, and the anchor panel stays
        /// disabled.
        /// </summary>
        private MdxLayout layout;
        /// <summary>
        /// When true, the list and anchor change handlers return at once. This keeps programmatic
        /// updates from raising SelectArea or writing half-set control values back into the layout.
        /// </summary>
        private bool updating;

        private ListBox listBoxAreas;
        private Panel panelContent;
        private CheckBox checkBoxFieldAnchor;
        private CheckBox checkBoxPageAnchor;
        private TextBox textBoxAnchorText;
        private CheckBox checkBoxWild;
        private ComboBox comboBoxAnchorTo;
        private Label labelAnchored;

        /// <summary>
        /// -1 means no list item is a drag candidate; dragging becomes true only once the mouse has
        /// moved far enough.
        /// </summary>
        private int dragIndex = -1;
        private Point dragStart;
        private bool dragging;

        public AreasControl()
        {
            InitializeComponent();
            // Disables the empty anchor panel before any layout is bound.
            ClearContent();
        }

        /// <summary>The template's fields (the editor fills it before SetAreas).</summary>
        public List<MdxField> Areas
        {
            get { return areas; }
        }

        /// <summary>
        /// Shows the fields of Areas for the layout and answers the field layouts already placed
        /// on a page (page above 0 and a rectangle with a size).
        /// </summary>
        public List<MdxFieldLayout> SetAreas(MdxLayout layout)
        {
            this.layout = layout;
            List<MdxFieldLayout> placed = new List<MdxFieldLayout>();
            // Clearing and refilling the items would otherwise fire the selection handler and
            // raise SelectArea.
            updating = true;
            listBoxAreas.Items.Clear();
            foreach (MdxField f in areas)
            {
                listBoxAreas.Items.Add(f);
                // A field with no entry in the layout is still listed, but it is never reported as
                // placed.
                MdxFieldLayout fl = layout == null ? null : layout.GetArea(f.Name);
                if (IsPlaced(fl))
                    placed.Add(fl);
            }
            updating = false;
            // Items.Clear dropped the selection, so the anchor panel is rebuilt, which leaves it
            // disabled.
            ShowContent();
            return placed;
        }

        private static bool IsPlaced(MdxFieldLayout fl)
        {
            // A layout on page 2 with a 50 by 20 rectangle is placed; page 0, or a rectangle with
            // zero width or height, is not.
            return fl != null && fl.Page > 0 && fl.Rect.Width > 0f && fl.Rect.Height > 0f;
        }

        /// <summary>The colour of a field's area on the page.</summary>
        public Color GetColor(bool sliding)
        {
            // Sliding fields are light green and all others yellow; DrawItem uses this for the
            // list swatches.
            return sliding ? Color.LightGreen : Color.Yellow;
        }

        /// <summary>No field selected: the anchor settings are empty and disabled.</summary>
        public void ClearContent()
        {
            updating = true;
            // Because updating is set, clearing the selection here does not tell the editor
            // through SelectArea.
            listBoxAreas.SelectedIndex = -1;
            updating = false;
            ShowContent();
        }

        /// <summary>Selects the field of that name in the list ("" or an unknown name: none); raises no event.</summary>
        public void SelectAnnotation(string name)
        {
            updating = true;
            listBoxAreas.SelectedIndex = -1;
            // The first item whose name matches wins. An empty or unknown name leaves the
            // selection cleared.
            for (int i = 0; i < listBoxAreas.Items.Count; i++)
            {
                if (((MdxField)listBoxAreas.Items[i]).Name == name)
                {
                    listBoxAreas.SelectedIndex = i;
                    break;
                }
            }
            updating = false;
            ShowContent();
        }

        /// <summary>An area was drawn, moved or resized: rectangle in inches, page 1-based, page size in mm.</summary>
        public void AreaChanged(string name, RectangleF rect, int page, SizeF pageSize)
        {
            // A name with no layout entry, or no bound layout, is ignored.
            MdxFieldLayout fl = GetLayout(name);
            if (fl == null)
                return;
            // Neither SetDirty nor ShowContent is called here; only the list is redrawn, which
            // updates the page number and swatch.
            fl.Rect = rect;
            fl.Page = page;
            fl.PageSize = pageSize;
            listBoxAreas.Invalidate();
        }

        /// <summary>The area is taken off the page: its field is listed as not placed again.</summary>
        public void RestoreArea(string name)
        {
            MdxFieldLayout fl = GetLayout(name);
            if (fl == null)
                return;
            // Page 0 and an empty rectangle make IsPlaced false, so the field can be dragged or
            // double-clicked onto the page again.
            fl.Rect = RectangleF.Empty;
            fl.Page = 0;
            fl.PageSize = SizeF.Empty;
            listBoxAreas.Invalidate();
            if (SetDirty != null)
                SetDirty();
        }

        /// <summary>Asks the editor to remove the selected field's area from the page; false when none is selected or it is not placed.</summary>
        public bool RemoveSelected()
        {
            MdxField f = GetSelectedArea();
            // Both checks guard the event: nothing is raised for no selection or for a field that
            // is not on a page.
            if (f == null || !IsPlaced(GetLayout(f.Name)))
                return false;
            if (RemoveArea != null)
                RemoveArea();
            return true;
        }

        public MdxField GetSelectedArea()
        {
            return listBoxAreas.SelectedItem as MdxField;
        }

        /// <summary>The layout's areas of the listed fields.</summary>
        public List<MdxFieldLayout> GetFieldLayouts()
        {
            // Fields without a layout entry are skipped, so this list can be shorter than Areas.
            List<MdxFieldLayout> list = new List<MdxFieldLayout>();
            foreach (MdxField f in areas)
            {
                MdxFieldLayout fl = GetLayout(f.Name);
                if (fl != null)
                    list.Add(fl);
            }
            return list;
        }

        private MdxFieldLayout GetLayout(string name)
        {
            return layout == null ? null : layout.GetArea(name);
        }

        #region Anchor settings

        private void ShowContent()
        {
            MdxField f = GetSelectedArea();
            MdxFieldLayout fl = f == null ? null : GetLayout(f.Name);
            updating = true;
            // The combo box is rebuilt on every call. Entry 0 is always the clear choice, so index
            // 0 means no anchor.
            comboBoxAnchorTo.Items.Clear();
            comboBoxAnchorTo.Items.Add(Resources.anchorClear);
            if (fl == null)
            {
                checkBoxFieldAnchor.Checked = false;
                checkBoxPageAnchor.Checked = false;
                textBoxAnchorText.Text = "";
                checkBoxWild.Checked = false;
                comboBoxAnchorTo.SelectedIndex = 0;
                labelAnchored.Text = "";
                panelContent.Enabled = false;
            }
            else
            {
                panelContent.Enabled = true;
                checkBoxFieldAnchor.Checked = fl.SearchAnchor;
                checkBoxPageAnchor.Checked = fl.PageAnchor;
                textBoxAnchorText.Text = fl.AnchorText;
                checkBoxWild.Checked = fl.AnchorWild;
                // fields can be anchored to a field anchor other than themselves
                List<string> anchored = new List<string>();
                // Candidates are the other fields marked as field anchors. The same pass collects
                // the fields that point at this one, for the label.
                foreach (MdxFieldLayout other in GetFieldLayouts())
                {
                    if (other != fl && other.SearchAnchor)
                        comboBoxAnchorTo.Items.Add(other.Name);
                    if (other.Anchor == fl.Name)
                        anchored.Add(other.Name);
                }
                // IndexOf gives -1 when Anchor is "" or names a field that is no longer a field
                // anchor, and Math.Max maps that to the clear entry. For example, Anchor "Total"
                // with items [clear, "Date"] selects index 0.
                comboBoxAnchorTo.SelectedIndex = Math.Max(0, comboBoxAnchorTo.Items.IndexOf(fl.Anchor));
                // A field that is itself an anchor cannot be anchored to another one. The text and
                // wildcard inputs apply only to anchors.
                comboBoxAnchorTo.Enabled = !fl.SearchAnchor && !fl.PageAnchor;
                textBoxAnchorText.Enabled = checkBoxWild.Enabled = fl.SearchAnchor || fl.PageAnchor;
                labelAnchored.Text = anchored.Count > 0 ? Resources.anchored + ": " + string.Join(", ", anchored.ToArray()) : "";
                // Trim removes the trailing space when a sliding field has nothing anchored to it.
                if (f.Sliding)
                    labelAnchored.Text = (Resources.sliding + " " + labelAnchored.Text).Trim();
            }
            updating = false;
            // The list is redrawn so its anchor icons follow the new state.
            listBoxAreas.Invalidate();
        }

        private void AnchorChanged(object sender, EventArgs e)
        {
            // ShowContent sets every anchor control in turn, and each of them fires this handler;
            // the guard stops those calls.
            if (updating)
                return;
            MdxField f = GetSelectedArea();
            MdxFieldLayout fl = f == null ? null : GetLayout(f.Name);
            if (fl == null)
                return;
            // Only turning page anchor on clears the flag on every layout, this one included. The
            // line below then sets it again for this field, so at most one layout keeps a page
            // anchor.
            if (sender == checkBoxPageAnchor && checkBoxPageAnchor.Checked)
            {
                // one page anchor a layout
                foreach (MdxFieldLayout other in GetFieldLayouts())
                    other.PageAnchor = false;
            }
            fl.SearchAnchor = checkBoxFieldAnchor.Checked;
            fl.PageAnchor = checkBoxPageAnchor.Checked;
            fl.AnchorText = textBoxAnchorText.Text;
            fl.AnchorWild = checkBoxWild.Checked;
            // The anchor-to choice is dropped when the field becomes an anchor itself, or when the
            // clear entry is selected.
            if (fl.SearchAnchor || fl.PageAnchor || comboBoxAnchorTo.SelectedIndex <= 0)
                fl.Anchor = "";
            else
                fl.Anchor = comboBoxAnchorTo.SelectedItem.ToString();
            // Once a field is not a field anchor, any field pointing at it loses that link.
            // Otherwise the combo box could no longer show the link, because IndexOf would fall
            // back to clear.
            if (!fl.SearchAnchor)
            {
                // fields anchored to it lose their anchor
                foreach (MdxFieldLayout other in GetFieldLayouts())
                    if (other.Anchor == fl.Name)
                        other.Anchor = "";
            }
            // The text box is excluded so the panel is not rebuilt on every keystroke while the
            // user types.
            if (sender != textBoxAnchorText)
                ShowContent();
            if (SetDirty != null)
                SetDirty();
        }

        #endregion

        #region List

        private void listBoxAreas_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (updating)
                return;
            ShowContent();
            MdxField f = GetSelectedArea();
            if (SelectArea != null)
                SelectArea(f == null ? "" : f.Name);
        }

        private void listBoxAreas_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // The background is drawn before the range check, so a call with no valid item still
            // paints its row.
            if (e.Index < 0 || e.Index >= listBoxAreas.Items.Count)
                return;
            MdxField f = (MdxField)listBoxAreas.Items[e.Index];
            MdxFieldLayout fl = GetLayout(f.Name);
            bool placed = IsPlaced(fl);
            // With ItemHeight 20 the swatch is a 14 by 14 square inset 3 pixels; unplaced fields
            // get only the gray outline.
            Rectangle box = new Rectangle(e.Bounds.Left + 3, e.Bounds.Top + 3, 14, e.Bounds.Height - 6);
            if (placed)
                using (Brush b = new SolidBrush(GetColor(f.Sliding)))
                    e.Graphics.FillRectangle(b, box);
            e.Graphics.DrawRectangle(Pens.Gray, box);
            int x = box.Right + 4;
            Image icon = null;
            // Only one icon is shown, in this priority: page anchor, then field anchor, then
            // anchored to another field.
            if (fl != null && fl.PageAnchor)
                icon = Resources.anchor_page;
            else if (fl != null && fl.SearchAnchor)
                icon = Resources.anchor;
            else if (fl != null && fl.Anchor.Length > 0)
                icon = Resources.anchor10;
            if (icon != null)
            {
                // The 16-pixel icon is centred vertically: (20 - 16) / 2 gives 2 pixels from the
                // row top.
                e.Graphics.DrawImage(icon, new Rectangle(x, e.Bounds.Top + (e.Bounds.Height - 16) / 2, 16, 16));
                x += 18;
            }
            // A placed field on page 3 reads "Total  (3)"; an unplaced one shows just its name.
            string text = f.Name + (placed ? "  (" + fl.Page + ")" : "");
            // Unplaced fields use gray text; a selected row always uses the highlight text brush.
            using (Brush b = new SolidBrush(placed ? e.ForeColor : SystemColors.GrayText))
                e.Graphics.DrawString(text, e.Font, (e.State & DrawItemState.Selected) != 0 ? SystemBrushes.HighlightText : b, x, e.Bounds.Top + 2);
            e.DrawFocusRectangle();
        }

        private void listBoxAreas_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-button press, or a press on empty space where IndexFromPoint finds no item,
            // gives -1, and no drag can start.
            dragIndex = e.Button == MouseButtons.Left ? listBoxAreas.IndexFromPoint(e.Location) : -1;
            dragStart = e.Location;
            dragging = false;
        }

        private void listBoxAreas_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragIndex < 0 || (e.Button & MouseButtons.Left) == 0)
                return;
            // A drag starts only after moving more than 4 pixels on either axis. For example,
            // going from (10,10) to (15,11) moves 5 pixels in X, so dragging begins.
            if (!dragging && (Math.Abs(e.X - dragStart.X) > 4 || Math.Abs(e.Y - dragStart.Y) > 4))
                dragging = true;
            if (dragging)
                listBoxAreas.Cursor = ClientRectangle.Contains(PointToClient(Cursor.Position)) ? Cursors.No : Cursors.Cross;
        }

        private void listBoxAreas_MouseUp(object sender, MouseEventArgs e)
        {
            // The drag state is copied and reset before Place runs, so no stale drag survives
            // whatever the editor does.
            int index = dragIndex;
            bool dropped = dragging;
            dragIndex = -1;
            dragging = false;
            listBoxAreas.Cursor = Cursors.Default;
            if (dropped && index >= 0 && index < listBoxAreas.Items.Count)
            {
                Point screen = listBoxAreas.PointToScreen(e.Location);
                // e.Location is relative to the list box, so it is converted to screen coordinates
                // and tested against this control's screen rectangle; only drops outside are
                // placed.
                if (!RectangleToScreen(ClientRectangle).Contains(screen))
                    Place(index, screen);
            }
        }

        private void listBoxAreas_DoubleClick(object sender, EventArgs e)
        {
            int index = listBoxAreas.SelectedIndex;
            // Point.Empty marks a placement that was not dragged.
            if (index >= 0)
                Place(index, Point.Empty);
        }

        /// <summary>Hands a not yet placed field to the editor to draw at the point.</summary>
        private void Place(int index, Point screen)
        {
            MdxField f = (MdxField)listBoxAreas.Items[index];
            // Already placed fields, and the case with no subscriber, do nothing.
            if (IsPlaced(GetLayout(f.Name)) || LabelMoved == null)
                return;
            if (LabelMoved(screen, f.Name))
            {
                // SelectAnnotation selects the new field without raising SelectArea and refreshes
                // the panel, which is now enabled if the field has a layout.
                SelectAnnotation(f.Name);
                if (SetDirty != null)
                    SetDirty();
            }
        }

        #endregion

        /// <summary>
        /// All anchor inputs share AnchorChanged. The list is owner-drawn with fixed 20-pixel rows,
        /// which DrawItem's swatch and icon geometry rely on.
        /// </summary>
        private void InitializeComponent()
        {
            listBoxAreas = new ListBox();
            panelContent = new Panel();
            checkBoxFieldAnchor = new CheckBox();
            checkBoxPageAnchor = new CheckBox();
            textBoxAnchorText = new TextBox();
            checkBoxWild = new CheckBox();
            comboBoxAnchorTo = new ComboBox();
            labelAnchored = new Label();
            var labelText = new Label();
            var labelAnchorTo = new Label();
            panelContent.SuspendLayout();
            SuspendLayout();
            listBoxAreas.Dock = DockStyle.Fill;
            listBoxAreas.BorderStyle = BorderStyle.None;
            listBoxAreas.DrawMode = DrawMode.OwnerDrawFixed;
            listBoxAreas.ItemHeight = 20;
            listBoxAreas.IntegralHeight = false;
            listBoxAreas.DrawItem += listBoxAreas_DrawItem;
            listBoxAreas.SelectedIndexChanged += listBoxAreas_SelectedIndexChanged;
            listBoxAreas.MouseDown += listBoxAreas_MouseDown;
            listBoxAreas.MouseMove += listBoxAreas_MouseMove;
            listBoxAreas.MouseUp += listBoxAreas_MouseUp;
            listBoxAreas.DoubleClick += listBoxAreas_DoubleClick;
            panelContent.Dock = DockStyle.Bottom;
            panelContent.Height = 150;
            checkBoxFieldAnchor.AutoSize = true;
            checkBoxFieldAnchor.Location = new Point(4, 4);
            checkBoxFieldAnchor.Text = Resources.fieldAnchor;
            checkBoxFieldAnchor.CheckedChanged += AnchorChanged;
            checkBoxPageAnchor.AutoSize = true;
            checkBoxPageAnchor.Location = new Point(4, 26);
            checkBoxPageAnchor.Text = Resources.pageAnchor;
            checkBoxPageAnchor.CheckedChanged += AnchorChanged;
            labelText.AutoSize = true;
            labelText.Location = new Point(4, 52);
            labelText.Text = "Text:";
            textBoxAnchorText.Location = new Point(40, 49);
            textBoxAnchorText.Width = 120;
            textBoxAnchorText.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            textBoxAnchorText.TextChanged += AnchorChanged;
            checkBoxWild.AutoSize = true;
            checkBoxWild.Location = new Point(40, 72);
            checkBoxWild.Text = "* ? #";
            checkBoxWild.CheckedChanged += AnchorChanged;
            labelAnchorTo.AutoSize = true;
            labelAnchorTo.Location = new Point(4, 100);
            labelAnchorTo.Text = Resources.anchorTo;
            comboBoxAnchorTo.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxAnchorTo.Location = new Point(4, 116);
            comboBoxAnchorTo.Width = 156;
            comboBoxAnchorTo.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            comboBoxAnchorTo.SelectedIndexChanged += AnchorChanged;
            labelAnchored.AutoSize = false;
            labelAnchored.Location = new Point(4, 138);
            labelAnchored.Size = new Size(156, 12);
            labelAnchored.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            panelContent.Controls.AddRange(new Control[] { checkBoxFieldAnchor, checkBoxPageAnchor, labelText, textBoxAnchorText, checkBoxWild, labelAnchorTo, comboBoxAnchorTo, labelAnchored });
            Controls.Add(listBoxAreas);
            Controls.Add(panelContent);
            Name = "AreasControl";
            Size = new Size(166, 400);
            panelContent.ResumeLayout(false);
            panelContent.PerformLayout();
            ResumeLayout(false);
        }
    }
}
