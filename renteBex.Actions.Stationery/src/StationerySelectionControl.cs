/*
 * A panel where the user picks a stationery from a list filled at run time, picks one of its
 * subtypes, and edits its page options, with the alignment, offsets and printer margins in the
 * nested settingsControl. Choosing an entry in cmbForms runs cmbForms_SelectedIndexChanged. It can
 * first ask to save unsaved edits into prevStat, then copies the new stationery's values into the
 * controls and applies the stored disable flags again. SaveStat copies the controls back into a
 * Stationery, and LoadFrom and SaveTo move values between a StationeryAction and the panel. The
 * modified flags of this panel and of settingsControl are kept together, and listeners get
 * StationeryChanged and FileDrop events.
 */
using System;
using System.Windows.Forms;

using renteBex.Actions;
using renteBex.Actions.Stationery.Properties;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using renteBex.SplitByText;


namespace renteBex.Actions.Stationery
{
	public class StationerySelectionControl : System.Windows.Forms.UserControl
	{
		#region Fields
		/// <summary>
		/// This panel's own edit flag. The IsModified property combines it with the nested
		/// control's flag.
		/// </summary>
		bool isModified = false;
		/// <summary>
		/// False until OnLoad has copied the two configuration flags into their check boxes, so
		/// those first assignments are not written back to the configuration.
		/// </summary>
		bool isloaded = false;
		/// <summary>
		/// Makes LoadStationeries fill the list only once, until ReloadStationeries clears it.
		/// </summary>
		bool loaded = false;
		TextSearchOptions textSearchOptions = new TextSearchOptions();
		private System.Windows.Forms.ComboBox cmbForms;
		private System.Windows.Forms.Label labelFormName;
		private System.Windows.Forms.Label labelSubtype;
		private System.Windows.Forms.ComboBox cmbSubtype;
		private System.Windows.Forms.Label labelPageSize;
		private System.Windows.Forms.CheckBox chkUseSecondPage;
		private System.Windows.Forms.CheckBox chkOverlay;
		private SettingsControl settingsControl;
		private System.Windows.Forms.CheckBox chkSkipDifferentOrientation;
		private System.Windows.Forms.TextBox txtSkipRange;
		private System.Windows.Forms.Label label1SkipPages;
		private System.Windows.Forms.Label label2SkipPages;
		private System.Windows.Forms.CheckBox chkUsePageMarginsFile;
		/// <summary>
		/// The stationery whose values the controls hold. Unsaved edits are saved into it when the
		/// user chooses another entry.
		/// </summary>
		Stationery prevStat = null;
		// Set while the code fills chkUseSecondPage, so only the user's own change is written to
		// the stationery.
		bool settingSecondPage;
		private System.Windows.Forms.CheckBox chkSpitByText;
		private System.Windows.Forms.Button btnConfigureSplit;
		string autoSelectVar = "";
		string stationeryID = "";
		string splitVar = "";
		string splitVarVal = "";
		private System.Windows.Forms.Button btnAlternateOrient;
		private System.Windows.Forms.Label txtSize;
		private System.Windows.Forms.ErrorProvider errorOrient;
		private CheckBox chkAutoSelect;
		private Button btnConfigVar;
		private CheckBox chkUseLastPage;
		#endregion

		#region Properties
		public bool IsModified
		{
			// Edits count in this panel and in the nested settings control. Setting the flag
			// resets both.
			get { return isModified || settingsControl.IsModified; }
			private set
			{ isModified = value; settingsControl.IsModified = value; }
		}

		#endregion


		#region Constructor
		public StationerySelectionControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Starts with both edit flags cleared after the designer has set the initial control
			// values.
			IsModified = false;

			// These four check boxes mark the panel as edited directly. The skip range box and the
			// orientation check box do the same through their designer handlers.
			chkOverlay.CheckedChanged += new EventHandler(OnSomethingChanged);
			chkUseSecondPage.CheckedChanged += new EventHandler(OnSomethingChanged);
			chkUsePageMarginsFile.CheckedChanged += new EventHandler(OnSomethingChanged);
			chkUseLastPage.CheckedChanged += new EventHandler(OnSomethingChanged);
		}

		/// <summary>
		/// Goes through the property setter, so the nested control's flag is set to true as well.
		/// </summary>
		void OnSomethingChanged(object sender, System.EventArgs e)
		{
			IsModified = true;
		}


		#endregion

