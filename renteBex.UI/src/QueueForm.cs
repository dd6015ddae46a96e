/*
 * Lets the user build an ordered queue of PDF files, then rename, reorder, view and remove them,
 * and finally merge the queue into one file that is handed to the main client form. The grid is
 * bound to the application's shared FileQueue. Each action that changes the queue first ends any
 * pending rename, then changes the queue, saves it and refreshes the controls through
 * EnableButtons. Context-menu items copy their enabled state from the toolbar buttons and forward
 * their clicks to them, so the logic lives in the button handlers. While the form is loaded it
 * acts as an application-wide message filter for the Delete, Insert and F2 keys, and its window
 * bounds are read from and written back to the shared config.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using renteBex.Core;
using renteBex.UI.Properties;
using NETCommon;
using NETCommon.UI.Utils;
using NETCommon.Shell;
using System.Runtime.InteropServices;

namespace renteBex.UI {
    public partial class QueueForm: Form, IMessageFilter {
        /// <summary>
        /// Raw Win32 message ids that PreFilterMessage compares with Message.Msg before any control
        /// sees the message.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_LBUTTONDOWN = 0x0201;

        /// <summary>
        /// Accepts only files with the pdf extension dropped on the grid and raises Drop, which
        /// handler_Drop handles.
        /// </summary>
        private DragDropHandler handler;
        /// <summary>
        /// Receives the merged file in btnProcess_Click, so it must be set before Process is used.
        /// </summary>
        public MainFormClient frmClient;

        /// <summary>
        /// Win32 calls used by timer_Tick and tsi_MouseEnter to bring this window to the front and
        /// make it active.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern int SetActiveWindow(IntPtr hWnd);

        /// <summary>
        /// The same instance as Application.Current.Q, so changes made here are seen by any other
        /// code that holds that queue.
        /// </summary>
        public FileQueue Q { get; private set; }
       
        public QueueForm(MainFormClient frmClient) {
            // Must run first so that gridFiles exists before Init binds it to the queue.
            InitializeComponent();
            Q = renteBex.Core.Application.Current.Q;
            gridFiles.Init(Q);
            // The designer makes the grid read-only. Here the grid is opened and then every column
            // except DisplayName is locked again, so the display name is the only value the user
            // can edit.
            gridFiles.ReadOnly = false;
            foreach(DataGridViewColumn col in gridFiles.Columns) {
                if(col.Name == "DisplayName") {
                    col.ReadOnly = false;
                } else {
                    col.ReadOnly = true;
                }

                // Sorting is off so that the row order shown stays the order that Move Up and Move
                // Down change.
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            EnableButtons();
            handler = new DragDropHandler(gridFiles, new string[] { "pdf" });
            handler.Drop += new EventHandler<DragDropHandlerEventArgs>(handler_Drop);

            this.frmClient = frmClient;

            // EnableButtons sets only the buttons, and these handlers copy each button's state to
            // its menu item. mnuRemoveAll and mnuRename have no button, so EnableButtons sets them
            // directly.
            btnInsert.EnabledChanged += delegate(object sender, EventArgs e) {
                mnuInsert.Enabled = btnInsert.Enabled;
            };

            btnDelete.EnabledChanged += delegate(object sender, EventArgs e) {
                mnuRemove.Enabled = btnDelete.Enabled;
            };

            btnMoveDown.EnabledChanged += delegate(object sender, EventArgs e) {
                mnuMoveDown.Enabled = btnMoveDown.Enabled;
            };

            btnMoveUp.EnabledChanged += delegate(object sender, EventArgs e) {
                mnuMoveUp.Enabled = btnMoveUp.Enabled;
            };

            btnView.EnabledChanged += delegate(object sender, EventArgs e) {
                mnuView.Enabled = btnView.Enabled;
            };

            btnProcess.EnabledChanged += delegate(object sender, EventArgs e) {
                mnuProcessQueue.Enabled = btnProcess.Enabled;
            };

            // Menu clicks go through PerformClick so each menu item and its button run the same
            // handler.
            mnuInsert.Click += delegate(object sender, EventArgs e) {
                btnInsert.PerformClick();
            };

            mnuRemove.Click += delegate(object sender, EventArgs e) {
                btnDelete.PerformClick();
            };

            mnuMoveUp.Click += delegate(object sender, EventArgs e) {
                btnMoveUp.PerformClick();
            };

            mnuMoveDown.Click += delegate(object sender, EventArgs e) {
                btnMoveDown.PerformClick();
            };

            mnuView.Click += delegate(object sender, EventArgs e) {
                btnView.PerformClick();
            };

            mnuProcessQueue.Click += delegate(object sender, EventArgs e) {
                btnProcess.PerformClick();
            };
        }

        /// <summary>
        /// Imports the dropped files in order and moves the grid to the first item that Import
        /// returned as non-null. For example, dropping a.pdf and b.pdf selects a.pdf's row. The
        /// queue is saved once, after all imports.
        /// </summary>
        void handler_Drop(object sender, DragDropHandlerEventArgs e) {
            // insert all files
            FileQueueItem selected = null;
            foreach(string file in e.Files) {
                FileQueueItem item = Q.Import(file, false);
                if(selected == null) {
                    selected = item;
                }
            }

            if(selected != null) {
                // IndexOf gives -1 when the item is not in the binding source; the position is
                // then left unchanged.
                int idx = gridFiles.BindingSource.IndexOf(selected);
                if(idx >= 0) {
                    gridFiles.BindingSource.Position = idx;
                }
            }

            Q.Save();
            EnableButtons();
        }

        /// <summary>
        /// End renaming the doc
        /// </summary>
        private void EndRename() {
            // Commits a pending DisplayName edit before another action runs. Any exception from
            // the commit is swallowed so that the action still goes ahead.
            try {
                gridFiles.EndEdit();
            } catch {
            }
        }
        
        private void btnInsert_Click(object sender, EventArgs e) {
            EndRename();
            string filename = FileFolderSelection.GetOpenFileName("PDF|*.pdf");
            if(string.IsNullOrEmpty(filename))
                return;

            // add the file
            FileQueueItem newitem = Q.Import(filename, false);
            // A null import means the file was not added, so nothing is saved.
            if(newitem == null) {
                return;
            }
            Q.Save(); // save data

            // update UI
            EnableButtons();
        }

        /// <summary>
        /// Handles enabling buttons
        /// </summary>
        protected void EnableButtons() {
            try {
                // For example, with 3 rows and the row at index 2 selected: Delete, View and Up
                // are on (2 > 0), Down is off (2 < 2 fails) and Process is on. selIndex is -1 when
                // no row is selected, which turns both move buttons off. Exceptions are swallowed,
                // which leaves the current states as they were.
                int selcount = gridFiles.GetSelectedCount();
                labelNrFiles.Text = Q.Count.ToString();
                btnDelete.Enabled = (selcount > 0);
                btnView.Enabled = (selcount == 1);
                int selIndex = gridFiles.SelectedRows.Count > 0 ? gridFiles.SelectedRows[0].Index : -1;
                btnMoveUp.Enabled = (selcount == 1 && selIndex > 0);
                btnMoveDown.Enabled = (selcount == 1 && selIndex >= 0 && selIndex < gridFiles.Rows.Count - 1);
                btnProcess.Enabled = (gridFiles.Rows.Count > 0);
                mnuRemoveAll.Enabled = gridFiles.Rows.Count > 0;
                mnuRename.Enabled = (selcount == 1);
            } catch {
            }
        }

        private void btnDelete_Click(object sender, EventArgs e) {
            EndRename();
            if(gridFiles.GetSelectedCount() <= 0)
                return;
            if(AppMessageBox.AskYesNo(Resources.strAskRemoveFileQueue) != DialogResult.Yes) 
                return;

            // Each item is removed through the grid's binding source, the list that Init bound,
            // and the queue is saved afterwards.
            foreach(FileQueueItem item in gridFiles.GetSelectedObjects()) {
                gridFiles.BindingSource.Remove(item);
            }
            EnableButtons();
            Q.Save();
        }

        private void gridFiles_SelectionChanged(object sender, EventArgs e) {
            EnableButtons();
        }

        private void btnMoveDown_Click(object sender, EventArgs e) {
            EndRename();
            // MoveDown returns the item's new index, and the grid position follows it. If that
            // index is not valid for the binding source, the exception is swallowed and the
            // selection stays where it was.
            int idx = Q.MoveDown(gridFiles.GetSelectedObject() as FileQueueItem);
            try {
                gridFiles.BindingSource.Position = idx;
            } catch {
            }
            Q.Save();
            EnableButtons();
        }

        private void btnMoveUp_Click(object sender, EventArgs e) {
            EndRename();
            int idx = Q.MoveUp(gridFiles.GetSelectedObject() as FileQueueItem);
            try {
                gridFiles.BindingSource.Position = idx;
            } catch {
            }
            Q.Save();
            EnableButtons();
        }

        private void btnView_Click(object sender, EventArgs e) {
            EndRename();
            FileQueueItem item = gridFiles.GetSelectedObject() as FileQueueItem;
            if(item == null) {
                return;
            }
            // A false result means the viewer could not be launched, and the user sees an error.
            if(!FileName.SafeLaunchFile(item.FilePath)) {
                AppMessageBox.DisplayError(Resources.strErrViewFile);
            }
        }

        private void btnProcess_Click(object sender, EventArgs e) {
            EndRename();
            try {
                // The error text returned through out is not shown. Only an exception leads to the
                // error box, and in that case the form stays open.
                string error = "";
                // merge the queue
                string filename = Q.MergeQueue("", true, out error);
                 
                // send the merged file to the main receive routine
                frmClient.ReceiveFile(filename, true, true);
                // Reached only if both the merge and ReceiveFile returned without throwing.
                Close();
            } catch(Exception) {
                AppMessageBox.DisplayError(Resources.strErrMergeQueue);
            }
        }

        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);
            // Pairs with AddMessageFilter in OnLoad. Without it, the closed form would go on
            // catching key presses throughout the application.
            System.Windows.Forms.Application.RemoveMessageFilter(this);
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            System.Windows.Forms.Application.AddMessageFilter(this);
            EnableButtons();
            Point loc = renteBex.Core.Application.Current.Config.QueueRectangle.Location;
            // An empty location (0,0) is treated as "no saved bounds", so the designer's size and
            // position are kept. This means a window that was actually saved at 0,0 is also not
            // restored.
            if(!loc.IsEmpty) {
                Location = loc;
                Size = renteBex.Core.Application.Current.Config.QueueRectangle.Size;
            }
            LocationChanged += delegate(object sender, EventArgs e2) {
                // Bounds are not stored while the window is minimized, so its minimized
                // coordinates never end up in the config.
                if(WindowState != FormWindowState.Minimized) {
                    renteBex.Core.Application.Current.Config.QueueRectangle = Bounds; // save new bounds
                }
            };
            SizeChanged += delegate(object sender, EventArgs e2) {
                if(WindowState != FormWindowState.Minimized) {
                    renteBex.Core.Application.Current.Config.QueueRectangle = Bounds; // save new bounds
                }
            };
            // Saves the queue when a rename is committed, including a commit made through
            // EndRename.
            gridFiles.CellEndEdit += delegate(object e1, DataGridViewCellEventArgs e2) {
                Q.Save(); // save
            };
            SetForeground();
            try {
                // Set the form in active mode while the user browses the toolstrip
                foreach(ToolStripItem tsi in toolStrip.Items) {
                    // Handlers are attached once per load, for every item on the toolbar.
                    tsi.MouseEnter += new EventHandler(tsi_MouseEnter);
                }
            } catch {
                
            }

        }

        void tsi_MouseEnter(object sender, EventArgs e) {
            try {
                SetActiveWindow(this.Handle);
            } catch {
                
            }
        }

        private void mnuRemoveAll_Click(object sender, EventArgs e) {
            EndRename();
            if(AppMessageBox.AskYesNo(Resources.strAskClearQueue) != DialogResult.Yes) {
                return;
            }
            Q.Clear();
            Q.Save();
            EnableButtons();
        }

        #region IMessageFilter Members

        /// <summary>
        /// Returning true swallows the message. Delete is handled only when focus is inside this
        /// form and no cell is being edited, so Delete still removes characters while renaming.
        /// Insert and F2 are handled without any focus check. F2 is swallowed only if an edit
        /// actually started. Left-button messages are only logged and always passed on.
        /// </summary>
        public bool PreFilterMessage(ref Message m) {
            if(m.Msg == WM_KEYDOWN) {

                if((int)m.WParam == (int)Keys.Delete && ContainsFocus && !gridFiles.IsCurrentCellInEditMode) {
                    // remove the selected files
                    btnDelete.PerformClick();
                    return true;
                } else if((int)m.WParam == (int)Keys.Insert) {
                    // insert a file
                    btnInsert.PerformClick();
                    return true;
                } else if((int)m.WParam == (int)Keys.F2) {
                    if(StartEdit()) {
                        return true;
                    }
                }
            } else if(m.Msg == WM_LBUTTONDOWN) {
                Console.WriteLine("left button down\r\n");
            }
            return false;
        }

        private bool StartEdit() {

            // Needs exactly one selected row. The edit starts at that row's first cell; the
            // constructor makes DisplayName the only editable column.
            if(gridFiles.GetSelectedCount() == 1) {
                gridFiles.CurrentCell = gridFiles.SelectedRows[0].Cells[0];
                gridFiles.BeginEdit(true);
                return true;
            }
            return false;

        }

        #endregion

        private void mnuRename_Click(object sender, EventArgs e) {
            StartEdit();
        }

        /// <summary>
        /// Makes the form TopMost straight away, then leaves the rest to a 200 ms timer. Each call
        /// creates its own timer, which is stopped and disposed on its first tick.
        /// </summary>
        public void SetForeground() {
            TopMost = true;
            Timer tim = new Timer { Interval = 200 };
            tim.Tick += new EventHandler(timer_Tick);
            tim.Start();
        }

        void timer_Tick(object sender, EventArgs e) {
            try {
                Timer tim = sender as Timer;
                tim.Stop();
                tim.Dispose();
                // Restores the window, activates it and brings it to the front, then clears
                // TopMost so it does not stay above other windows.
                WindowState = FormWindowState.Normal;
                Activate();
                SetForegroundWindow(this.Handle);
                SetActiveWindow(this.Handle);
                TopMost = false;
            } catch {
                
            }
        }
    }
}
