/*
 * Runs the parent editor's template test on a chosen PDF and shows the outcome as a painted
 * report. buttonTest_Click saves through the parent and calls parent.Test. It then runs the same
 * drawing routines in measure mode to size two scrollable result panels. The radio buttons choose
 * which panel is visible, and each panel's Paint handler redraws from the stored testResult.
 * Changing the PDF path discards the result. When the user closes the window it is hidden and the
 * parent is notified, so the same instance can be shown again later.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace PDFmdx
{
	public partial class TestForm:Form
	{
		PDFmdxEditor parent;
		string templatesFolder = "";
		TestResult testResult = null;

		/// <summary>
		/// Write-only; the folder is passed to parent.Test on every run.
		/// </summary>
		public string TemplatesFolder { set { templatesFolder = value; } }

		public TestForm(PDFmdxEditor parent)
		{
			InitializeComponent();
			this.parent = parent;
		}

		/// <summary>
		/// Assigning the path raises TextChanged, which clears the result if the text differs; the
		/// explicit reset covers an unchanged path.
		/// </summary>
		public void ShowTest(string pdfPath)
		{
			textBoxPdf.Text = pdfPath;
			testResult = null;
			labelNoMatch.Visible = false;
			labelMatch.Visible = false;
			this.Show();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Cancelling a user close keeps the form alive for the next ShowTest; closes for any
			// other reason proceed normally.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
				parent.CloseTest();
				return;
			}
			base.OnFormClosing(e);
		}

		public void HideTest()
		{
			Hide();
		}

		private void buttonPdf_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				// Pre-selects the current path only when that file still exists.
				if ((textBoxPdf.Text.Length > 0) && File.Exists(textBoxPdf.Text))
					dialog.FileName = textBoxPdf.Text;
				dialog.Filter = RalveLia.Properties.Resources.pdf + "|*.pdf";
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					textBoxPdf.Text = dialog.FileName;
					// Also covers reselecting the same file, where TextChanged would not fire.
					Clear();
				}
			}
		}

		/// <summary>
		/// Only one result panel is visible at a time, and it is placed at panel1's origin so both
		/// panels use the same scroll area.
		/// </summary>
		void ShowPanel()
		{
			if (radioButtonExtraction.Checked)
			{
				panelSplit.Visible = false;
				panelTexts.Visible = true;
				panelTexts.Location = new Point(0, 0);
				panelTexts.Refresh();
			}
			else
			{
				panelTexts.Visible = false;
				panelSplit.Visible = true;
				panelSplit.Location = new Point(0, 0);
				panelSplit.Refresh();
			}
		}

		/// <summary>
		/// Returns the y just below one page's box. With measure true it draws nothing but advances
		/// y exactly as drawing would, so callers get the height. Example: dy=15, y=18, two triades
		/// and no groups: y goes 33, 55, 77; the box height is 77-18+7=66; it returns 77.
		/// </summary>
		int DrawPage(Graphics g, int page, int y, int dy, bool measure)
		{
			TestPage tp = testResult.GetPage(page);

			int y1 = y;
			y += dy;
			foreach (TestTriade tt in tp.GetTriades())
			{
				if (!measure)
				{
					int x = dy + 16;
					g.DrawString(tt.TestField + ":", this.Font, Brushes.Black, new Point(x, y));
					x += (int)g.MeasureString(tt.TestField + ": ", this.Font).Width + 4;
					g.DrawString(tt.TestValue, this.Font, Brushes.Black, new Point(x, y));
					x += (int)g.MeasureString(tt.TestValue + " ", this.Font).Width + 4;
					g.DrawString("(" + tt.TestText + ")", this.Font, Brushes.Gray, new Point(x, y));
				}
				// Integer arithmetic: dy=15 gives a 22-pixel step.
				y += 3 * dy / 2;
			}
			TestGroup[] g1 = tp.GetGroups();
			if (g1.Length > 0)
			{
				y += 16;
				if (!measure)
					g.DrawLine(Pens.DarkGray, 32, y, panelTexts.Width - 33, y);
				//Draw title
				Rectangle rect = new Rectangle((panelTexts.Width - 33) / 2 - 24, y - 8, 80, 16);
				if (!measure)
				{
					g.FillRectangle(SystemBrushes.Window, rect);
					g.DrawRectangle(Pens.DarkGray, rect);
				}
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				if (!measure)
					g.DrawString(RalveLia.Properties.Resources.sliding1, this.Font, Brushes.Black, rect, sf);

				y += 8;
				foreach (TestGroup tg in g1)
				{
					y += 8;
					foreach (TestTriade tt in tg.GetTriades())
					{
						if (!measure)
						{
							int x = dy + 16;
							g.DrawString(tt.TestField + ":", this.Font, Brushes.Black, new Point(x, y));
							x += (int)g.MeasureString(tt.TestField + ": ", this.Font).Width + 4;
							g.DrawString(tt.TestValue, this.Font, Brushes.Black, new Point(x, y));
							x += (int)g.MeasureString(tt.TestValue, this.Font).Width + 4;
							g.DrawString("(" + tt.TestText + ")", this.Font, Brushes.Gray, new Point(x, y));
						}
						y += dy + 4;
					}
					if (!measure)
						g.DrawLine(Pens.LightGray, 32, y + 9, panelTexts.Width - 33, y + 9);
					y += 16;
				}
				// Pulls the box bottom back up toward the last group's separator line.
				y -= 7 + dy / 2;
			}

			//Draw box
			Rectangle rect2 = new Rectangle(16, y1, panelTexts.Width - 33, y - y1 + dy / 2);
			// Applied after rect2 is built, so this only adds spacing below the box.
			if (g1.Length > 0)
				y += 5;
			if (!measure)
				g.DrawRectangle(Pens.DarkGray, rect2);
			//Draw title
			int x1 = 16 + (panelTexts.Width - 32) / 2;
			Rectangle rect3 = new Rectangle(x1 - 16, y1 - 8, 32, 16);
			if (!measure)
			{
				g.FillRectangle(SystemBrushes.Window, rect3);
				g.DrawRectangle(Pens.DarkGray, rect3);
			}
			StringFormat sf1 = new StringFormat();
			sf1.Alignment = StringAlignment.Center;
			sf1.LineAlignment = StringAlignment.Center;
			rect3.Offset(0, 1);
			if (!measure)
				g.DrawString(testResult.GetOrigPage(page).ToString(), this.Font, Brushes.Black, rect3, sf1);

			return y;
		}

		int DrawPages(Graphics g, bool measure)
		{
			// With no result nothing is painted, and the height is 0.
			if (testResult == null)
				return 0;
			// The sample string has ascenders and descenders, giving a full line height.
			int dy = (int)g.MeasureString("gMy", this.Font).Height;
			int y = dy + 3;
			int[] dd = testResult.GetDeletedPages();
			if (dd.Length > 0)
			{
				string s = RalveLia.Properties.Resources.deleted + ": ";
				// Page numbers are shown one-based: {0,3} gives "1,4".
				foreach (int d in dd)
					s += (d + 1).ToString() + ",";
				s = s.TrimEnd(',');
				if (!measure)
					g.DrawString(s, this.Font, Brushes.Black, 29, y);
				y += 2 * dy;
			}
			foreach (int p in testResult.GetPages())
				y = DrawPage(g, p, y, dy, measure) + 16;

			return y + 1;
		}

		/// <summary>
		/// Draws one row per split, listing its original page numbers. When alone is false, the
		/// rows are indented 16 pixels and framed by an outer box. Each row advances 16+2*dy.
		/// </summary>
		int DrawMerge(Graphics g, TestMerge merge, bool alone, int y, int dy, bool measure)
		{
			int y1 = y;
			int x1 = 16;
			if (!alone)
			{
				y += 16;
				x1 += 16;
			}
			foreach (TestSplit split in merge.GetSplits())
			{
				if (!measure)
					g.DrawRectangle(Pens.LightGray, 
						new Rectangle(x1, y, panelTexts.Width - x1 - 33, dy + 16));
				string s = RalveLia.Properties.Resources.pages + "   ";
				foreach (int p in split.GetPages())
					s += testResult.GetOrigPage(p).ToString() + ",";
				s = s.TrimEnd(',');
				if (!measure)
					g.DrawString(s, this.Font, Brushes.Black, new Point(dy + x1, y + 8));
				y += 16 + 2 * dy;
			}
			if (!alone)
			{
				if(!measure)
					g.DrawRectangle(Pens.DarkGray, new Rectangle(16, y1, panelTexts.Width - 33, y - y1 + 2));
				y += 18;
			}

			return y;
		}

		int DrawSplits(Graphics g, bool measure)
		{
			if (testResult == null)
				return 0;
			int dy = (int)g.MeasureString("gMy", this.Font).Height;
			int y = dy + 3;
			TestMerge[] tms = testResult.GetMerges();

			for (int i = 0; i < tms.Length; i++)
				y = DrawMerge(g, tms[i], false, y, dy, measure);

			return y + 1;
		}

		/// <summary>
		/// Widest measured field name and field text among the page-level triades of the last test.
		/// </summary>
		int tab1 = 0, tab2 = 0;
		
		/// <summary>
		/// The test runs synchronously on the UI thread, so the controls are put into a busy state
		/// first and restored at the end.
		/// </summary>
		private void buttonTest_Click(object sender, EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			panel1.AutoScrollPosition = new Point(0, 0);
			buttonTest.Enabled = false;
			panelSplit.Visible = false;
			panelTexts.Visible = false;
			pictureBoxWheel.Visible = true;
			labelMatch.Visible = false;
			labelNoMatch.Visible = false;
			// Lets the wait cursor and wheel paint before the blocking test.
			Application.DoEvents();
			// Saves first so the test uses the editor's current templates.
			parent.Save();
			testResult = parent.Test(textBoxPdf.Text, templatesFolder, false);

			tab1 = 0;
			using (Graphics g = this.CreateGraphics())
			{
				foreach (int page in testResult.GetPages())
				{
					TestPage tp = testResult.GetPage(page);
					foreach (TestTriade tt in tp.GetTriades())
					{
						int x = (int)g.MeasureString(tt.TestField, this.Font).Width;
						if (x > tab1)
							tab1 = x;
						x = (int)g.MeasureString(tt.TestText, this.Font).Width;
						if (x > tab2)
							tab2 = x;
					}
				}
				// A measure-only pass gives each panel its full content height, so panel1's
				// autoscroll covers the whole report.
				int y = DrawPages(g, true);
				panelTexts.Size = new Size(panelTexts.Size.Width, y);
				y = DrawSplits(g, true);
				panelSplit.Size = new Size(panelSplit.Size.Width, y);
			}

			pictureBoxWheel.Visible = false;
			ShowPanel();
			if (testResult.Match)
			{
				labelMatch.Visible = true;
				labelNoMatch.Visible = false;
			}
			else
			{
				labelMatch.Visible = false;
				labelNoMatch.Visible = true;
			}
			buttonTest.Enabled = true;
			this.Cursor = Cursors.Default;
		}

		private void radioButtonExtraction_CheckedChanged(object sender, EventArgs e)
		{
			// Checking one radio button unchecks the other, so this runs for both; ShowPanel
			// depends only on the current state.
			ShowPanel();
		}

		private void radioButtonSplit_CheckedChanged(object sender, EventArgs e)
		{
			ShowPanel();
		}

		private void panelTexts_Paint(object sender, PaintEventArgs e)
		{
			DrawPages(e.Graphics, false);
		}

		private void panelSplit_Paint(object sender, PaintEventArgs e)
		{
			DrawSplits(e.Graphics, false);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Hide();
		}

		private void textBoxPdf_TextChanged(object sender, EventArgs e)
		{
			Clear();
		}

		void Clear()
		{
			// Refresh repaints the panels empty, because the draw routines return early on null.
			testResult = null;
			panelSplit.Refresh();
			panelTexts.Refresh();
			labelNoMatch.Visible = false;
		}
	}

	/// <summary>
	/// Double buffering avoids flicker while painting. ResizeRedraw repaints on resize, because the
	/// layout depends on the panel width.
	/// </summary>
	class ResultPanel:Panel
	{
		public ResultPanel()
		{
			DoubleBuffered = true;
			ResizeRedraw = true;
		}
	}
}
