/*
 * A dialog that lets the user pick a stationery and subtype for one PDF file, tune that
 * stationery's options, choose which client actions are enabled, and see a preview of the file
 * with the stationery applied. OnLoad fills the form combo and calls the form selection handler.
 * That handler fills the subtypes, loads the option controls from the Stationery object, and calls
 * UpdatePageSize and Preview. Preview runs AddStationery on a temp copy in a background task and
 * shows the result in the embedded viewer. The dontUpdate, subtypeChanging and isChecking flags
 * stop handlers from re-entering each other while code changes controls. A timer pulls the window
 * to the foreground, and it is paused around child dialogs.
 */
namespace renteBex.UI
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using renteBex.Actions;
	using renteBex.Actions.Email;
	using renteBex.Actions.Stationery;
	using renteBex.Core;
	using renteBex.Core.UI;
	using renteBex.UI.Properties;
	using NETCommon;
	using NETCommon.Shell;
	using NETCommon.UI.Utils;
	using Timer = System.Windows.Forms.Timer;

	/// <summary>
	/// The option controls write straight into the selected Stationery. The combo holds the same
	/// instances as Application.Current.Stationeries, so those changes outlive the dialog.
	/// </summary>
	public class AskOptionsForm : Form
	{
		/// <summary>
		/// Created and started in OnLoad with a 300 ms interval, and stopped and disposed in
		/// OnClosed.
		/// </summary>
		private Timer foreground;
		/// <summary>
		/// True while a child dialog or message box is open, so timer_Tick neither forces the
		/// foreground nor restarts the timer.
		/// </summary>
		private bool modalForm;
		/// <summary>
		/// Set once timer_Tick has forced the window forward. Every later tick returns before
		/// restarting the timer.
		/// </summary>
		private bool topmostSet;
		/// <summary>
		/// Makes Preview render even when both combo texts match the last preview. Preview resets
		/// it to false on every exit.
		/// </summary>
		private bool forcePrev;
		/// <summary>
		/// True while code changes cmbFormName itself. The form selection handler and
		/// chkUse2ndPage_CheckedChanged return at once, and the other option handlers skip their
		/// preview.
		/// </summary>
		private bool dontUpdate;
		/// <summary>
		/// True while the subtype handler loads chkUse2ndPage from the stationery, so
		/// chkUse2ndPage_CheckedChanged does not write that value back.
		/// </summary>
		private bool subtypeChanging;
		/// <summary>
		/// Stops listView1_ItemChecked from re-entering when it changes the Checked state of other
		/// rows.
		/// </summary>
		private bool isChecking;
		private IContainer components;
		private NETCommon.UI.Controls.GroupHeaderControl hdrStationery;
		private ComboBox cmbFormName;
		private Label label1;
		private Label label2;
		private ComboBox cmbSubtype;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl1;
		private ListView listView1;
		private ColumnHeader colActionName;
		private Button btnOk;
		private Button btnCancel;
		private Label label3;
		private TextBox txtSize;
		private NETCommon.UI.Controls.GroupHeaderControl groupHeaderControl2;
		private PdfViewerControl pdfViewer;
		private CheckBox chkAutoPreview;
		private ColumnHeader colActionRel;
		private TextBox txtAttName;
		private Label label4;
		private Button btnAdvanced;
		private CheckBox chkOverlay;
		private Label label2SkipPages;
		private Label label1SkipPages;
		private TextBox txtSkipRange;
		private CheckBox chkSkipDifferentOrientation;
		/// <summary>
		/// Temp PDF shown in the embedded viewer. ClosePreview deletes it before a new one is made
		/// and when the dialog closes.
		/// </summary>
		private string currentPreview = "";
		/// <summary>
		/// lastForm and lastSubtype hold the combo texts of the last preview. Preview compares them
		/// case-insensitively and skips rendering when both match.
		/// </summary>
		private string lastForm = "";
		private string lastSubtype = "";
		private CheckBox chkUse2ndPage;

		public bool DisableAdvancedBatch { get; set; }

		public string FilePath { get; set; }

		public AskOptionsForm(bool disableAdvancedBatch)
		{
			this.InitializeComponent();

			this.pdfViewer.SetSimplePreview();
			this.DisableAdvancedBatch = disableAdvancedBatch;
		}

		public bool AutomaticPreview
		{
			get { return this.chkAutoPreview.Checked; }
			// CheckedChanged fires only on a real change. Calling the handler directly makes sure
			// the preview is closed and the remembered texts are cleared even when the box was
			// already unchecked.
			set
			{
				this.chkAutoPreview.Checked = value;

				if (!value)
				{
					this.chkAutoPreview_CheckedChanged(null, null);
				}
			}
		}

		/// <summary>
		/// Strips a parenthesised number such as a copy counter from the file name. For "Invoice
		/// (2).pdf", '(' is at 8 and ')' at 10, the only char between them is a digit, so the
		/// result is "Invoice". Both parts are trimmed and joined with no space, so "A (1) B" gives
		/// "AB". Empty parentheses also count as a match.
		/// </summary>
		private string GetAttName(string filePath)
		{
			try
			{
				string fileName = Path.GetFileNameWithoutExtension(filePath);

				int iStart = fileName.LastIndexOf('(');
				if (iStart < 0)
				{
					return fileName;
				}

				int iEnd = fileName.LastIndexOf(')');
				if (iEnd < 0)
				{
					return fileName;
				}

				// A ')' that comes before the last '(' means there is no closed group at the end,
				// so the name is kept as it is.
				if (iStart > iEnd)
				{
					return fileName;
				}

				for (int i = iStart + 1; i < iEnd; i++)
				{
					if (!char.IsDigit(fileName[i]))
					{
						return fileName;
					}
				}

				string part1 = fileName.Substring(0, iStart);
				string part2 = fileName.Substring(iEnd + 1);

				return part1.Trim() + part2.Trim();
			}
			catch
			{
				return Path.GetFileNameWithoutExtension(filePath);
			}
		}

		public AskOptionsForm(string filePath, bool disableAdvancedBatch)
			: this(disableAdvancedBatch)
		{
			this.FilePath = filePath;

			// With no path the attachment name keeps its designer text.
			if (!string.IsNullOrEmpty(filePath))
			{
				this.txtAttName.Text = this.GetAttName(filePath);
			}
		}

		/// <summary>
		/// Rebuilds the rows from ClientActions in list order, so the row index matches the action
		/// order used by GetEnabled.
		/// </summary>
		private void LoadActionList()
		{
			this.listView1.Items.Clear();

			foreach (IAction action in Core.Application.Current.ClientActions)
			{
				ActionItem item = new ActionItem(action);

				this.listView1.Items.Add(item);

				// A failing ReInitControls is ignored, so one email action cannot stop the list
				// from loading.
				try
				{
					EmailAction emailAction = action as EmailAction;
					if (emailAction != null)
					{
						emailAction.ReInitControls();
					}
				}
				catch
				{

				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Cleared first, so a value read at the end of OnLoad is not one left over from an
			// earlier run.
			AppDomain.CurrentDomain.SetData("AutoSelectStat", null);

			this.cmbFormName.SelectedIndex = this.cmbFormName.Items.Add("<none>");

			foreach (Stationery stationery in Core.Application.Current.Stationeries)
			{
				int iPos = this.cmbFormName.Items.Add(stationery);

				if (stationery == Core.Application.Current.SelectedStationery)
				{
					this.cmbFormName.SelectedIndex = iPos;
				}
			}

			// Called directly, so the subtypes, page size and preview match the initial selection.
			this.cmbFormName_SelectedIndexChanged(null, null);

			this.LoadActionList();

			// The width minus 30 is split 1:2 between the columns. A width of 330 gives 100 and
			// 200.
			this.listView1.Columns[0].Width = (this.listView1.Width - 30) / 3;
			this.listView1.Columns[1].Width = 2 * (this.listView1.Width - 30) / 3;

			this.foreground = new Timer();
			this.foreground.Tick += new EventHandler(this.timer_Tick);
			this.foreground.Interval = 300;
			this.foreground.Start();

			// These Disable flags stay in force later, because the form selection handler
			// re-enables a control only when its flag is false.
			if (Core.Application.Current.Config.DisableAdvanced)
			{
				this.btnAdvanced.Enabled = false;
			}

			if (this.DisableAdvancedBatch)
			{
				this.btnAdvanced.Enabled = false;
			}

			if (Core.Application.Current.Config.DisablePageRange)
			{
				this.label1SkipPages.Enabled = this.txtSkipRange.Enabled = this.label2SkipPages.Enabled = false;
			}

			if (Core.Application.Current.Config.DisableDifferentOrientation)
			{
				this.chkSkipDifferentOrientation.Enabled = false;
			}

			if (Core.Application.Current.Config.DisableAutoPreview)
			{
				this.chkAutoPreview.Enabled = false;
			}

			if (Core.Application.Current.Config.DisableOverlay)
			{
				this.chkOverlay.Enabled = false;
			}

			if (Core.Application.Current.Config.DisableAttName)
			{
				this.txtAttName.Enabled = false;
				this.label4.Enabled = false;
			}

			if (Core.Application.Current.Config.DisableForm)
			{
				this.cmbFormName.Enabled = false;
			}

			if (Core.Application.Current.Config.Disable2ndPage)
			{
				this.chkUse2ndPage.Enabled = false;
			}

			string autoSelectStat = AppDomain.CurrentDomain.GetData("AutoSelectStat") as string;

			if (autoSelectStat != null)
			{
				// A match locks both combos and selects that form with dontUpdate set. The
				// selection handler does not run, so subtypes, size and preview are not reloaded
				// for it.
				int iPos = this.cmbFormName.FindStringExact(autoSelectStat);

				if (iPos >= 0)
				{
					this.dontUpdate = true;
					try
					{
						this.cmbFormName.Enabled = false;
						this.cmbSubtype.Enabled = false;
						this.cmbFormName.SelectedIndex = iPos;
					}
					finally
					{
						this.dontUpdate = false;
					}
				}
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			// Exceptions are ignored, for example when OnLoad never created the timer.
			try
			{
				this.foreground.Stop();
				this.foreground.Dispose();
			}
			catch
			{

			}

			base.OnClosed(e);
		}

		private void SuspendForeground()
		{
			this.modalForm = true;

			try
			{
				this.foreground.Stop();
			}
			catch
			{
			}

			// Dropping TopMost lets the child dialog appear above this form.
			this.TopMost = false;
		}

		private void ResumeForeground()
		{
			this.modalForm = false;

			try
			{
				this.foreground.Start();
			}
			catch
			{

			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			EventHandler clearTopMost = null;

			Timer timer = sender as Timer;

			// The timer is stopped while each tick runs and restarted only at the end. An early
			// return therefore leaves it stopped until ResumeForeground starts it again.
			timer.Stop();

			if (this.topmostSet)
			{
				return;
			}

			if (this.modalForm)
			{
				return;
			}

			// If another window has the foreground, this form is brought forward and made TopMost,
			// and a handler that clears TopMost is passed to ABitLater with 400. Once topmostSet
			// is true, the next tick stops polling. If the form already has the foreground,
			// TopMost is cleared and polling goes on.
			IntPtr fg = ForegroundWindow.GetForegroundWindow();
			if (fg != this.Handle)
			{
				ForegroundWindow.SetForegroundWindow(this.Handle);

				// modalForm is checked again after SetForegroundWindow and before restarting, so
				// an open child dialog leaves the timer stopped.
				if (this.modalForm)
				{
					return;
				}

				this.TopMost = true;
				this.topmostSet = true;

				if (clearTopMost == null)
				{
					clearTopMost = new EventHandler((o, ea) =>
					{
						this.TopMost = false;
					});
				}

				ABitLater.Execute(clearTopMost, 400);
			}
			else
			{
				this.TopMost = false;
			}

			if (this.modalForm)
			{
				return;
			}

			timer.Start();
		}

		private void Preview()
		{
			if (!this.chkAutoPreview.Checked)
			{
				return;
			}

			// The comparison uses combo text, not the objects. Option changes that keep the same
			// form and subtype need forcePrev to render again.
			if (!this.forcePrev && (this.lastForm.ToLower() == this.cmbFormName.Text.ToLower()) && (this.lastSubtype.ToLower() == this.cmbSubtype.Text.ToLower()))
			{
				return;
			}

			try
			{
				this.ClosePreview();

				Stationery stationery = this.cmbFormName.SelectedItem as Stationery;

				// Each preview gets a new temp copy of FilePath, and the previous one was deleted
				// just above.
				this.currentPreview = FileName.GetTempFile("pdf");

				FileName.SafeCopyFile(this.FilePath, this.currentPreview, true);
				
				try
				{
					if (stationery != null)
					{
						using (WaitCursor waitCursor = new WaitCursor(Resources.strRenteBexProcessing))
						{
							// The subtype is read on the UI thread before the task starts, because
							// the worker delegate must not touch the combo.
							string subtype = this.GetSelectedSubtype();

							SimpleAsyncTask task = SimpleAsyncTask.Start(delegate(object arg)
							{
								Core.Application.Current.AddStationery(this.currentPreview, stationery, subtype);
							});

							// Messages are pumped every 10 ms while AddStationery runs, so the
							// dialog keeps painting. Other handlers can run during this wait.
							while (!task.WaitForEnd(10))
							{
								System.Windows.Forms.Application.DoEvents();
							}
						}
					}

					this.pdfViewer.OpenDocument(this.currentPreview);

					if (stationery != null)
					{
						string autoSelectStat = AppDomain.CurrentDomain.GetData("AutoSelectStat") as string;

						// If processing stored a different form name under AutoSelectStat, both
						// combos are locked and that form is selected with dontUpdate set. The
						// handler does not run, so the preview shown is still the one just
						// rendered.
						if (autoSelectStat != null && autoSelectStat.ToLower() != stationery.FormName.ToLower())
						{
							this.cmbFormName.Enabled = false;
							this.cmbSubtype.Enabled = false;

							int iPos = this.cmbFormName.FindStringExact(autoSelectStat);

							if (iPos >= 0)
							{
								this.dontUpdate = true;
								try
								{
									this.cmbFormName.SelectedIndex = iPos;
								}
								finally
								{
									this.dontUpdate = false;
								}
							}
						}
					}
				}
				catch (Exception)
				{

				}
			}
			finally
			{
				// This runs even when processing fails, so the same selection is not retried until
				// forcePrev is set or the combo text changes.
				this.lastSubtype = this.cmbSubtype.Text;
				this.lastForm = this.cmbFormName.Text;

				this.forcePrev = false;
			}
		}

		private void ClosePreview()
		{
			this.pdfViewer.CloseDocument();

			FileName.SafeDeleteFile(this.currentPreview);
		}

		/// <summary>
		/// Removes the temp preview however the dialog is closed.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			this.ClosePreview();

			base.OnClosing(e);
		}

		private void btnPreview_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Opened by double-clicking the viewer. It renders into its own temp file, ignoring the
		/// auto-preview box and the last selection. It shows the result in a separate PdfViewerForm
		/// with the foreground timer paused, and always deletes that file afterwards.
		/// </summary>
		private void ProcessPreview()
		{
			Stationery stationery = this.cmbFormName.SelectedItem as Stationery;

			string preview = FileName.GetTempFile("pdf");

			FileName.SafeCopyFile(this.FilePath, preview, true);

			try
			{
				try
				{
					if (stationery != null)
					{
						using (WaitCursor waitCursor = new WaitCursor(Resources.strRenteBexProcessing))
						{
							string subtype = this.GetSelectedSubtype();

							SimpleAsyncTask task = SimpleAsyncTask.Start(delegate(object arg)
							{
								Core.Application.Current.AddStationery(preview, stationery, subtype);
							});

							while (!task.WaitForEnd(10))
							{
								System.Windows.Forms.Application.DoEvents();
							}
						}
					}

					this.modalForm = true;
					this.SuspendForeground();
					try
					{
						PdfViewerForm.ViewPdf(preview, this.FilePath, stationery != null ? stationery.FormName : "", stationery != null ? stationery.Subtype : "");
					}
					finally
					{
						this.ResumeForeground();
					}
				}
				catch (Exception ex)
				{
					// The timer is also paused around the error box, so the box is not pushed
					// behind the form.
					this.SuspendForeground();

					try
					{
						AppMessageBox.DisplayError(ex);
					}
					finally
					{
						this.ResumeForeground();
					}
				}
			}
			finally
			{
				FileName.SafeDeleteFile(preview);
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The preview is closed before DialogResult is set, because setting it closes the
			// modal dialog. OnClosing calls ClosePreview again.
			this.ClosePreview();

			this.DialogResult = DialogResult.OK;
		}

		private void cmbFormName_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.dontUpdate)
			{
				return;
			}

			// The flag also mutes the option checkbox handlers while their values are loaded from
			// the stationery further down.
			this.dontUpdate = true;

			try
			{
				Stationery stationery = this.cmbFormName.SelectedItem as Stationery;

				if (stationery == null)
				{
					this.cmbSubtype.Items.Clear();
					this.cmbSubtype.Enabled = false;

					this.UpdatePageSize();

					this.Preview();

					this.chkOverlay.Enabled = false;
					this.label1SkipPages.Enabled = this.label2SkipPages.Enabled = this.txtSkipRange.Enabled = this.chkSkipDifferentOrientation.Enabled = this.chkUse2ndPage.Enabled = false;
				}
				else
				{
					if (!Core.Application.Current.Config.DisableOverlay)
					{
						this.chkOverlay.Enabled = true;
					}

					if (!Core.Application.Current.Config.DisablePageRange)
					{
						this.label1SkipPages.Enabled = this.label2SkipPages.Enabled = this.txtSkipRange.Enabled = true;
					}

					if (!Core.Application.Current.Config.DisableDifferentOrientation)
					{
						this.chkSkipDifferentOrientation.Enabled = true;
					}

					if (!Core.Application.Current.Config.Disable2ndPage)
					{
						this.chkUse2ndPage.Enabled = true;
					}

					// Programmatic SelectedIndex changes also raise the subtype handler. Repeated
					// Preview calls with unchanged text return early.
					this.cmbSubtype.SelectedIndex = -1;

					this.cmbSubtype.Items.Clear();
					this.cmbSubtype.Items.AddRange(stationery.GetSubtypesEx());

					if (this.cmbSubtype.Items.Count > 0)
					{
						this.cmbSubtype.Enabled = true;

						// Selects the subtype whose Name equals stationery.Subtype, or index 0 if
						// none matches. For subtypes A, B, C with "B" stored, index 1 is chosen.
						int iPos = 0;

						for (int i = 0; i < this.cmbSubtype.Items.Count; i++)
						{
							StationerySubtype ss = this.cmbSubtype.Items[i] as StationerySubtype;

							if (ss.Name == stationery.Subtype)
							{
								iPos = i;

								break;
							}
						}

						this.cmbSubtype.SelectedIndex = iPos;
						this.cmbSubtype_SelectedIndexChanged(null, null);
					}
					else
					{
						this.cmbSubtype_SelectedIndexChanged(null, null);

						this.cmbSubtype.Enabled = false;

						this.chkUse2ndPage.Checked = stationery.UseSecondPage;

						this.UpdatePageSize();

						this.Preview();
					}

					this.chkOverlay.Checked = stationery.Overlay;
					this.chkSkipDifferentOrientation.Checked = stationery.SkipDifferentOrientation;
					this.txtSkipRange.Text = stationery.SkipPageRange;
				}
			}
			finally
			{
				this.dontUpdate = false;
			}
		}

		/// <summary>
		/// Display stationery and printable page size of the selected stationery and subtype
		/// </summary>
		public void UpdatePageSize()
		{
			Stationery stationery = this.GetSelectedStationery();

			string subtype = this.GetSelectedSubtype();

			if (stationery == null)
			{
				this.txtSize.Text = "";
				return;
			}

			SizeF pageSize = stationery.GetPageSize(subtype);

			if (pageSize.IsEmpty)
			{
				this.txtSize.Text = "";
				return;
			}


			// For a 210 x 297 page with margins of 5 left, 5 right, 10 top and 10 bottom, the text
			// is "210 x 297 mm, 200 x 277 mm". Math.Round rounds halves to even, so 210.5 shows as
			// 210.
			SizeF printablePageSize = new SizeF(pageSize.Width - (stationery.PrinterMargins.Left + stationery.PrinterMargins.Right),
				pageSize.Height - (stationery.PrinterMargins.Top + stationery.PrinterMargins.Bottom));

			string totalPageSize = string.Format("{0} x {1} mm", (int)Math.Round(pageSize.Width, 0), (int)Math.Round(pageSize.Height, 0));


			string printablePageSizeString = string.Format("{0} x {1} mm", (int)Math.Round(printablePageSize.Width), (int)Math.Round(printablePageSize.Height));
			this.txtSize.Text = totalPageSize + ", " + printablePageSizeString;
		}

		public Stationery GetSelectedStationery()
		{
			return this.cmbFormName.SelectedItem as Stationery;
		}

		public string GetSelectedSubtype()
		{
			// Gives "" when nothing is selected or the item is not a StationerySubtype, such as
			// the designer's string items.
			StationerySubtype ss = cmbSubtype.SelectedItem as StationerySubtype;

			if (ss == null)
			{
				return "";
			}

			return ss.Name;
		}

		public bool[] GetEnabled()
		{
			// Holds one entry per row in list order, taken from the rows' check state.
			bool[] actionsSelected = new bool[this.listView1.Items.Count];

			for (int n = 0; n < this.listView1.Items.Count; n++)
			{
				actionsSelected[n] = this.listView1.Items[n].Checked;
			}

			return actionsSelected;
		}

		private void cmbSubtype_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.subtypeChanging = true;
			try
			{
				Stationery stationery = this.GetSelectedStationery();

				try
				{
					StationerySubtype ss = cmbSubtype.SelectedItem as StationerySubtype;

					if (ss != null)
					{
						this.chkUse2ndPage.Checked = stationery.GetUse2ndPage(ss.Name);
					}
					else
					{
						this.chkUse2ndPage.Checked = stationery.UseSecondPage;
					}
				}
				catch
				{

				}

				this.UpdatePageSize();

				this.Preview();
			}
			finally
			{
				this.subtypeChanging = false;
			}
		}

		private void pdfViewer_DoubleClick(object sender, EventArgs e)
		{
			this.ProcessPreview();
		}

		private void chkAutoPreview_CheckedChanged(object sender, EventArgs e)
		{
			if (this.chkAutoPreview.Checked)
			{
				this.Preview();
			}
			else
			{
				this.ClosePreview();

				// Clearing the remembered texts makes re-checking the box render again even if the
				// selection is unchanged.
				this.lastForm = this.lastSubtype = "";
			}
		}

		public string AttachmanetName
		{
			get
			{
				return this.txtAttName.Text;
			}
			set
			{
				this.txtAttName.Text = value;
			}
		}

		private void txtAttName_MouseClick(object sender, MouseEventArgs e)
		{
			this.txtAttName.SelectAll();
		}

		/// <summary>
		/// Opens the action editor with the foreground timer paused, then rebuilds the rows from
		/// the edited ClientActions. The unforced Preview renders only if the combo texts changed.
		/// </summary>
		private void btnAdvanced_Click(object sender, EventArgs e)
		{
			this.SuspendForeground();

			try
			{
				ActionListEditorFrm frm = new ActionListEditorFrm(
					Core.Application.Current.ClientActions,
					Core.Application.Current.Config.AllowAddRemove,
					Core.Application.Current.Config.AllowChangeOrder,
					Core.Application.Current.Config.AllowImport)
				{
					IgnoreStationeryAction = Core.Application.IsClient
				};

				frm.ShowDialog();

				this.LoadActionList();

				this.Preview();
			}
			finally
			{
				this.ResumeForeground();
			}
		}

		private void chkOverlay_CheckedChanged(object sender, EventArgs e)
		{
			Stationery stationery = this.GetSelectedStationery();

			if (stationery == null)
			{
				return;
			}

			// Stored on the shared Stationery at once. When auto preview is on and no load is in
			// progress, a forced preview shows the change.
			stationery.Overlay = this.chkOverlay.Checked;

			if (!dontUpdate && this.chkAutoPreview.Checked)
			{
				this.forcePrev = true;
				this.Preview();
			}
		}

		private void txtSkipRange_Validated(object sender, EventArgs e)
		{
			Stationery stationery = this.GetSelectedStationery();

			if (stationery == null)
			{
				return;
			}

			// The text is stored as typed, without parsing, when the box is validated on losing
			// focus.
			stationery.SkipPageRange = this.txtSkipRange.Text;

			if (!dontUpdate && this.chkAutoPreview.Checked)
			{
				this.forcePrev = true;
				this.Preview();
			}
		}

		private void chkSkipDifferentOrientation_CheckedChanged(object sender, EventArgs e)
		{
			Stationery stationery = this.GetSelectedStationery();

			if (stationery == null)
			{
				return;
			}

			stationery.SkipDifferentOrientation = this.chkSkipDifferentOrientation.Checked;

			if (!dontUpdate && this.chkAutoPreview.Checked)
			{
				this.forcePrev = true;
				this.Preview();
			}
		}

		private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (this.isChecking)
			{
				return;
			}

			this.isChecking = true;
			try
			{
				ActionItem item = e.Item as ActionItem;
				if (item != null)
				{
					item.Action.Enabled = item.Checked;
				}

				// In exclusive mode, checking one row unchecks and disables all others. Unchecking
				// a row leaves no action enabled. isChecking stops the Checked changes made here
				// from re-entering.
				if (Core.Application.Current.Config.ExclusiveAct)
				{
					if (item.Checked)
					{
						foreach (ActionItem itemt in this.listView1.Items)
						{
							if (itemt != item)
							{
								itemt.Action.Enabled = false;
								itemt.Checked = false;
							}
							else
							{
								itemt.Action.Enabled = true;
								itemt.Checked = true;
							}
						}
					}
				}
			}
			finally
			{
				this.isChecking = false;
			}
		}

		private void chkUse2ndPage_CheckedChanged(object sender, EventArgs e)
		{
			if (this.dontUpdate)
			{
				return;
			}

			if (this.subtypeChanging)
			{
				return;
			}

			Stationery stationery = this.GetSelectedStationery();

			try
			{
				StationerySubtype ss = cmbSubtype.SelectedItem as StationerySubtype;

				// With a subtype selected the flag is stored for that subtype, otherwise for the
				// whole stationery. The following Preview is not forced, so it renders only if the
				// combo texts differ from the last preview.
				if (ss != null)
				{
					stationery.SetUse2ndPage(this.chkUse2ndPage.Checked, ss.Name);
				}
				else
				{
					stationery.UseSecondPage = this.chkUse2ndPage.Checked;
				}
			}
			catch
			{

			}

			this.UpdatePageSize();

			this.Preview();
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AskOptionsForm));
			this.hdrStationery = new NETCommon.UI.Controls.GroupHeaderControl();
			this.cmbFormName = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cmbSubtype = new System.Windows.Forms.ComboBox();
			this.groupHeaderControl1 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.listView1 = new System.Windows.Forms.ListView();
			this.colActionName = new System.Windows.Forms.ColumnHeader();
			this.colActionRel = new System.Windows.Forms.ColumnHeader();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.txtSize = new System.Windows.Forms.TextBox();
			this.groupHeaderControl2 = new NETCommon.UI.Controls.GroupHeaderControl();
			this.pdfViewer = new renteBex.Core.UI.PdfViewerControl();
			this.chkAutoPreview = new System.Windows.Forms.CheckBox();
			this.txtAttName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.btnAdvanced = new System.Windows.Forms.Button();
			this.chkOverlay = new System.Windows.Forms.CheckBox();
			this.label2SkipPages = new System.Windows.Forms.Label();
			this.label1SkipPages = new System.Windows.Forms.Label();
			this.txtSkipRange = new System.Windows.Forms.TextBox();
			this.chkSkipDifferentOrientation = new System.Windows.Forms.CheckBox();
			this.chkUse2ndPage = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// hdrStationery
			// 
			resources.ApplyResources(this.hdrStationery, "hdrStationery");
			this.hdrStationery.Name = "hdrStationery";
			// 
			// cmbFormName
			// 
			this.cmbFormName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFormName.FormattingEnabled = true;
			resources.ApplyResources(this.cmbFormName, "cmbFormName");
			this.cmbFormName.Name = "cmbFormName";
			this.cmbFormName.SelectedIndexChanged += new System.EventHandler(this.cmbFormName_SelectedIndexChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// cmbSubtype
			// 
			this.cmbSubtype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSubtype.FormattingEnabled = true;
			this.cmbSubtype.Items.AddRange(new object[] {
            resources.GetString("cmbSubtype.Items"),
            resources.GetString("cmbSubtype.Items1"),
            resources.GetString("cmbSubtype.Items2")});
			resources.ApplyResources(this.cmbSubtype, "cmbSubtype");
			this.cmbSubtype.Name = "cmbSubtype";
			this.cmbSubtype.SelectedIndexChanged += new System.EventHandler(this.cmbSubtype_SelectedIndexChanged);
			// 
			// groupHeaderControl1
			// 
			resources.ApplyResources(this.groupHeaderControl1, "groupHeaderControl1");
			this.groupHeaderControl1.Name = "groupHeaderControl1";
			// 
			// listView1
			// 
			resources.ApplyResources(this.listView1, "listView1");
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colActionName,
            this.colActionRel});
			this.listView1.FullRowSelect = true;
			this.listView1.Name = "listView1";
			this.listView1.ShowItemToolTips = true;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
			// 
			// colActionName
			// 
			resources.ApplyResources(this.colActionName, "colActionName");
			// 
			// colActionRel
			// 
			resources.ApplyResources(this.colActionRel, "colActionRel");
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// txtSize
			// 
			resources.ApplyResources(this.txtSize, "txtSize");
			this.txtSize.Name = "txtSize";
			this.txtSize.ReadOnly = true;
			// 
			// groupHeaderControl2
			// 
			resources.ApplyResources(this.groupHeaderControl2, "groupHeaderControl2");
			this.groupHeaderControl2.Name = "groupHeaderControl2";
			// 
			// pdfViewer
			// 
			resources.ApplyResources(this.pdfViewer, "pdfViewer");
			this.pdfViewer.Name = "pdfViewer";
			this.pdfViewer.DoubleClick += new System.EventHandler(this.pdfViewer_DoubleClick);
			// 
			// chkAutoPreview
			// 
			resources.ApplyResources(this.chkAutoPreview, "chkAutoPreview");
			this.chkAutoPreview.Name = "chkAutoPreview";
			this.chkAutoPreview.UseVisualStyleBackColor = true;
			this.chkAutoPreview.CheckedChanged += new System.EventHandler(this.chkAutoPreview_CheckedChanged);
			// 
			// txtAttName
			// 
			resources.ApplyResources(this.txtAttName, "txtAttName");
			this.txtAttName.Name = "txtAttName";
			this.txtAttName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtAttName_MouseClick);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// btnAdvanced
			// 
			resources.ApplyResources(this.btnAdvanced, "btnAdvanced");
			this.btnAdvanced.Name = "btnAdvanced";
			this.btnAdvanced.UseVisualStyleBackColor = true;
			this.btnAdvanced.Click += new System.EventHandler(this.btnAdvanced_Click);
			// 
			// chkOverlay
			// 
			resources.ApplyResources(this.chkOverlay, "chkOverlay");
			this.chkOverlay.Name = "chkOverlay";
			this.chkOverlay.UseVisualStyleBackColor = true;
			this.chkOverlay.CheckedChanged += new System.EventHandler(this.chkOverlay_CheckedChanged);
			// 
			// label2SkipPages
			// 
			resources.ApplyResources(this.label2SkipPages, "label2SkipPages");
			this.label2SkipPages.Name = "label2SkipPages";
			// 
			// label1SkipPages
			// 
			resources.ApplyResources(this.label1SkipPages, "label1SkipPages");
			this.label1SkipPages.Name = "label1SkipPages";
			// 
			// txtSkipRange
			// 
			resources.ApplyResources(this.txtSkipRange, "txtSkipRange");
			this.txtSkipRange.Name = "txtSkipRange";
			this.txtSkipRange.Validated += new System.EventHandler(this.txtSkipRange_Validated);
			// 
			// chkSkipDifferentOrientation
			// 
			resources.ApplyResources(this.chkSkipDifferentOrientation, "chkSkipDifferentOrientation");
			this.chkSkipDifferentOrientation.Name = "chkSkipDifferentOrientation";
			this.chkSkipDifferentOrientation.UseVisualStyleBackColor = true;
			this.chkSkipDifferentOrientation.CheckedChanged += new System.EventHandler(this.chkSkipDifferentOrientation_CheckedChanged);
			// 
			// chkUse2ndPage
			// 
			resources.ApplyResources(this.chkUse2ndPage, "chkUse2ndPage");
			this.chkUse2ndPage.Name = "chkUse2ndPage";
			this.chkUse2ndPage.UseVisualStyleBackColor = true;
			this.chkUse2ndPage.CheckedChanged += new System.EventHandler(this.chkUse2ndPage_CheckedChanged);
			// 
			// AskOptionsForm
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.chkUse2ndPage);
			this.Controls.Add(this.label2SkipPages);
			this.Controls.Add(this.label1SkipPages);
			this.Controls.Add(this.txtSkipRange);
			this.Controls.Add(this.chkSkipDifferentOrientation);
			this.Controls.Add(this.chkOverlay);
			this.Controls.Add(this.btnAdvanced);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtAttName);
			this.Controls.Add(this.chkAutoPreview);
			this.Controls.Add(this.pdfViewer);
			this.Controls.Add(this.groupHeaderControl2);
			this.Controls.Add(this.txtSize);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.groupHeaderControl1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cmbSubtype);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cmbFormName);
			this.Controls.Add(this.hdrStationery);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AskOptionsForm";
			this.ShowIcon = false;
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}


	/// <summary>
	/// List row for one action. Its text is DisplayName when that is non-empty, otherwise Name. The
	/// second column shows RelevantInfo, and the check box starts from action.Enabled.
	/// </summary>
	public class ActionItem : ListViewItem
	{
		public IAction Action { get; private set; }

		public ActionItem(IAction action) : base(action.Name)
		{
			this.Action = action;

			this.Checked = action.Enabled;

			if (!string.IsNullOrEmpty(action.DisplayName))
			{
				this.Text = action.DisplayName;
			}

			this.SubItems.Add(this.Action.RelevantInfo);
		}
	}
}
