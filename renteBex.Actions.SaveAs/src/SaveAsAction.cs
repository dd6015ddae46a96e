/*
 * Copies a processed file to a destination built from folder and file-name templates. The settings
 * live in the widgets of an owned SettingsControl: the public properties read and write those
 * widgets, and XML loading fills them. Run chooses between batch mode, which reloads settings from
 * the context's definition and never shows a dialog, and normal mode, which shows a dialog when
 * ShowSaveAs is set. ExecuteAction resolves variables, picks the path from the dialog or from the
 * templates, and copies the file. Failures are wrapped in ActionException, logged and rethrown.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using NETCommon.DataAccessLayer;
using NETCommon.Variables;
using NETCommon.Shell;

namespace renteBex.Actions.SaveAs {
	///<summary>
	/// A save as action (generATion a file)
	///</summary>
	[Action]
	public class SaveAsAction : IAction {

		#region IAction Members

		/// <summary>
		/// The settings control must be created first, because the FolderPath, FileName and
		/// Overwrite setters write straight into its widgets and would throw on a null control.
		/// </summary>
		public SaveAsAction() {
			full = new SettingsControl();
			FolderPath = FileName = "";
			Overwrite = false;
			variables = new VariableCollection();
			Enabled = true;
			DisplayName = Properties.Resources.strDisplayName;
			DisabledOptions = new DisabledOptions();
		}

		///<summary>
		/// Returns always false
		///</summary>
		public bool ModifyDocument {
			get { return false; }
		}

		public string RelevantInfo {
			get {
				// This joins the unresolved templates, not the final path. For example, "C:\out"
				// and "%ORIGNAME%.pdf" give "C:\out\%ORIGNAME%.pdf".
				return string.Format(@"{0}\{1}", FolderPath, FileName);
			}
		}

		public bool SaveLastSelectedFolder {
			get { return full.SaveLastSelected; }
			set { full.SaveLastSelected = value; }
		}

		public string DisplayName { get; set; }

		public bool Enabled { get; set; }

		///<summary>
		/// Returns the action's guid id
		///</summary>
		public Guid Guid {
			get { return new Guid("{919E9CAF-17A3-4d94-8206-C0ADA2ED9C42}"); }
		}

		///<summary>
		/// Returns the action's type
		///</summary>
		public string Name {
			get { return "SaveAs"; }
		}

		public string Description {
			get { return Properties.Resources.strDescr; }
		}

		public Control ReducedUI {
			get { return null; }
		}

		public Control FullUI {
			get { return full; }
		}

		public void Init() {
		}

		public void Run(string filePath, ActionContext context) {
			try {
				renteBexLogEntry log = new renteBexLogEntry();
				log.Format = "RunSaveAs";
				log.FilePath = filePath;
				Log.Information(log);

				// In batch mode with a definition, the context's XML replaces the current settings
				// and widget state, and false is passed so no dialog appears whatever ShowSaveAs
				// holds.
				if (context.IsBatch && !string.IsNullOrEmpty(context.ActionDefinition)) {
					Log.Information("IsBatch and ActionDefinition is not null");

					#region Read settings in context
					XmlElement elNew = context.CreateActionDefinitionElement();
					if (elNew == null) {
						throw new ActionException(Properties.Resources.strErrActionDefinition);
					}
					ReadFromXml(elNew);
					#endregion

					Log.Information("Before RunSaveAs");
					ExecuteAction(filePath, context, false);
					renteBexLogEntry logAfter = new renteBexLogEntry();
					logAfter.FilePath = filePath;
					logAfter.Format = "After RunSaveAs";
					Log.Information(logAfter);
				}
				else {
					Log.Information("Normal action, no batch");

					Log.Information("Before RunSaveAs");
					ExecuteAction(filePath, context, ShowSaveAs);
					renteBexLogEntry logAfter = new renteBexLogEntry();
					logAfter.FilePath = filePath;
					logAfter.Format = "After RunSaveAs :{0}";
					logAfter.Params = new object[] { ShowSaveAs };
					Log.Information(logAfter);
				}
			}
			catch (Exception ex) {
				renteBexLogEntry logEx = new renteBexLogEntry();
				logEx.FilePath = filePath;
				logEx.Exception = ex;
				logEx.Format = "RunSaveAs failed";
				Log.Error(logEx);

				throw ex;
			}
		}

		public void Done() {
		}

		public void SetProperty(string name, object value) {
			// Properties are reached by name through the indexer of a NETCommon.Reflection wrapper
			// around this instance.
			NETCommon.Reflection r = new NETCommon.Reflection(this);
			r[name] = value;
		}

		public object GetProperty(string name) {
			NETCommon.Reflection r = new NETCommon.Reflection(this);
			return r[name];
		}


		public bool TryReadFromXml(XmlElement el) {
			// The match ignores case, so a type of "SAVEAS" also matches. A missing type element
			// gives false.
			return el["type"] != null && el["type"].InnerText.ToLower() == Name.ToLower();
		}

		#endregion

		void ExecuteAction(string filePath, ActionContext context, bool showSaveAs) {
			try {
				VariableSolver vs = new VariableSolver(true);
				// The order of assignment sets precedence. The action's own variables go in first,
				// context variables then overwrite any with the same name, and the built-in names
				// below overwrite both.
				foreach (Variable var in variables) {
					vs[var.Name] = var.Value;
				}

				if (context.Variables != null) {
					foreach (Variable var in context.Variables) {
						vs[var.Name] = var.Value;
					}
				}

				vs["FILE"] = filePath;
				// For "C:\in\report.pdf", ORIGNAME and FILENAME become "report" and ORIGEXT
				// becomes "pdf", with the leading dot trimmed.
				vs["ORIGNAME"] = Path.GetFileNameWithoutExtension(filePath);
				vs["ORIGEXT"] = Path.GetExtension(filePath).TrimStart(new char[] { '.' });
				vs["FILENAME"] = Path.GetFileNameWithoutExtension(filePath);

				string folder, newFileName, newFilePath;
				// Environment variables are expanded only in the folder, before the solver runs.
				// The file name is passed to the solver alone.
				folder = Environment.ExpandEnvironmentVariables(FolderPath);
				newFileName = vs.Solve(FileName, "_", true);
				folder = vs.Solve(folder, true, "_", false);

				if (showSaveAs) {
					//showsaveas, and with default folder and filename
					string file = "";
					SaveFileDialog dialog = new SaveFileDialog();
					dialog.Filter = "PDF |*.pdf";
					dialog.InitialDirectory = folder;
					dialog.FileName = newFileName;

					// The dialog is owned by the current foreground window.
					if (dialog.ShowDialog(ForegroundWindow.GetCurrent()) != DialogResult.OK) {
						file = "";
					}
					else {
						file = dialog.FileNames[0];
					}

					// Any dialog result other than OK becomes a cancel ActionException, which the
					// catch below wraps again as its inner exception.
					if (string.IsNullOrEmpty(file)) {
						throw new ActionException(Properties.Resources.strErrUserCancelled);
					}

					newFilePath = file;
					// Writing FolderPath updates the folder text box, so later runs and WriteToXml
					// use the chosen folder.
					if (SaveLastSelectedFolder) {
						FolderPath = Path.GetDirectoryName(newFilePath);
					}
				}
				else {
					// With an empty folder, Path.Combine returns only the file name, which is then
					// relative to the current directory.
					newFilePath = Path.Combine(folder, newFileName);
				}

				if (!Overwrite) {
					// The path is passed through NETCommon.Shell.FileName.GetUniquePath before a
					// copy that refuses to overwrite.
					newFilePath = NETCommon.Shell.FileName.GetUniquePath(newFilePath);
					Log.Information("Before copy: {0} to {1}, overwrite {2}", filePath, newFilePath, Overwrite);
					System.IO.File.Copy(filePath, newFilePath, Overwrite);
					Log.Information("After copy: {0} to {1}, overwrite {2}", filePath, newFilePath, Overwrite);

					renteBexLogEntry log = new renteBexLogEntry();
					log.FilePath = newFilePath;
					log.Format = "NewFile is {0}";
					log.Params = new object[] { newFilePath };
					Log.Information(log);
				}
				else {
					Log.Information("Before copy: {0} to {1}, overwrite {2}", filePath, newFilePath, Overwrite);
					// With Overwrite set, File.Copy replaces an existing target. A missing
					// destination directory still throws, and the catch below wraps that error.
					System.IO.File.Copy(filePath, newFilePath, Overwrite);
					Log.Information("After copy: {0} to {1}, overwrite {2}", filePath, newFilePath, Overwrite);

					renteBexLogEntry log = new renteBexLogEntry();
					log.FilePath = newFilePath;
					log.Format = "NewFile is {0}";
					log.Params = new object[] { newFilePath };
					Log.Information(log);
				}
			}
			catch (Exception ex) {
				// Every failure, a user cancel included, reaches the caller as this
				// ActionException with the original as its inner exception.
				throw new ActionException(Properties.Resources.strErrFailedToExecuteAction, ex);
			}
		}

		#region SaveAsAction's public properties

		/// <summary>
		/// These properties keep no fields of their own: the widgets of the settings control are
		/// the only storage.
		/// </summary>
		public string FolderPath {
			get { return full.FolderPath; }
			set { full.FolderPath = value; }
		}

		public string FileName {
			get { return full.FileName; }
			set { full.FileName = value; }
		}

		public bool Overwrite {
			get { return full.Overwrite; }
			set { full.Overwrite = value; }
		}

		public bool ShowSaveAs {
			get { return full.ShowSaveAs; }
			set { full.ShowSaveAs = value; }
		}
		#endregion

		#region Attributes

		/// <summary>
		/// Created by the constructor and also returned by FullUI, so the UI and the action share
		/// one state.
		/// </summary>
		private SettingsControl full;
		/// <summary>
		/// Replaced only when the XML has a variables element; otherwise the previous collection
		/// stays.
		/// </summary>
		VariableCollection variables;

		#endregion

		#region ActionContext Members

		/// <summary>
		/// Missing values take defaults: enabled and showsaveas true, filename
		/// "%ORIGNAME%.%ORIGEXT%", savelastfolder false. DisableControls runs last, after every
		/// value is loaded.
		/// </summary>
		public void ReadFromXml(XmlElement el) {
			ElementRW r = new ElementRW(el);
			Enabled = r.GetBool("enabled", true);
			DisplayName = r.GetString("displayname", Properties.Resources.strDisplayName);
			FolderPath = r.GetString("folder");
			FileName = r.GetString("filename", "%ORIGNAME%.%ORIGEXT%");
			Overwrite = r.GetBool("overwrite");
			ShowSaveAs = r.GetBool("showsaveas", true);
			SaveLastSelectedFolder = r.GetBool("savelastfolder", false);

			if (el["variables"] != null) {
				variables = new VariableCollection();
				variables.ReadFromXml(el["variables"]);
			}

			if (el["disabled-options"] != null) {
				DisabledOptions.ReadFromXml(el["disabled-options"]);
			}

			full.DisableControls(DisabledOptions);
		}

		public void WriteToXml(XmlWriter writer, bool writeElement) {
			using (ElementRW w = new ElementRW(writer, writeElement ? "action" : "")) {
				w.WriteBool("enabled", Enabled);
				w.WriteString("displayname", DisplayName);
				// The type is written in lower case, the form TryReadFromXml compares against.
				w.WriteString("type", Name.ToLower());
				w.WriteString("folder", FolderPath);
				w.WriteString("filename", FileName);
				w.WriteBool("overwrite", Overwrite);
				w.WriteBool("showsaveas", ShowSaveAs);
				w.WriteBool("savelastfolder", SaveLastSelectedFolder);
				// Variables are written only when there are some, and an element without them
				// leaves the existing collection in place on read.
				if (variables.Count > 0)
					variables.WriteToXml(writer, true);

				DisabledOptions.WriteToXml(writer, true);
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose() {
		}

		#endregion

		#region IActionClientDisablable Members

		/// <summary>
		/// Gets the disable client options. Use this on the client to determine
		/// which parts of the user interface should be available
		/// </summary>
		public DisabledOptions DisabledOptions {
			get;
			private set;
		}

		/// <summary>
		/// Disables the control features
		/// </summary>
		public void DisableClientFeatures() {
			full.DisableClientFeatures();
		}

		#endregion
	}

	/// <summary>
	/// Wraps a raw window handle as an IWin32Window so that it can own a WinForms dialog.
	/// GetCurrent captures whichever window is in the foreground at the moment of the call, and the
	/// parameterless constructor wraps IntPtr.Zero.
	/// </summary>
	class ForegroundWindow : IWin32Window {
		private IntPtr handle;
		public ForegroundWindow() : this(IntPtr.Zero) { }
		public ForegroundWindow(IntPtr handle) {
			this.handle = handle;
		}

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern IntPtr GetForegroundWindow();

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		public static extern int SetForegroundWindow(IntPtr handle);

		public static ForegroundWindow GetCurrent() {
			return new ForegroundWindow(GetForegroundWindow());
		}

		public IntPtr Handle {
			get {
				return handle;
			}
		}
	}
}
