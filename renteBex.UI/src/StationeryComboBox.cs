/*
 * Fills a WinForms combo box with one entry per stationery plus one entry for each variant it
 * offers (color, bw, logo) and paints those entries itself. The extension hooks the box's drawing
 * events when a box is assigned, then LoadStationeries turns the application's stationery list
 * into StationeryComboBoxItem objects. When painting, entries with a subtype are indented in the
 * drop-down list but not in the edit area, so variants sit visually under their base entry. The
 * box must be set before events are hooked or items are loaded, or an InvalidOperationException is
 * thrown.
 */
using System;
using System.Windows.Forms;
using renteBex.Core;
using System.Drawing;
using renteBex.Actions.Stationery;

namespace renteBex.UI
{
    class StationeryComboBoxExtension
    {
        private ComboBox comboBox;

        public ComboBox ComboBox
        {
            get { return comboBox; }
            // Setting the box hooks its events but does not load items, so LoadStationeries must
            // be called afterwards; the constructor does both.
            set { comboBox = value; SetupEvent(); }
        }

        public StationeryComboBoxExtension()
        {
        }

        public StationeryComboBoxExtension(ComboBox comboBox)
            : this()
        {
            this.comboBox = comboBox;
            SetupEvent();
            LoadStationeries();
        }

        /// <summary>
        /// Items are appended to whatever the box already holds, so a second call adds each entry
        /// again.
        /// </summary>
        public void LoadStationeries()
        {
            if (ComboBox == null)
                throw new InvalidOperationException("The ComboBox property was not set.");

            StationeryComboBoxItem item;

            foreach (Stationery stat in renteBex.Core.Application.Current.Stationeries)
            {
                // The base entry with an empty subtype comes first, followed by its variants in
                // the fixed order color, bw, logo; for example, a stationery with color and logo
                // yields three entries.
                item = new StationeryComboBoxItem(stat, "");
                ComboBox.Items.Add(item);

                if (stat.HasColor)
                {
                    item = new StationeryComboBoxItem(stat, "color");
                    ComboBox.Items.Add(item);
                }
                if(stat.HasBW)
                {
                    item = new StationeryComboBoxItem(stat, "bw");
                    ComboBox.Items.Add(item);

                }
                if (stat.HasLogoOnly)
                {
                    item = new StationeryComboBoxItem(stat, "logo");
                    ComboBox.Items.Add(item);
                }
            }
        }

        private void SetupEvent()
        {
            if (ComboBox == null)
                throw new InvalidOperationException("The ComboBox property was not set.");

            // OwnerDrawFixed makes the box raise DrawItem for each entry, which is what lets
            // comboBox_DrawItem paint the indent and the highlight.
            ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBox.DrawItem += new DrawItemEventHandler(comboBox_DrawItem);
            ComboBox.MeasureItem += new MeasureItemEventHandler(ComboBox_MeasureItem);
        }

        private void ComboBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // An index of -1 means there is no item to measure.
            if (e.Index == -1)
                return;

            StationeryComboBoxItem item = ComboBox.Items[e.Index] as StationeryComboBoxItem;

            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            
            SizeF textSize = e.Graphics.MeasureString(item.ToString(), ComboBox.Font);

            // Subtyped entries get 20 extra pixels of width to make room for their indent.
            if (!string.IsNullOrEmpty(item.Subtype))
                textSize.Width += 20;

            e.ItemWidth = (int)textSize.Width;
            // Two pixels of padding keep the text from touching the next row.
            e.ItemHeight = (int)textSize.Height + 2;
        }

        private void comboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            int index = e.Index;

            if (index == -1)
                return;

            StationeryComboBoxItem item = ComboBox.Items[index] as StationeryComboBoxItem;

            string text = item.ToString();
            bool useOffset = !string.IsNullOrEmpty(item.Subtype);
            int offset = 10;


            // Setup
            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;

            // Setup string format for options.
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            // Font that is used.
            Font font = ComboBox.Font;
            Brush fontBrush;
            Brush backBrush;


            // The selection state picks between highlight and normal colors.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                fontBrush = SystemBrushes.HighlightText;
                backBrush = SystemBrushes.MenuHighlight;
            }
            else
            {
                fontBrush = SystemBrushes.WindowText;
                backBrush = SystemBrushes.Window;
            }

            // The full bounds are filled before any shift, so the indented gap is painted with the
            // background too.
            g.FillRectangle(backBrush, bounds);

            // The indent applies only to list rows, not the edit portion; for example, bounds at X
            // 0 with width 120 become X 10 with width 110.
            if (useOffset && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
            { 
                bounds.X += offset;
                bounds.Width -= offset;
            }

            g.DrawString(text, font, fontBrush, bounds, sf); 

            // Debugging
            Console.WriteLine("{1}: {0}", e.State, e.Index);
        }






    }

    /// <summary>
    /// Wraps one stationery together with an optional variant name; the box shows this item's
    /// ToString as its text.
    /// </summary>
    class StationeryComboBoxItem
    {
        public Stationery Stationery { get; set; }

        public string Subtype { get; set; }

        public StationeryComboBoxItem(Stationery stat, string subtype)
        {
            Stationery = stat;
            Subtype = subtype;
        }

        public StationeryComboBoxItem()
        {
            Stationery = null;
            Subtype = "";
        }

        /// <summary>
        /// For example, a FormName of "A" with subtype "bw" gives "A - bw", and an empty subtype
        /// gives "A".
        /// </summary>
        public override string ToString()
        {
            string text = Stationery.FormName;
            if (!string.IsNullOrEmpty(Subtype))
                text += " - " + Subtype;
            return text;
        }
    }
}
