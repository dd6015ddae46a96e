/*
 * A user control that edits a VarDefCollection: the list view shows one item per VarDef, with the
 * VarDef held in the item's Tag. Selecting an item loads its settings into panelProps, and the
 * change handlers write each later edit straight back into that VarDef through currentVd. The
 * vdLoading flag stops those handlers from writing while the settings are being loaded. Adding,
 * renaming and removing raise VariablesChanged, but edits to area, delimiters or pages do not.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;

namespace ExtractVars
{
	public partial class ExtractVarsEditorControl : UserControl
	{
		/// <summary>
		/// Backing store for Variables; each list item's Tag refers to an element of this
		/// collection.
		/// </summary>
		private VarDefCollection varDefs = new VarDefCollection();

		public ExtractVarsEditorControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The panel stays disabled, and removal is blocked, until an item is selected.
			rEntirePage.Checked = true;
			panelProps.Enabled = false;
			this.btnRemove.Enabled = false;
		}

		/// <summary>
		/// The VarDef whose values the panel shows and the handlers write into; it is null when
		/// nothing is selected.
		/// </summary>
		private VarDef currentVd;
		/// <summary>
		/// True while a selection is loading, so the CheckedChanged, ValueChanged and TextChanged
		/// events raised by LoadVd do not write back into a VarDef.
		/// </summary>
		private bool vdLoading = false;
		

		private void rEntirePage_CheckedChanged(object sender, System.EventArgs e)
		{
			// Enabling the group comes before the vdLoading check, so the area fields follow the
			// radios even while a VarDef is loading.
			groupAreaDef.Enabled = (!rEntirePage.Checked && rArea.Checked);
			
			if (vdLoading)
				return;

			if (currentVd != null)
				currentVd.Area = (rArea.Checked && !rEntirePage.Checked);
		}

		/// <summary>
		/// One switch between the two radios raises both handlers, and each computes the same Area
		/// value from both Checked states.
		/// </summary>
		private void rArea_CheckedChanged(object sender, System.EventArgs e)
		{
			groupAreaDef.Enabled = (!rEntirePage.Checked && rArea.Checked);
			
			if (vdLoading)
				return;

			if (currentVd != null)
				currentVd.Area = (rArea.Checked && !rEntirePage.Checked);
		}

		#region properties
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public VarDefCollection Variables
		{
			get
			{
				return varDefs;
			}
			// Replacing the collection rebuilds the list but raises no VariablesChanged.
			set
			{
				varDefs = value;
				LoadVariables();
			}
		}


		#endregion

		private void LoadVariables()
		{
			listView1.Items.Clear();
			if (this.Variables == null)
				return;

			foreach(VarDef vd in this.Variables)
			{
				ListViewItem lvi = listView1.Items.Add(vd.Name);
				lvi.Tag = vd;
			}
		}
		

		/// <summary>
		/// The NumericUpDown Value setter throws for values outside Minimum..Maximum, and the
		/// designer sets Maximum to 400. currentVd is assigned last, so the handlers fired here
		/// still see the earlier VarDef or null.
		/// </summary>
		private void LoadVd(VarDef vd)
		{
			rEntirePage.Checked = !vd.Area;
			rArea.Checked = vd.Area;
			updLeft.Value = (decimal)vd.AreaLeft;
			updTop.Value = (decimal)vd.AreaTop;
			updWidth.Value = (decimal)vd.AreaWidth;
			updHeight.Value = (decimal)vd.AreaHeight;
			
			txtStartDelimiter.Text = vd.StartDelim;
			txtEndDelimiter.Text = vd.EndDelim;

			this.txtPageRange.Text = vd.PageRange;
			// If both page flags are set, rLastPage is checked last and wins; if neither is set,
			// rPageRange ends checked.
			this.rFirstPage.Checked = vd.FirstPageOnly;
			this.rLastPage.Checked = vd.LastPageOnly;
			rPageRange.Checked = (!vd.FirstPageOnly && !vd.LastPageOnly);
			
			this.currentVd = vd;
		}

		/// <summary>
		/// Raised for both deselection and selection, so the state is taken from SelectedItems
		/// rather than from e.
		/// </summary>
		private void listView1_ItemSelectionChanged(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
		{
			vdLoading = true;
			try
			{
				panelProps.Enabled = (listView1.SelectedItems.Count > 0);
				if (!panelProps.Enabled)
				{
					this.currentVd = null;
					this.btnRemove.Enabled = false;
					return;
				}
				btnRemove.Enabled = true;
			
				ListViewItem lvi = listView1.SelectedItems[0];
				VarDef vd = lvi.Tag as VarDef;
				LoadVd(vd);
			}
			finally
			{
				vdLoading = false;
			}
		}

		/// <summary>
		/// Shared by all four up-downs; sender selects the field, and the decimal is stored as
		/// float.
		/// </summary>
		private void updLeft_ValueChanged(object sender, System.EventArgs e)
		{
			if (currentVd == null)
				return;

			if (vdLoading)
				return;
			
			if (sender == updLeft)
				currentVd.AreaLeft = (float)updLeft.Value;
			else if (sender == updTop)
				currentVd.AreaTop = (float)updTop.Value;
			else if (sender == updWidth)
				currentVd.AreaWidth = (float)updWidth.Value;
			else if (sender == updHeight)
				currentVd.AreaHeight = (float)updHeight.Value;
		}

		/// <summary>
		/// Shared by both delimiter boxes; sender decides which delimiter is updated.
		/// </summary>
		private void txtStartDelimiter_TextChanged(object sender, System.EventArgs e)
		{
			if (currentVd == null)
				return;

			if (vdLoading)
				return;

			if (sender == txtEndDelimiter)
				currentVd.EndDelim = txtEndDelimiter.Text;
			else if (sender == txtStartDelimiter)
				currentVd.StartDelim = txtStartDelimiter.Text;
		}

		private bool FindByName(string name)
		{
			return (Variables.FindByName(name) != null);
		}

		/// <summary>
		/// Counting starts at the item count plus one, so with Var1 and Var2 listed it tries Var3
		/// first, then Var4 if Var3 is taken.
		/// </summary>
		private string GetNextName()
		{
			int x = listView1.Items.Count + 1;
			while(true)
			{
				string s = "Var" + x.ToString();
				if (!FindByName(s))
					return s;
				x++;
			}
		}

		/// <summary>
		/// The new VarDef goes into the collection and the list, is selected, and then opens for
		/// renaming.
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			VarDef vd = new VarDef();
			vd.Name = GetNextName();
			vd.Area = false;

			this.Variables.Add(vd);
			ListViewItem lvi = listView1.Items.Add(vd.Name);
			
			lvi.Tag = vd;

			lvi.Selected = true;

			listView1.Focus();

			ProcessRename(lvi);
			FireVariablesChanged();
		}


		/// <summary>
		/// BeginEdit runs from a 50 ms Forms timer tick, so it happens after the current event
		/// handling and the Focus call; the timer stops and disposes itself on its first tick.
		/// </summary>
		private void ProcessRename(ListViewItem lvi)
		{
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Tick += delegate(object o, EventArgs evt)
			{
				t.Stop();
				lvi.BeginEdit();
				t.Dispose();
			};
			t.Interval = 50;
			t.Start();
		}

		/// <summary>
		/// ListView passes a null Label when the text was left unchanged; a cancelled or unchanged
		/// edit restores the text from the VarDef's Name.
		/// </summary>
		private void listView1_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			if (e.Item < 0)
				return;

			if (e.CancelEdit || e.Label == null)
			{
				//Restore
				if (e.Item >= 0)
					this.listView1.Items[e.Item].Text = ((VarDef)this.listView1.Items[e.Item].Tag).Name;

				return;
			}

			ListViewItem lvi = listView1.Items[e.Item];
			
			VarDef vd = lvi.Tag as VarDef;
			if (vd != null)
			{
				//Search item
				ListViewItem y =null;
				// Names are compared against the other items' VarDef.Name. For example, renaming
				// Var2 to "Var1" while Var1 exists leaves Name unchanged and reopens editing.
				for(int x=0; x < listView1.Items.Count; x++)
				{
					if (x != e.Item)
					{
						if (((VarDef)listView1.Items[x].Tag).Name == e.Label)
						{
							y = listView1.Items[x];
							break;
						}
					}
				}

				if (y == null)
				{
					vd.Name = e.Label;
					FireVariablesChanged();
				}
				else
				{
					ProcessRename(lvi);
				}
			}
		}

	
		/// <summary>
		/// The item now at the removed index gets the selection. With three items and index 2
		/// removed, index 1 is selected; removing the only item leaves no selection. Exceptions
		/// raised here are caught and dropped.
		/// </summary>
		private void btnRemove_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (listView1.SelectedItems.Count == 0)
					return;

				VarDef vd = listView1.SelectedItems[0].Tag as VarDef;
				if (vd != null)
				{
					if (this.Variables != null)
						this.Variables.Remove(vd);

					int index = listView1.SelectedIndices[0];
					listView1.Items.Remove(listView1.SelectedItems[0]);

					if (index >= 0 && index < listView1.Items.Count)
						listView1.Items[index].Selected = true;
					else
					{
						if (listView1.Items.Count > 0)
							listView1.Items[index - 1].Selected = true;
					}
				}
			
				this.FireVariablesChanged();
			}
			catch{}
		}

		/// <summary>
		/// Shared by the three page radios; the range box is enabled only for rPageRange, and all
		/// three page fields are written each time.
		/// </summary>
		private void rFirstPage_CheckedChanged(object sender, System.EventArgs e)
		{
			txtPageRange.Enabled = this.rPageRange.Checked;
			this.labelRange.Enabled = this.rPageRange.Checked;

			if (this.currentVd == null)
				return;

			if (vdLoading)
				return;

			currentVd.FirstPageOnly = this.rFirstPage.Checked;
			currentVd.LastPageOnly = this.rLastPage.Checked;
			this.currentVd.PageRange = this.txtPageRange.Text;
		}


		private void txtPageRange_TextChanged(object sender, System.EventArgs e)
		{
			if (this.currentVd == null)
				return;

			if (vdLoading)
				return;

			this.currentVd.PageRange = this.txtPageRange.Text;
		}

		#region events

		/// <summary>
		/// Raised after an add, a rename or a removal.
		/// </summary>
		public event EventHandler VariablesChanged;

		/// <summary>
		/// Exceptions thrown by handlers are caught and ignored.
		/// </summary>
		protected virtual void OnVariablesChanged(EventArgs e)
		{
			try
			{
				if (VariablesChanged != null)
					VariablesChanged(this, e);
			}
			catch{}
		}

		private void FireVariablesChanged()
		{
			OnVariablesChanged(EventArgs.Empty);
		}
		#endregion
	}
}
