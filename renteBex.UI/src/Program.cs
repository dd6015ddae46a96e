/*
 * Parses the command line, decides whether this process runs as the client or the server, and
 * applies the options that must be set before the core application object is first read. A client
 * started with /FROMSETUP only relaunches itself with /fromsetup2 and exits. Otherwise it
 * initialises logging, may wipe stored data, sets captions, and exits when another instance of the
 * same role is reported. It then loads the core application, saves its config, sets the log levels
 * from it and runs the message loop.
 */
using System;
using System.Windows.Forms;
using renteBex.Actions;
using NETCommon.App;
using NETCommon.UI.Utils;

namespace renteBex.UI
{
    /// <summary>
    /// Entry point. It fixes the role and the config file options first, then publishes them to
    /// renteBex.Core.Application before anything reads Application.Current.
    /// </summary>
    static class Program
    {
        #region Client
        static public bool IsClient
        {
            get;
            set;
        }
        #endregion

        #region Service
        static public bool IsService
        {
            get;
            set;
        }
        #endregion

        #region ConfigFilePath
        static public string ConfigFilePath
        {
            get;
            set;
        }
        #endregion

        #region ConfigFileReadOnly
        static public bool ConfigFileReadOnly
        {
            get;
            set;
        }
        #endregion

        static void SetToGerman()
        {
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("de-DE");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
        }


        /// <summary>
        /// Set only in a client started with /fromsetup2 whose port does not report wait mode.
        /// </summary>
        static public bool fromSetup2 = false;

        [STAThread]
        static void Main(string[] args)
        {

            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                ConfigFilePath = "";
                ConfigFileReadOnly = false;

                DebugLog.Name = "renteBexClient";
                CommandLine cmdline = new CommandLine(args);

                // The role is client unless a "server" option is present.
                IsClient = !cmdline.IsOptionExists("server");
                // Only the first argument is checked, and the comparison ignores case through
                // ToUpper. The relaunch uses shell execute, and any failure to start is swallowed.
                // Either way this process returns at once and skips everything below, logging
                // included.
                if (IsClient && args != null && args.Length > 0 && args[0].ToUpper() == "/FROMSETUP")
                {
                    try
                    {
                        string path = NETCommon.Shell.Folders.GetCurrentProcessPath();
                        System.Diagnostics.Process proc = new System.Diagnostics.Process();
                        proc.StartInfo = new System.Diagnostics.ProcessStartInfo(path, "/fromsetup2");
                        proc.StartInfo.UseShellExecute = true;
                        proc.Start();
                    }
                    catch { }
                    return;
                }

                Log.Init<renteBexLogEntry>("renteBex.NET");

                
                IsService = cmdline.IsOptionExists("service");
                renteBex.Core.Application.InstalledAsService = IsService;
                // A missing "configfile" option yields "", and "configreadonly" counts as
                // read-only only when it equals 1.
                ConfigFilePath = cmdline.GetString("configfile", "");
                ConfigFileReadOnly = cmdline.GetInt32("configreadonly", 0) == 1;

                // An empty or nonexistent path resets both values, so read-only never applies
                // without an existing custom file. For example, configfile=x.cfg with
                // configreadonly=1 and no such file becomes "" and false.
                if (string.IsNullOrEmpty(ConfigFilePath) || !NETCommon.Shell.FileName.SafeFileExists(ConfigFilePath))
                {
                    ConfigFilePath = "";
                    ConfigFileReadOnly = false;
                }
                                
                // Deletes four folder names under both the per-user and the machine-wide
                // application data folders, before the core application is loaded.
                if (cmdline.IsOptionExists("reset"))
                {
                    string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    NETCommon.Shell.FileName.SafeDeleteFolder(folder + "\\renteBex.NET", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(folder + "\\renteBex.NET-Server", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(folder + "\\renteBex.NET Server", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(folder + "\\renteBex", true);

                    folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    NETCommon.Shell.FileName.SafeDeleteFolder(folder + "\\renteBex.NET", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(folder + "\\renteBex.NET-Server", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(folder + "\\renteBex.NET Server", true);
                    NETCommon.Shell.FileName.SafeDeleteFolder(folder + "\\renteBex", true);
                }

                renteBex.Core.Application.IsClient = IsClient;
                renteBex.Core.Application.CustomConfigFile = ConfigFilePath;
                renteBex.Core.Application.CustomConfigFileReadOnly = ConfigFileReadOnly;
                if (IsClient)
                {
                    AppMessageBox.Caption = "renteBex.NET";
                    NETApplication.ApplicationName = "renteBex.NET";
                }
                else
                {
                    AppMessageBox.Caption = "renteBex.NET Server";
                    NETApplication.ApplicationName = "renteBex.NET Server";
                }

                // The instance name depends on the role, so a client and a server do not block
                // each other. When the call returns true, this process ends.
                if (OneInstance.ActivateAnotherInstance(IsClient ? "renteBex_NET_Client" : "renteBex_NET_Server", IntPtr.Zero, false))
                {
                    return;
                }

                renteBex.Core.Application app = null;

                // This is the first read of Application.Current, and it comes after the role and
                // config values are assigned above.
                app = renteBex.Core.Application.Current;

                // Failures while saving the config are ignored so that startup continues.
                try
                {
                    app.SaveConfig();
                }
                catch
                {
                }

                try
                {
                    // The second launch from setup compares in lower case. If the port reports
                    // wait mode, the process exits without showing any UI.
                    if (args != null && IsClient && args.Length > 0 && args[0].ToLower() == "/fromsetup2")
                    {
                        if (app.Port.GetWaitMode())
                            return;

                        fromSetup2 = true;
                    }
                }
                catch
                {
                }


                // Errors and warnings both follow the ErrorLog setting, while informational
                // entries follow Debug.
                Log.LogErrors = renteBex.Core.Application.Current.Config.ErrorLog;
                Log.LogWarnings = renteBex.Core.Application.Current.Config.ErrorLog;
                Log.LogInformation = renteBex.Core.Application.Current.Config.Debug;
                // Blocks until the context's message loop ends.
                Application.Run(new renteBexContext(app));
            }
            catch (Exception e)
            {
                // Any exception thrown during startup ends the process after only a message box.
                MessageBox.Show(e.Message);
            }
        }
    }
}