		#region LoadStationeries
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			// Skipped in design mode, where the application object is not available.
			if (!DesignMode)
			{
				LoadStationeries();
				// Setting Checked raises the CheckedChanged handlers, but isloaded is still false
				// here, so they return without writing to the configuration.
				chkSpitByText.Checked = renteBex.Core.Application.Current.Config.AutoDetectDocument;
				chkAutoSelect.Checked = renteBex.Core.Application.Current.Config.AutoSelectStationery;
				isloaded = true;
			}
		}

		public void LoadStationeries()
		{
			// Later calls do nothing, which lets LoadFrom call this every time without refilling
			// the list.
			if (loaded) return;

			try
			{
				// do strange stuff because there are problem in build time with references
				object app = System.Reflection.Assembly.Load("renteBex").GetType("renteBex.Core.Application").InvokeMember
					("Current", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.GetProperty, null, null, null);

				NETCommon.Reflection reflection_app = new NETCommon.Reflection(app);
				StationeryCollection statList = reflection_app["Stationeries"] as StationeryCollection;

				// Clearing the items resets the selection and raises the switch handler with no
				// stationery. If prevStat has unsaved edits, a reload can therefore ask to save
				// them.
				cmbForms.Items.Clear();
				cmbForms.Items.Add("<none>");

				if (statList != null)
				{
					foreach (Stationery stat in statList)
						cmbForms.Items.Add(stat);
				}

				if (cmbForms.Items.Count > 0) cmbForms.SelectedIndex = 0;
				else
					cmbForms.SelectedIndex = -1;

				// The handler is also run directly, so the controls match the selected entry even
				// if setting the index raised no event.
				cmbForms_SelectedIndexChanged(null, null);
			}
			finally
			{
				// Set even when the reflection lookup throws, so later calls do not retry. Only
				// ReloadStationeries forces a new load.
				loaded = true;
			}

			// Filling the list raises change handlers, so the panel starts unmodified.
			settingsControl.IsModified = IsModified = false;
		}

		public void ReloadStationeries()
		{
			// Clearing the guard is the only way to make LoadStationeries fill the list again.
			loaded = false;
			LoadStationeries();
		}

		private void UpdatePageSize()
		{
			Stationery stat = GetSelectedStationery();
			if (stat == null)
			{
				txtSize.Text = "";
				return;
			}

			bool wrongOrientation = false;
			System.Drawing.SizeF size, actualSize;

			// With no subtype selected, the page size is asked for the empty subtype name.
			size = stat.GetPageSize(cmbSubtype.SelectedItem == null ? "" : (cmbSubtype.SelectedItem as StationerySubtype).Name,
				out wrongOrientation);

			// The printable area is the paper size minus the printer margins on both sides. For
			// example, 210 x 297 with margins of 5 on each side gives 200 x 287, and both are
			// shown rounded to whole millimetres.
			actualSize = new System.Drawing.SizeF(size.Width - (stat.PrinterMargins.Left + stat.PrinterMargins.Right),
				size.Height - (stat.PrinterMargins.Top + stat.PrinterMargins.Bottom));

			// Math.Round with no mode rounds halves to even. For example, 200.5 is shown as 200
			// and 201.5 as 202.
			string paper = string.Format("{0} x {1} mm",
				 (int)Math.Round(size.Width, 0), (int)Math.Round(size.Height, 0));
			string printable = string.Format("{0} x {1} mm",
				(int)Math.Round(actualSize.Width, 0), (int)Math.Round(actualSize.Height, 0));

			// For example, the label reads "210 x 297 mm, 200 x 287 mm", with the paper size first
			// and the printable area second.
			txtSize.Text = paper + ", " + printable;
			if (wrongOrientation)
			{
				txtSize.ForeColor = System.Drawing.Color.Red;
				// GetPageSize reports through wrongOrientation. The label turns red and shows the
				// orientation error icon until a later call clears it.
				errorOrient.SetError(txtSize, Resources.strErrOrient);
			}
			else
			{
				errorOrient.SetError(txtSize, "");
				txtSize.ForeColor = System.Drawing.SystemColors.WindowText;
			}
		}

		private void cmbForms_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Stationery stat = cmbForms.SelectedItem as Stationery;

			// ask the saving question
			if (prevStat != null && IsModified
				&& NETCommon.UI.Utils.AppMessageBox.AskYesNo(Resources.strAskSave) == DialogResult.Yes)
				this.SaveStat(prevStat);

			if (stat == null)
			{
				// With no stationery, every option control is turned off. cmbForms stays enabled
				// so that another entry can be chosen.
				settingsControl.Enabled = false;
				labelSubtype.Enabled = false;
				cmbSubtype.Enabled = false;
				chkUseSecondPage.Enabled = false;
				chkUseLastPage.Enabled = false;
				chkOverlay.Enabled = false;
				chkSkipDifferentOrientation.Enabled = false;
				label1SkipPages.Enabled = label2SkipPages.Enabled = false;
				txtSkipRange.Enabled = false;
				chkUsePageMarginsFile.Enabled = false;

				// A stationery switch resets the text search options.
				textSearchOptions = null;
				textSearchOptions = new renteBex.SplitByText.TextSearchOptions();

				btnAlternateOrient.Enabled = false;
				btnAlternateOrient.ForeColor = System.Drawing.Color.Black;

				// Listeners are told of the switch first. UpdatePageSize then empties the size
				// label, since there is no stationery.
				OnStationeryChanged(new EventArgs());
				UpdatePageSize();
			}
			else
			{
				chkOverlay.Enabled = true;
				chkSkipDifferentOrientation.Enabled = true;
				label1SkipPages.Enabled = label2SkipPages.Enabled = true;
				txtSkipRange.Enabled = true;
				chkUsePageMarginsFile.Enabled = true;
				chkUseSecondPage.Enabled = true;
				chkUseLastPage.Enabled = true;

				settingsControl.Enabled = true;

				// The subtype label and list are enabled only when the stationery reports
				// subtypes.
				labelSubtype.Enabled = stat.HasSubtypes();
				cmbSubtype.Enabled = stat.HasSubtypes();
				// Clear the selection before replacing the items. The first subtype is then
				// preselected, and FindCmbIndex moves to the stored subtype if it is in the list,
				// or keeps the first one.
				cmbSubtype.SelectedIndex = -1;
				cmbSubtype.Items.Clear();

				// support for generic subtypes
				cmbSubtype.Items.AddRange(stat.GetSubtypesEx());
				if (stat.HasSubtypes()) cmbSubtype.SelectedIndex = 0;
				else cmbSubtype.SelectedIndex = -1;
				FindCmbIndex(stat.Subtype, cmbSubtype, true, true);

				settingSecondPage = true;
				// This overrides the value that the subtype handler set a moment earlier, using
				// the overload that takes no subtype name.
				chkUseSecondPage.Checked = stat.GetUse2ndPage();
				settingSecondPage = false;
				chkUseLastPage.Checked = stat.UseLastPage;
				chkOverlay.Checked = stat.Overlay;

				chkSkipDifferentOrientation.Checked = stat.SkipDifferentOrientation;
				txtSkipRange.Text = stat.SkipPageRange;
				chkUsePageMarginsFile.Checked = stat.ForcePageMargins;

				// The nested control is filled from the stationery. The edit flag these
				// assignments may set is cleared at the end of the handler.
				settingsControl.HorzAlign = stat.HAlign;
				settingsControl.VertAlign = stat.VAlign;
				settingsControl.HorzOffset = stat.OffsetX;
				settingsControl.VertOffset = stat.OffsetY;
				settingsControl.LeftMargin = stat.PrinterMargins.Left;
				settingsControl.TopMargin = stat.PrinterMargins.Top;
				settingsControl.RightMargin = stat.PrinterMargins.Right;
				settingsControl.BottomMargin = stat.PrinterMargins.Bottom;

				OnStationeryChanged(new EventArgs());
				// When a subtype is selected, setting its index has already run
				// cmbSubtype_SelectedIndexChanged, which updates the size. Only with no subtype is
				// the size refreshed here.
				if (cmbSubtype.SelectedIndex == -1)
					UpdatePageSize();

				btnAlternateOrient.Enabled = true;
				// Green text on the button marks a stationery that has an alternate file.
				if (stat.HasAltFilePath())
					btnAlternateOrient.ForeColor = System.Drawing.Color.ForestGreen;
				else
					btnAlternateOrient.ForeColor = System.Drawing.Color.Black;
				// Enabling the controls above would undo restrictions set earlier, so the stored
				// disable flags are applied again after every switch to a stationery.
				DisableOptionsFromRentebexXML(disableSettings, disable2ndPage, disableOverlay, disableDifferentOrient, disablePageRange, disableUsePageMargins, disablePosition, disableMargins, disableForm);
				// disabledOptions is set by DisableControls. It is applied again for the same
				// reason as the XML flags.
				if (disabledOptions != null)
					DisableControls(disabledOptions);
			}

			prevStat = stat;
			// Filling the controls above raises their change handlers, so the flag is cleared
			// last. Otherwise every switch would count as an edit and cause a save prompt on the
			// next switch.
			IsModified = false;
		}

		/// <summary>
		/// Returns the index of the first item whose text matches value without regard to case, or
		/// -1. A null value is matched as empty. Subtype items are compared by Name and other items
		/// by ToString. When select is set and nothing matches, the first item is selected if
		/// selectFirstIfNotFound is true.
		/// </summary>
		internal int FindCmbIndex(string value, ComboBox cmb, bool select, bool selectFirstIfNotFound)
		{
			value = value == null ? "" : value;
			
			int index = -1;


			// Subtype items are cast to StationerySubtype and compared by Name. ToLower uses the
			// current culture.
			if (cmb == cmbSubtype)
			{
				for (int i = 0; i < cmb.Items.Count; i++)
				{
					if (value.ToLower() == (cmb.Items[i] as StationerySubtype).Name.ToLower())
					{
						index = i;
						break;
					}
				}
			}
			else
				for (int i = 0; i < cmb.Items.Count; i++)
				{
					// For example, value "a4" matches an item whose ToString is "A4" at index 3,
					// so 3 is returned.
					if (value.ToLower() == cmb.Items[i].ToString().ToLower())
					{
						index = i;
						break;
					}
				}

			// With select false, the selection is left as it is and only the index is reported.
			// When nothing matches, -1 is returned even if the first item was just selected.
			if (select)
			{
				if (index >= 0)
					cmb.SelectedIndex = index;
				else if (selectFirstIfNotFound && cmb.Items.Count > 0)
					cmb.SelectedItem = cmb.Items[0];
			}

			return index;
		}

		#endregion

		#region Save, Load, Set, Get

		/// <summary>
		/// The form must be selected before the subtype, because selecting a form refills the
		/// subtype list. The values are then taken from the step's stationery and override those
		/// the form selection loaded.
		/// </summary>
		public void LoadFrom(StationeryAction action)
		{
			// Makes sure the list exists before any item is looked up by name.
			LoadStationeries();

			FindCmbIndex(action.FormName, cmbForms, true, true);
			FindCmbIndex(action.Subtype, cmbSubtype, true, true);

			// The step's own stationery object is read, and it need not be the entry now selected
			// in the list.
			Stationery stat = action.Stationery;
			chkUseLastPage.Checked = stat.UseLastPage;
			// The NoCheck variant is used here, while the form switch uses GetUse2ndPage.
			settingSecondPage = true;
			chkUseSecondPage.Checked = stat.GetUse2ndPageNoCheck();
			settingSecondPage = false;
			chkOverlay.Checked = stat.Overlay;

			chkSkipDifferentOrientation.Checked = stat.SkipDifferentOrientation;
			txtSkipRange.Text = stat.SkipPageRange;
			chkUsePageMarginsFile.Checked = stat.ForcePageMargins;

			settingsControl.HorzAlign = stat.HAlign;
			settingsControl.VertAlign = stat.VAlign;
			settingsControl.HorzOffset = stat.OffsetX;
			settingsControl.VertOffset = stat.OffsetY;
			settingsControl.LeftMargin = stat.PrinterMargins.Left;
			settingsControl.TopMargin = stat.PrinterMargins.Top;
			settingsControl.RightMargin = stat.PrinterMargins.Right;
			settingsControl.BottomMargin = stat.PrinterMargins.Bottom;

			// All the assignments above raise change handlers, so both flags are cleared
			// afterwards.
			settingsControl.IsModified = IsModified = false;

			if (stat.HasAltFilePath())
				btnAlternateOrient.ForeColor = System.Drawing.Color.ForestGreen;
			else
				btnAlternateOrient.ForeColor = System.Drawing.Color.Black;
		}

		/// <summary>
		/// Subtype is written first because SetUse2ndPage below is given stat.Subtype, so the
		/// second page setting is stored for the subtype now selected.
		/// </summary>
		private void SaveStat(Stationery stat)
		{
			stat.Subtype = cmbSubtype.SelectedItem != null ?
				(cmbSubtype.SelectedItem as StationerySubtype).Name : "";
			stat.HAlign = settingsControl.HorzAlign;
			stat.VAlign = settingsControl.VertAlign;
			stat.OffsetX = settingsControl.HorzOffset;
			stat.OffsetY = settingsControl.VertOffset;
			// The margins are written into the stationery's PrinterMargins object.
			stat.PrinterMargins.Left = settingsControl.LeftMargin;
			stat.PrinterMargins.Top = settingsControl.TopMargin;
			stat.PrinterMargins.Right = settingsControl.RightMargin;
			stat.PrinterMargins.Bottom = settingsControl.BottomMargin;

			stat.UseLastPage = chkUseLastPage.Checked;
			stat.SetUse2ndPage(chkUseSecondPage.Checked, stat.Subtype);
			stat.Overlay = chkOverlay.Checked;

			stat.SkipDifferentOrientation = chkSkipDifferentOrientation.Checked;
			stat.SkipPageRange = txtSkipRange.Text;
			stat.ForcePageMargins = chkUsePageMarginsFile.Checked;

			// After a save, the panel counts as unedited, so the next switch asks no save
			// question.
			settingsControl.IsModified = IsModified = false;
		}

		public void Save()
		{
			Stationery stat = GetSelectedStationery();
			if (stat != null) SaveStat(stat);

			settingsControl.IsModified = IsModified = false;
		}

		/// <summary>
		/// The values are written to the step's own stationery first. If a stationery is chosen in
		/// the list, it receives the same values and replaces the step's stationery.
		/// </summary>
		public void SaveTo(StationeryAction action)
		{
			// copy the settings if in forms mode
			Stationery actStat = action.Stationery;
			SaveStat(actStat);

			Stationery comboStat = cmbForms.SelectedItem as Stationery;
			if (comboStat != null)
			{
				SaveStat(comboStat);
				action.Stationery = comboStat;
			}

			settingsControl.IsModified = IsModified = false;
		}

		public void SetSelectedStationery(Stationery stat)
		{
			if (stat == null)
			{
				cmbForms.SelectedIndex = 0;
				return;
			}

			// The loop does not stop at a match, so if the same object were listed twice, the last
			// one would be selected. If there is no match, the selection stays as it was.
			for (int i = 0; i < cmbForms.Items.Count; i++)
			{
				Stationery temp = cmbForms.Items[i] as Stationery;
				// Items are matched by reference, not by name.
				if (temp != null && stat == temp)
					cmbForms.SelectedIndex = i;
			}

			settingsControl.IsModified = IsModified = false;
		}

		public Stationery GetSelectedStationery()
		{
			return cmbForms.SelectedItem as Stationery;
		}
		#endregion

		#region Events

		/// <summary>
		/// Raised after every switch of stationery and every change of subtype.
		/// </summary>
		public event EventHandler StationeryChanged;

		/// <summary>
		/// Exceptions thrown by subscribers are swallowed, so a faulty listener cannot break the
		/// selection handling.
		/// </summary>
		protected virtual void OnStationeryChanged(EventArgs e)
		{
			try { if (StationeryChanged != null) StationeryChanged(this, e); }
			catch { }
		}

		private void cmbSubtype_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Stationery stat = GetSelectedStationery();
			if (stat != null)
			{
				StationerySubtype subt = cmbSubtype.SelectedItem as StationerySubtype;
				// The second page setting is kept per subtype, so it is read again whenever the
				// subtype changes. The last page setting is not per subtype.
				chkUseSecondPage.Checked = stat.GetUse2ndPage(subt != null ? subt.Name : "");

				chkUseLastPage.Checked = stat.UseLastPage;
			}
			// The size is updated before listeners are told, so they see the current label.
			UpdatePageSize();
			OnStationeryChanged(new EventArgs());
		}


		/// <summary>
		/// Returns the file for the selected colour, black and white or logo subtype only if the
		/// stationery has that file. In every other case, including no subtype, it returns
		/// NormalPath. With no stationery it returns an empty string.
		/// </summary>
		public string GetSelectedStationeryPath()
		{
			Stationery stat = GetSelectedStationery();
			if (stat == null) return "";

			// The type test is for the exact type, so an item of a derived type falls through to
			// NormalPath. The names are compared case-sensitively with the resource strings.
			if ((cmbSubtype.SelectedItem != null) && (cmbSubtype.SelectedItem.GetType() == typeof(StationerySubtype)))
			{
				if ((cmbSubtype.SelectedItem as StationerySubtype).Name == Resources.strColor 
					&& stat.HasColor)
					return stat.ColorPath;
				if ((cmbSubtype.SelectedItem as StationerySubtype).Name == Resources.strBw
					&& stat.HasBW)
					return stat.BWPath;
				if ((cmbSubtype.SelectedItem as StationerySubtype).Name == Resources.strLogo
					&& stat.HasLogoOnly)
					return stat.LogoOnlyPath;
			}

			return stat.NormalPath;
		}
		#endregion

		#region FileDrop

		/// <summary>
		/// Only file lists are accepted. AllowDrop is set on the panel in the designer.
		/// </summary>
		void StationerySelectionControl_DragEnter(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
				e.Effect = DragDropEffects.None;
			else
				e.Effect = DragDropEffects.All;
		}

		void StationerySelectionControl_DragDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
				return;

			// The as cast makes any data that is not a string array end the drop without an event.
			string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
			if ((files == null) || (files.Length == 0))
				return;

			// Only the first dropped file is passed on, and any others are ignored.
			FireFileDrop(files[0]);
		}

		public event EventHandler<StationerySelectionControlEventArgs> FileDrop;
		/// <summary>
		/// Like OnStationeryChanged, this swallows exceptions thrown by subscribers.
		/// </summary>
		protected virtual void OnFileDrop(StationerySelectionControlEventArgs e)
		{
			try { if (FileDrop != null) FileDrop(this, e); }
			catch { }
		}
		private void FireFileDrop(string filePath)
		{
			OnFileDrop(new StationerySelectionControlEventArgs(filePath));
		}
		#endregion

		private void chkUseSecondPage_CheckedChanged(object sender, System.EventArgs e)
		{
			Stationery stat = GetSelectedStationery();
			// The constructor also wires this check box to OnSomethingChanged, so the panel is
			// marked edited even when this guard skips the write.
			if (stat != null && !settingSecondPage)
			{
				StationerySubtype subt = cmbSubtype.SelectedItem as StationerySubtype;
				// The user's change is written straight to the stationery under the selected
				// subtype name, or under an empty name when there is no subtype.
				stat.SetUse2ndPage(chkUseSecondPage.Checked, subt != null ? subt.Name : "");
			}
		}

		/// <summary>
		/// The options are kept so the switch handler can apply them again. This method only
		/// disables controls and never enables them again.
		/// </summary>
		public void DisableControls(DisabledOptions disabled)
		{
			disabledOptions = disabled;
			// "form" locks the choice of form and subtype and dims the size display.
			if (disabled.Options.Contains("form"))
			{
				labelFormName.Enabled = cmbForms.Enabled = false;
				cmbSubtype.Enabled = labelSubtype.Enabled = false;
				labelPageSize.Enabled = false;
				txtSize.Enabled = false;
			}
			if (disabled.Options.Contains("use2ndpage"))
				chkUseSecondPage.Enabled = false;
			if (disabled.Options.Contains("overlay"))
				chkOverlay.Enabled = false;

			if (disabled.Options.Contains("differentorientation"))
				chkSkipDifferentOrientation.Enabled = false;
			if (disabled.Options.Contains("pagerange"))
			{
				label1SkipPages.Enabled = label2SkipPages.Enabled = false;
				txtSkipRange.Enabled = false;
			}

			// The whole option set is passed on to the nested control as well.
			settingsControl.DisableControls(disabled);
			// The position and margin restrictions stored from the XML options are applied again
			// after the general disable list.
			settingsControl.DisableControls(disablePosition, disableMargins);
		}

		public void DisableClientFeatures()
		{
			settingsControl.DisableClientFeatures();
		}
		private bool disableOverlay, disableSettings, disable2ndPage,
		disablePageRange, disableDifferentOrient, disableUsePageMargins,
		disablePosition, disableMargins, disableForm; 
		private DisabledOptions disabledOptions;

		/// <summary>
		/// Each true flag disables its controls, and a false flag leaves them as they are. The
		/// switch handler calls this again with the stored values after it enables the controls.
		/// </summary>
		public void DisableOptionsFromRentebexXML(bool disableSettings, bool disable2ndPage,
			bool disableOverlay, bool disableDifferentOrient, bool disablePageRange,
			bool disableUsePageMargins, bool disablePosition, bool disableMargins,
			bool disableForm)
		{
			
			if (disableOverlay)
				chkOverlay.Enabled = false;
			if (disableSettings)
				settingsControl.Enabled = false;
			if (disable2ndPage)
				chkUseSecondPage.Enabled = false;
			if (disableDifferentOrient)
				chkSkipDifferentOrientation.Enabled = false;
			if(disablePageRange)
			{
				label1SkipPages.Enabled = label2SkipPages.Enabled = false;
				txtSkipRange.Enabled = false;
			}
			if (disableForm)
				cmbForms.Enabled = false;
			// Stored so cmbForms_SelectedIndexChanged can apply them again after it enables the
			// controls.
			this.disableOverlay = disableOverlay;
			this.disableSettings = disableSettings;
			this.disable2ndPage = disable2ndPage;
			this.disablePageRange = disablePageRange;
			this.disableDifferentOrient = disableDifferentOrient;
			this.disableUsePageMargins = disableUsePageMargins;
			this.disablePosition = disablePosition;
			this.disableMargins = disableMargins;
			this.disableForm = disableForm;
				// The page margins flag is checked after the other flags are stored. It takes
				// effect the same way.
				if (disableUsePageMargins)
				chkUsePageMarginsFile.Enabled = false;
			// Position and margin locks are handled by the nested control.
			settingsControl.DisableControls(disablePosition, disableMargins);
		}

		private void chkSkipDifferentOrientation_CheckedChanged(object sender, System.EventArgs e)
		{
			OnSomethingChanged(sender, e);
		}

		/// <summary>
		/// Every edit of the skip range text marks the panel as edited.
		/// </summary>
		private void txtSkipRange_TextChanged(object sender, System.EventArgs e)
		{
			OnSomethingChanged(sender, e);
		}

		private void chkSpitByText_CheckedChanged(object sender, EventArgs e)
		{
			// OnLoad sets this check box from the configuration. The isloaded guard keeps that
			// first assignment from being written back as a user change.
			if (!isloaded) return;
			renteBex.Core.Application.Current.Config.AutoDetectDocument = chkSpitByText.Checked;
		}
		/// <summary>
		/// The dialog is modal and is disposed when it closes, whatever result it returns.
		/// </summary>
		private void btnConfigureSplit_Click(object sender, EventArgs e)
		{
			using (var subform = new MdxForm())
			{
				subform.ShowDialog();
			}
			// After the dialog closes, the current variable names are published again in the
			// AppDomain data slot "ExtrVar.Names".
			AppDomain.CurrentDomain.SetData("ExtrVar.Names",
				renteBex.Core.Application.Current.GetVariableNames());
		}
		private void btnAlternateOrient_Click(object sender, EventArgs e)
		{
			Stationery stat = GetSelectedStationery();
			if (stat == null) return;
			// Stat is given to the dialog before it is shown, so the dialog works on the selected
			// stationery object.
			using (Form subform = new AltStatForm())
			{
				((AltStatForm)(subform)).Stat = stat;
				if (subform.ShowDialog() != System.Windows.Forms.DialogResult.OK)
					return;
			}

			// The button colour shows whether the stationery has an alternate file. It is only
			// updated when the dialog returns OK.
			if (stat.HasAltFilePath())
				btnAlternateOrient.ForeColor = System.Drawing.Color.ForestGreen;
			else
				btnAlternateOrient.ForeColor = System.Drawing.Color.Black;
		}

		private void chkAutoSelect_CheckedChanged(object sender, EventArgs e)
		{
			// Uses the same isloaded guard as chkSpitByText_CheckedChanged, so the value copied in
			// OnLoad is not written back.
			if (!isloaded) return;
			renteBex.Core.Application.Current.Config.AutoSelectStationery = chkAutoSelect.Checked;
		}

		/// <summary>
		/// Does the same as btnConfigureSplit_Click: it opens the same dialog and then publishes
		/// the variable names again.
		/// </summary>
		private void btnConfigVar_Click(object sender, EventArgs e)
		{
			using (var subform = new MdxForm())
			{
				subform.ShowDialog();
			}
			AppDomain.CurrentDomain.SetData("ExtrVar.Names",
				renteBex.Core.Application.Current.GetVariableNames());
		}
		private void chkOverlay_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		private void chkUseLastPage_CheckedChanged(object sender, EventArgs e)
		{

		}
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components holds errorOrient, which the designer created with this container, so
				// it is disposed here.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StationerySelectionControl));
			this.cmbForms = new System.Windows.Forms.ComboBox();
			this.labelFormName = new System.Windows.Forms.Label();
			this.labelSubtype = new System.Windows.Forms.Label();
			this.cmbSubtype = new System.Windows.Forms.ComboBox();
			this.labelPageSize = new System.Windows.Forms.Label();
			this.chkUseSecondPage = new System.Windows.Forms.CheckBox();
			this.chkOverlay = new System.Windows.Forms.CheckBox();
			this.chkSkipDifferentOrientation = new System.Windows.Forms.CheckBox();
			this.txtSkipRange = new System.Windows.Forms.TextBox();
			this.label1SkipPages = new System.Windows.Forms.Label();
			this.label2SkipPages = new System.Windows.Forms.Label();
			this.chkUsePageMarginsFile = new System.Windows.Forms.CheckBox();
			this.chkSpitByText = new System.Windows.Forms.CheckBox();
			this.btnConfigureSplit = new System.Windows.Forms.Button();
			this.btnAlternateOrient = new System.Windows.Forms.Button();
			this.txtSize = new System.Windows.Forms.Label();
			this.errorOrient = new System.Windows.Forms.ErrorProvider(this.components);
			this.chkAutoSelect = new System.Windows.Forms.CheckBox();
			this.settingsControl = new renteBex.Actions.Stationery.SettingsControl();
			this.btnConfigVar = new System.Windows.Forms.Button();
			this.chkUseLastPage = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.errorOrient)).BeginInit();
			this.SuspendLayout();
			// 
			// cmbForms
			// 
			this.cmbForms.AccessibleDescription = null;
			this.cmbForms.AccessibleName = null;
			resources.ApplyResources(this.cmbForms, "cmbForms");
			this.cmbForms.BackgroundImage = null;
			this.cmbForms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.errorOrient.SetError(this.cmbForms, resources.GetString("cmbForms.Error"));
			this.cmbForms.Font = null;
			this.cmbForms.FormattingEnabled = true;
			this.errorOrient.SetIconAlignment(this.cmbForms, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cmbForms.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.cmbForms, ((int)(resources.GetObject("cmbForms.IconPadding"))));
			this.cmbForms.Name = "cmbForms";
			this.cmbForms.SelectedIndexChanged += new System.EventHandler(this.cmbForms_SelectedIndexChanged);
			// 
			// labelFormName
			// 
			this.labelFormName.AccessibleDescription = null;
			this.labelFormName.AccessibleName = null;
			resources.ApplyResources(this.labelFormName, "labelFormName");
			this.errorOrient.SetError(this.labelFormName, resources.GetString("labelFormName.Error"));
			this.labelFormName.Font = null;
			this.errorOrient.SetIconAlignment(this.labelFormName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelFormName.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.labelFormName, ((int)(resources.GetObject("labelFormName.IconPadding"))));
			this.labelFormName.Name = "labelFormName";
			// 
			// labelSubtype
			// 
			this.labelSubtype.AccessibleDescription = null;
			this.labelSubtype.AccessibleName = null;
			resources.ApplyResources(this.labelSubtype, "labelSubtype");
			this.errorOrient.SetError(this.labelSubtype, resources.GetString("labelSubtype.Error"));
			this.labelSubtype.Font = null;
			this.errorOrient.SetIconAlignment(this.labelSubtype, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelSubtype.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.labelSubtype, ((int)(resources.GetObject("labelSubtype.IconPadding"))));
			this.labelSubtype.Name = "labelSubtype";
			// 
			// cmbSubtype
			// 
			this.cmbSubtype.AccessibleDescription = null;
			this.cmbSubtype.AccessibleName = null;
			resources.ApplyResources(this.cmbSubtype, "cmbSubtype");
			this.cmbSubtype.BackgroundImage = null;
			this.cmbSubtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.errorOrient.SetError(this.cmbSubtype, resources.GetString("cmbSubtype.Error"));
			this.cmbSubtype.Font = null;
			this.cmbSubtype.FormattingEnabled = true;
			this.errorOrient.SetIconAlignment(this.cmbSubtype, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("cmbSubtype.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.cmbSubtype, ((int)(resources.GetObject("cmbSubtype.IconPadding"))));
			this.cmbSubtype.Name = "cmbSubtype";
			this.cmbSubtype.SelectedIndexChanged += new System.EventHandler(this.cmbSubtype_SelectedIndexChanged);
			// 
			// labelPageSize
			// 
			this.labelPageSize.AccessibleDescription = null;
			this.labelPageSize.AccessibleName = null;
			resources.ApplyResources(this.labelPageSize, "labelPageSize");
			this.errorOrient.SetError(this.labelPageSize, resources.GetString("labelPageSize.Error"));
			this.labelPageSize.Font = null;
			this.errorOrient.SetIconAlignment(this.labelPageSize, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("labelPageSize.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.labelPageSize, ((int)(resources.GetObject("labelPageSize.IconPadding"))));
			this.labelPageSize.Name = "labelPageSize";
			// 
			// chkUseSecondPage
			// 
			this.chkUseSecondPage.AccessibleDescription = null;
			this.chkUseSecondPage.AccessibleName = null;
			resources.ApplyResources(this.chkUseSecondPage, "chkUseSecondPage");
			this.chkUseSecondPage.BackgroundImage = null;
			this.errorOrient.SetError(this.chkUseSecondPage, resources.GetString("chkUseSecondPage.Error"));
			this.chkUseSecondPage.Font = null;
			this.errorOrient.SetIconAlignment(this.chkUseSecondPage, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkUseSecondPage.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.chkUseSecondPage, ((int)(resources.GetObject("chkUseSecondPage.IconPadding"))));
			this.chkUseSecondPage.Name = "chkUseSecondPage";
			this.chkUseSecondPage.UseVisualStyleBackColor = true;
			this.chkUseSecondPage.CheckedChanged += new System.EventHandler(this.chkUseSecondPage_CheckedChanged);
			// 
			// chkOverlay
			// 
			this.chkOverlay.AccessibleDescription = null;
			this.chkOverlay.AccessibleName = null;
			resources.ApplyResources(this.chkOverlay, "chkOverlay");
			this.chkOverlay.BackgroundImage = null;
			this.errorOrient.SetError(this.chkOverlay, resources.GetString("chkOverlay.Error"));
			this.chkOverlay.Font = null;
			this.errorOrient.SetIconAlignment(this.chkOverlay, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkOverlay.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.chkOverlay, ((int)(resources.GetObject("chkOverlay.IconPadding"))));
			this.chkOverlay.Name = "chkOverlay";
			this.chkOverlay.UseVisualStyleBackColor = true;
			this.chkOverlay.CheckedChanged += new System.EventHandler(this.chkOverlay_CheckedChanged);
			// 
			// chkSkipDifferentOrientation
			// 
			this.chkSkipDifferentOrientation.AccessibleDescription = null;
			this.chkSkipDifferentOrientation.AccessibleName = null;
			resources.ApplyResources(this.chkSkipDifferentOrientation, "chkSkipDifferentOrientation");
			this.chkSkipDifferentOrientation.BackgroundImage = null;
			this.errorOrient.SetError(this.chkSkipDifferentOrientation, resources.GetString("chkSkipDifferentOrientation.Error"));
			this.chkSkipDifferentOrientation.Font = null;
			this.errorOrient.SetIconAlignment(this.chkSkipDifferentOrientation, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkSkipDifferentOrientation.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.chkSkipDifferentOrientation, ((int)(resources.GetObject("chkSkipDifferentOrientation.IconPadding"))));
			this.chkSkipDifferentOrientation.Name = "chkSkipDifferentOrientation";
			this.chkSkipDifferentOrientation.UseVisualStyleBackColor = true;
			this.chkSkipDifferentOrientation.CheckedChanged += new System.EventHandler(this.chkSkipDifferentOrientation_CheckedChanged);
			// 
			// txtSkipRange
			// 
			this.txtSkipRange.AccessibleDescription = null;
			this.txtSkipRange.AccessibleName = null;
			resources.ApplyResources(this.txtSkipRange, "txtSkipRange");
			this.txtSkipRange.BackgroundImage = null;
			this.errorOrient.SetError(this.txtSkipRange, resources.GetString("txtSkipRange.Error"));
			this.txtSkipRange.Font = null;
			this.errorOrient.SetIconAlignment(this.txtSkipRange, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtSkipRange.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.txtSkipRange, ((int)(resources.GetObject("txtSkipRange.IconPadding"))));
			this.txtSkipRange.Name = "txtSkipRange";
			this.txtSkipRange.TextChanged += new System.EventHandler(this.txtSkipRange_TextChanged);
			// 
			// label1SkipPages
			// 
			this.label1SkipPages.AccessibleDescription = null;
			this.label1SkipPages.AccessibleName = null;
			resources.ApplyResources(this.label1SkipPages, "label1SkipPages");
			this.errorOrient.SetError(this.label1SkipPages, resources.GetString("label1SkipPages.Error"));
			this.label1SkipPages.Font = null;
			this.errorOrient.SetIconAlignment(this.label1SkipPages, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1SkipPages.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.label1SkipPages, ((int)(resources.GetObject("label1SkipPages.IconPadding"))));
			this.label1SkipPages.Name = "label1SkipPages";
			// 
			// label2SkipPages
			// 
			this.label2SkipPages.AccessibleDescription = null;
			this.label2SkipPages.AccessibleName = null;
			resources.ApplyResources(this.label2SkipPages, "label2SkipPages");
			this.errorOrient.SetError(this.label2SkipPages, resources.GetString("label2SkipPages.Error"));
			this.label2SkipPages.Font = null;
			this.errorOrient.SetIconAlignment(this.label2SkipPages, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2SkipPages.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.label2SkipPages, ((int)(resources.GetObject("label2SkipPages.IconPadding"))));
			this.label2SkipPages.Name = "label2SkipPages";
			// 
			// chkUsePageMarginsFile
			// 
			this.chkUsePageMarginsFile.AccessibleDescription = null;
			this.chkUsePageMarginsFile.AccessibleName = null;
			resources.ApplyResources(this.chkUsePageMarginsFile, "chkUsePageMarginsFile");
			this.chkUsePageMarginsFile.BackgroundImage = null;
			this.errorOrient.SetError(this.chkUsePageMarginsFile, resources.GetString("chkUsePageMarginsFile.Error"));
			this.chkUsePageMarginsFile.Font = null;
			this.errorOrient.SetIconAlignment(this.chkUsePageMarginsFile, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkUsePageMarginsFile.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.chkUsePageMarginsFile, ((int)(resources.GetObject("chkUsePageMarginsFile.IconPadding"))));
			this.chkUsePageMarginsFile.Name = "chkUsePageMarginsFile";
			this.chkUsePageMarginsFile.UseVisualStyleBackColor = true;
			// 
			// chkSpitByText
			// 
			this.chkSpitByText.AccessibleDescription = null;
			this.chkSpitByText.AccessibleName = null;
			resources.ApplyResources(this.chkSpitByText, "chkSpitByText");
			this.chkSpitByText.BackgroundImage = null;
			this.errorOrient.SetError(this.chkSpitByText, resources.GetString("chkSpitByText.Error"));
			this.chkSpitByText.Font = null;
			this.errorOrient.SetIconAlignment(this.chkSpitByText, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkSpitByText.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.chkSpitByText, ((int)(resources.GetObject("chkSpitByText.IconPadding"))));
			this.chkSpitByText.Name = "chkSpitByText";
			this.chkSpitByText.UseVisualStyleBackColor = true;
            this.chkSpitByText.CheckedChanged += new System.EventHandler(this.chkSpitByText_CheckedChanged);
			// 
			// btnConfigureSplit
			// 
			this.btnConfigureSplit.AccessibleDescription = null;
			this.btnConfigureSplit.AccessibleName = null;
			resources.ApplyResources(this.btnConfigureSplit, "btnConfigureSplit");
			this.btnConfigureSplit.BackgroundImage = null;
			this.errorOrient.SetError(this.btnConfigureSplit, resources.GetString("btnConfigureSplit.Error"));
			this.btnConfigureSplit.Font = null;
			this.errorOrient.SetIconAlignment(this.btnConfigureSplit, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnConfigureSplit.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.btnConfigureSplit, ((int)(resources.GetObject("btnConfigureSplit.IconPadding"))));
			this.btnConfigureSplit.Name = "btnConfigureSplit";
			this.btnConfigureSplit.UseVisualStyleBackColor = true;
            this.btnConfigureSplit.Click += new System.EventHandler(this.btnConfigureSplit_Click);
			// 
			// btnAlternateOrient
			// 
			this.btnAlternateOrient.AccessibleDescription = null;
			this.btnAlternateOrient.AccessibleName = null;
			resources.ApplyResources(this.btnAlternateOrient, "btnAlternateOrient");
			this.btnAlternateOrient.BackgroundImage = null;
			this.errorOrient.SetError(this.btnAlternateOrient, resources.GetString("btnAlternateOrient.Error"));
			this.btnAlternateOrient.Font = null;
			this.errorOrient.SetIconAlignment(this.btnAlternateOrient, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnAlternateOrient.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.btnAlternateOrient, ((int)(resources.GetObject("btnAlternateOrient.IconPadding"))));
			this.btnAlternateOrient.Name = "btnAlternateOrient";
			this.btnAlternateOrient.UseVisualStyleBackColor = true;
			this.btnAlternateOrient.Click += new System.EventHandler(this.btnAlternateOrient_Click);
			// 
			// txtSize
			// 
			this.txtSize.AccessibleDescription = null;
			this.txtSize.AccessibleName = null;
			resources.ApplyResources(this.txtSize, "txtSize");
			this.txtSize.BackColor = System.Drawing.SystemColors.Control;
			this.txtSize.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.errorOrient.SetError(this.txtSize, resources.GetString("txtSize.Error"));
			this.txtSize.Font = null;
			this.errorOrient.SetIconAlignment(this.txtSize, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("txtSize.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.txtSize, ((int)(resources.GetObject("txtSize.IconPadding"))));
			this.txtSize.Name = "txtSize";
			// 
			// errorOrient
			// 
			this.errorOrient.ContainerControl = this;
			resources.ApplyResources(this.errorOrient, "errorOrient");
			// 
			// chkAutoSelect
			// 
			this.chkAutoSelect.AccessibleDescription = null;
			this.chkAutoSelect.AccessibleName = null;
			resources.ApplyResources(this.chkAutoSelect, "chkAutoSelect");
			this.chkAutoSelect.BackgroundImage = null;
			this.errorOrient.SetError(this.chkAutoSelect, resources.GetString("chkAutoSelect.Error"));
			this.chkAutoSelect.Font = null;
			this.errorOrient.SetIconAlignment(this.chkAutoSelect, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkAutoSelect.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.chkAutoSelect, ((int)(resources.GetObject("chkAutoSelect.IconPadding"))));
			this.chkAutoSelect.Name = "chkAutoSelect";
			this.chkAutoSelect.UseVisualStyleBackColor = true;
			this.chkAutoSelect.CheckedChanged += new System.EventHandler(this.chkAutoSelect_CheckedChanged);
			// 
			// settingsControl
			// 
			this.settingsControl.AccessibleDescription = null;
			this.settingsControl.AccessibleName = null;
			resources.ApplyResources(this.settingsControl, "settingsControl");
			this.settingsControl.BackgroundImage = null;
			this.settingsControl.BottomMargin = 0F;
			this.errorOrient.SetError(this.settingsControl, resources.GetString("settingsControl.Error"));
			this.settingsControl.HorzAlign = renteBex.Actions.Stationery.HAlign.Left;
			this.settingsControl.HorzOffset = 0F;
			this.errorOrient.SetIconAlignment(this.settingsControl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("settingsControl.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.settingsControl, ((int)(resources.GetObject("settingsControl.IconPadding"))));
			this.settingsControl.IsModified = false;
			this.settingsControl.LeftMargin = 0F;
			this.settingsControl.Name = "settingsControl";
			this.settingsControl.RightMargin = 0F;
			this.settingsControl.TopMargin = 0F;
			this.settingsControl.VertAlign = renteBex.Actions.Stationery.VAlign.Top;
			this.settingsControl.VertOffset = 0F;
			// 
			// btnConfigVar
			// 
			this.btnConfigVar.AccessibleDescription = null;
			this.btnConfigVar.AccessibleName = null;
			resources.ApplyResources(this.btnConfigVar, "btnConfigVar");
			this.btnConfigVar.BackgroundImage = null;
			this.errorOrient.SetError(this.btnConfigVar, resources.GetString("btnConfigVar.Error"));
			this.btnConfigVar.Font = null;
			this.errorOrient.SetIconAlignment(this.btnConfigVar, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnConfigVar.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.btnConfigVar, ((int)(resources.GetObject("btnConfigVar.IconPadding"))));
			this.btnConfigVar.Name = "btnConfigVar";
			this.btnConfigVar.UseVisualStyleBackColor = true;
			this.btnConfigVar.Click += new System.EventHandler(this.btnConfigVar_Click);
			// 
			// chkUseLastPage
			// 
			this.chkUseLastPage.AccessibleDescription = null;
			this.chkUseLastPage.AccessibleName = null;
			resources.ApplyResources(this.chkUseLastPage, "chkUseLastPage");
			this.chkUseLastPage.BackgroundImage = null;
			this.errorOrient.SetError(this.chkUseLastPage, resources.GetString("chkUseLastPage.Error"));
			this.chkUseLastPage.Font = null;
			this.errorOrient.SetIconAlignment(this.chkUseLastPage, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("chkUseLastPage.IconAlignment"))));
			this.errorOrient.SetIconPadding(this.chkUseLastPage, ((int)(resources.GetObject("chkUseLastPage.IconPadding"))));
			this.chkUseLastPage.Name = "chkUseLastPage";
			this.chkUseLastPage.UseVisualStyleBackColor = true;
			this.chkUseLastPage.CheckedChanged += new System.EventHandler(this.chkUseLastPage_CheckedChanged);
			// 
			// StationerySelectionControl
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.chkUseLastPage);
			this.Controls.Add(this.btnConfigVar);
			this.Controls.Add(this.chkAutoSelect);
			this.Controls.Add(this.txtSize);
			this.Controls.Add(this.btnAlternateOrient);
			this.Controls.Add(this.btnConfigureSplit);
			this.Controls.Add(this.chkSpitByText);
			this.Controls.Add(this.chkUsePageMarginsFile);
			this.Controls.Add(this.label2SkipPages);
			this.Controls.Add(this.label1SkipPages);
			this.Controls.Add(this.txtSkipRange);
			this.Controls.Add(this.chkSkipDifferentOrientation);
			this.Controls.Add(this.settingsControl);
			this.Controls.Add(this.chkOverlay);
			this.Controls.Add(this.chkUseSecondPage);
			this.Controls.Add(this.labelPageSize);
			this.Controls.Add(this.labelSubtype);
			this.Controls.Add(this.cmbSubtype);
			this.Controls.Add(this.labelFormName);
			this.Controls.Add(this.cmbForms);
			this.errorOrient.SetError(this, resources.GetString("$this.Error"));
			this.errorOrient.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this.errorOrient.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.Name = "StationerySelectionControl";
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.StationerySelectionControl_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.StationerySelectionControl_DragEnter);
			((System.ComponentModel.ISupportInitialize)(this.errorOrient)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
