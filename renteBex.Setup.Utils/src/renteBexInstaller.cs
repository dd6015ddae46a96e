/*
 * Adds custom steps to a System.Configuration.Install installer through three events wired in the
 * constructor. The "service" context parameter chooses the branch. When it is true, BeforeInstall
 * removes an existing server service through SCM. When it is false, AfterInstall creates a PDF
 * printer through the print spooler, and AfterUninstall starts a driver uninstaller from the
 * common program files folder. Each handler swallows every exception, so none of these steps can
 * stop the install or uninstall.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;

namespace renteBex.Setup.Utils
{
    /// <summary>
    /// RunInstaller(true) lets installation tools find this class in the assembly and run it.
    /// </summary>
    [RunInstaller(true)]
    public class renteBexInstaller : Installer
    {
        #region Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public renteBexInstaller()
        {
            InitializeComponent();
            // The handlers are attached at construction so the base Installer raises them during
            // its own Install and Uninstall steps.
            this.AfterUninstall += new System.Configuration.Install.InstallEventHandler(this.renteBexInstaller_AfterUninstall);
            AfterInstall += new InstallEventHandler(renteBexInstaller_AfterInstall);
            BeforeInstall += new InstallEventHandler(renteBexInstaller_BeforeInstall);
        }

        /// <summary>
        /// Before the server part installs, the existing renteBexServer service is removed so a
        /// service with that name can be registered again. Any failure is swallowed, including when
        /// the service does not exist.
        /// </summary>
        private void renteBexInstaller_BeforeInstall(object sender, InstallEventArgs e)
        {
            try
            {
                // IsParameterTrue reads the "service" value passed to the installer context and
                // yields false when it is absent.
                if (Context.IsParameterTrue("service"))
                {
                    // This new instance has no manager open, so DeleteService opens the manager
                    // and closes it again before returning.
                    SCM scm = new SCM();
                    scm.DeleteService("renteBexServer");
                }
            }
            catch
            {
            }
        }

        private void renteBexInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            try
            {
                if (!Context.IsParameterTrue("service"))
                {
                    // The printer name given here is the one users see; the port, driver and data
                    // type are fixed inside AddPrinter.
                    AddPrinter("renteBex PDF use margins");
                }
               
            }
            catch
            {
            }
        }
        private void renteBexInstaller_AfterUninstall(object sender, InstallEventArgs e)
        {
            try
            {
                if (!Context.IsParameterTrue("service"))
                {
                    // Resolves to the shared Common Files folder, for example C:\Program
                    // Files\Common Files on a typical system, before the fixed relative path is
                    // joined.
                    string UninstallPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                    UninstallPath = System.IO.Path.Combine(UninstallPath,@"GalviVel\renteBexPDF\Uninstalldriver.exe");
                    // Process.Start does not wait, so the uninstall can finish while the driver
                    // removal is still running; the quoted /driver value matches the driver name
                    // that AddPrinter assigns.
                    System.Diagnostics.Process.Start(UninstallPath,"/silent /driver=\"renteBex PDF\"");
                }
                
            }
            catch
            {
            }
        }

        #region Devmode

        #region Printer Helper APIs

        // The PRINTER_INFO_2 structure specifies information about a printer.
        struct _PRINTER_INFO_2
        {
            /// <summary>
            /// In C# a struct has sequential layout by default, so the order of these fields must
            /// match the native PRINTER_INFO_2 for the spooler to read them correctly.
            /// </summary>
            public string pServerName;  // server name
            public string pPrinterName; // printer name
            public string pShareName;   // share name
            public string pPortName;    // port name
            public string pDriverName;  // driver name
            public string pComment;     // comment
            public string pLocation;    // location
            public IntPtr pDevMode;     // DEVMODE
            public string pSepFile;     // separator file
            public string pPrintProcessor;  // print processor
            public string pDatatype;    // data type
            public string pParameters;  // parameters
            public IntPtr pSecurityDescriptor;  // SECURITY_DESCRIPTOR
            public uint Attributes;     // attributes
            public uint Priority;       // priority
            public uint DefaultPriority;    // default priority
            public uint StartTime;      // starting time
            public uint UntilTime;      // until time
            public uint Status;         // status
            public uint cJobs;          // number of jobs
            public uint AveragePPM;     // average pages per minute
        }


        /// <summary>
        /// Level 2 tells the spooler that the argument is a PRINTER_INFO_2; it returns a handle to
        /// the new printer, or zero on failure.
        /// </summary>
        [DllImport("winspool.drv")]
        static extern IntPtr AddPrinter(IntPtr server, uint level, ref _PRINTER_INFO_2 pi);

        [DllImport("kernel32.dll")]
        static extern int GetLastError();

        static void AddPrinter(string printerName)
        {
            try
            {
                // Only the port, name, driver, print processor and data type are set; every other
                // field stays null or zero.
                _PRINTER_INFO_2 info2 = new _PRINTER_INFO_2();
                info2.pPortName = "renteBexPort";
                info2.pPrinterName = printerName;
                info2.pDriverName = "renteBex PDF";
                info2.pPrintProcessor = "WinPrint";
                info2.pDatatype = "RAW";

                // The returned handle is discarded, and a failing native call returns zero instead
                // of throwing, so only marshalling exceptions reach the catch.
                AddPrinter(IntPtr.Zero, 2, ref info2);
            }
            catch (Exception )
            {
            }
        }

        #endregion 
        #endregion 
        #endregion
    }
}
