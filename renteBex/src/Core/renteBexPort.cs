using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NETCommon;
using NETCommon.Shell;
using NETCommon.UI.Utils;
using Interop.renteBexPort;
using Microsoft.Win32;
using Clipboard = System.Windows.Forms.Clipboard;
using System.Threading;
namespace renteBex.Core
{
  /// <summary>
  /// How captured documents reach the program: wait = the port raises its events while the print job
  /// waits; async = the port starts bribeRa.exe, which hands the file over through bribera.dat.
  /// </summary>
  public enum enmCaptureMode { wait, async }

	public class renteBexPort
  {
    private PortClass port;
    private PortClass portUseMargins;
    private Thread thHandler;
    [DllImport("winspool.drv")]
    private static extern IntPtr AddPrinter(IntPtr server, uint level, ref _PRINTER_INFO_2 pi);

    [DllImport("kernel32.dll")]
    private static extern int GetLastError();

    private string paperName = "";
    /// <summary>
    /// The port starts null, so methods guarded by IsPortExists do nothing until it is set.
    /// </summary>
    public renteBexPort(Application application)
		{
			port = null;

      PrinterName = "renteBex PDF";
      PrinterNameUseMargins = "renteBex PDF use margins";
			paperName = "renteBexNET";

      Application = application;
    }

    public Application Application { get; private set; }

    public string PaperName { get { return paperName; } }

    public string PrinterName { get; private set; }

    public string PrinterNameUseMargins { get; private set; }

    public bool IsPortExists()
		{
			return (port != null);
		}

    /// <summary>
    /// Creates the driver's port for both printers and joins their end-of-document handlers. False
    /// when the driver's port cannot be created; the port then stays null.
    /// </summary>
    public bool Init()
    {
      try
      {
        CheckPrinters();
        port = new PortClass();
        port.OnEndDocPort += new _IPortEvents_OnEndDocPortEventHandler(port_OnEndDocPort);
        portUseMargins = new PortClass();
        portUseMargins.OnEndDocPort += new _IPortEvents_OnEndDocPortEventHandler(portUseMargins_OnEndDocPort);
        return true;
      }
      catch (Exception e)
      {
        Log.Error("Port init failed: {0}", e.Message);
        port = portUseMargins = null;
        return false;
      }
    }

    /// <summary>
    /// Sets both printers to the capture mode; in the async mode the bribera.dat polling thread is
    /// started once.
    /// </summary>
    public void ConfigurePortMonitoring(enmCaptureMode mode)
    {
      ConfigurePortMonitoring(mode == enmCaptureMode.wait);
      if (mode == enmCaptureMode.async && thHandler == null)
      {
        thHandler = new Thread(bribeRa);
        thHandler.IsBackground = true;
        thHandler.Start();
      }
    }

    /// <summary>
    /// The port's pages are COM objects of the driver; a stand-in that is none is left to the collector.
    /// </summary>
    private static void ReleasePage(object page)
    {
      if (Marshal.IsComObject(page))
        Marshal.FinalReleaseComObject(page);
    }

		private void portUseMargins_OnEndDocPort()
		{
      // With capture disabled, finished documents are ignored and their path is never read.
      if (!Core.Application.CaptureEnabled)
        return;
      string filePath = portUseMargins.GetFilePath(Type.Missing);
      FireEndDocPort(filePath);
		}

    public void ConfigurePort()
		{
      try
      {
        ConfigurePort(PrinterName);
			  ConfigurePort(PrinterNameUseMargins);
				// Entries are each quoted and joined by semicolons, e.g. "Microsoft Word
				// -";"Microsoft Excel -". The trailing separator is trimmed.
				string[] programs= { "Microsoft Word -", "Microsoft Excel -", "Microsoft PowerPoint -", "Microsoft Publisher -", "Microsoft Office Outlook -" };
				string apps="";
        foreach(var program in programs)
        {
					apps += "\"" + program + "\";";
        }
				apps = apps.TrimEnd(';');
        Registry.SetValue(@"HKEY_CURRENT_USER\Software\MAY Computer\eDocPrintPro", "Strings", apps);
      }
      catch { }
		}

    private void SetDestType(string printerName, string destType)
		{
			try
			{
				string key = string.Format(@"HKEY_CURRENT_USER\Software\MAY Computer\eDocPrintPro\{0}\Destination", printerName);
				Registry.SetValue(key, "DestFileType", destType.ToLower());
			}
			catch { }
		}

    public bool EventMode { get; set; }

    public void ConfigurePortMonitoring(bool events) 
    {
      try
      {
        ConfigurePortMonitoring(PrinterName, events);
        ConfigurePortMonitoring(PrinterNameUseMargins, events);
        EventMode = events;
      }
      catch { }
    }

    /// <summary>
    /// Polls every 500 ms for bribera.dat in the common application data folder under
    /// renteBex.NET and the user name. The file holds the path of a captured document. The loop
    /// never returns, and errors are swallowed so one bad pass does not stop it.
    /// </summary>
    private void bribeRa()
    {
      while(true)
      {
        try
        {
          string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
          folder = System.IO.Path.Combine(folder, "renteBex.NET");
          folder = System.IO.Path.Combine(folder, Environment.UserName);
          // The folder is recreated on every pass, so deleting it does not stop the hand-off.
          FileName.SafeCreateFolder(folder);
          string pathH = System.IO.Path.Combine(folder, "bribera.dat");
          if (System.IO.File.Exists(pathH))
          {
            string path = System.IO.File.ReadAllText(pathH);
            // The request file is deleted before the event is raised, so each request is raised at
            // most once. A path whose file no longer exists is dropped.
            System.IO.File.Delete(pathH);
            if (System.IO.File.Exists(path))
            {
              FireEndDocPort(path);
            }
          }
        }
        catch { }
        try
        {
          Thread.Sleep(500);
        }
        catch { }
      }
    }

    public void ConfigurePortMonitoring(string printerName, bool events) 
    {
      ActionPage apage = null;
      try
      {
        apage = port.GetActionPage(printerName);
        apage.ReadSettings();
        // With events on, the port raises events and runs no action. With events off, it starts
        // bribeRa.exe next to this program for each document. The path is quoted so a path
        // with spaces stays one argument.
        if (events)
        {
          apage.actionEnabled = false;
          apage.fireEvents = true;
        }
        else
        {
          apage.actionEnabled = true;
          apage.fireEvents = false;
          apage.actionType = actionTypes.actionTypeProcess;
          apage.processPath = System.IO.Path.Combine(NETCommon.Shell.Folders.GetCurrentProcessFolder(), "bribeRa.exe");
          apage.commandLine = "\"%PATH%\"";
        }
        apage.WriteSettings();
      }
      catch { }
      finally { if (apage != null) ReleasePage(apage); }
    }

    private void ConfigurePort(string printerName)
		{
			// While no port is set, this only logs and changes nothing.
			if (!IsPortExists())
			{
				Log.Error("Port does not exists: {0}", printerName);
				return;
			}
			Log.Information("Configure port(action) {0}", printerName);
			ActionPage apage = null;
			try
			{
				apage = port.GetActionPage(printerName);
				apage.ReadSettings();
				apage.actionEnabled = false;
				apage.fireEvents = true;
				apage.WriteSettings();
			}
			finally { if (apage != null) ReleasePage(apage); }
			Log.Information("Configure port(destination) {0}", printerName);

			DestinationPage page = null;
			try
			{
				page = port.GetDestinationPage(printerName);
				page.ReadSettings();

				page.savingMode = savingMode.saveToFile;
				page.fileType = "pdf";
				page.fileExists = savingIfFileExists.saveIfFileNotExists;
				string tempFolder = System.IO.Path.GetTempPath();
				// The capture folder is per user under the temp path. If creating it fails, that
				// is only logged and the folder is still written to the settings.
				var capture = System.IO.Path.Combine(tempFolder, "tmp_" + Environment.UserName);
				Log.Information("Printer:{0}, Capture folder: {1}", printerName, capture);
				if (!FileName.SafeCreateFolder(capture))
				{
					Log.Error("Failed to create the capture folder: {0}", capture);
				}
				page.destinationFolder = capture;
				// A counter before the document name keeps repeated document names from mapping to
				// the same file.
				page.fileName = "%COUNTER%$%DOCNAME%";
				// This value replaces the one set above, and it is the one written.
				page.fileExists = savingIfFileExists.saveIfFileChanged;
				page.WriteSettings();
			}
			finally { if (page != null) ReleasePage(page); }
			Log.Information("Configure port(setdesttype) {0}", printerName);
			SetDestType(printerName, "pdf");
			string bitmap = Folders.GetCurrentProcessFolder() + @"\rentebex_pdf.png";
			port.SetNoUIEx(PrinterName, 1, bitmap, "renteBex.NET", "http://www.productsite.example", 100, 10, 100, 30);
			port.SetNoUIEx(PrinterNameUseMargins, 1, bitmap, "renteBex.NET", "http://www.productsite.example", 100, 10, 100, 30);
		}

    public void ChangePaperSize(double width, double height,
      double left, double top, double right, double bottom, bool useApplicationPaperSize)
    {
      ChangePaperSize(PrinterName, width, height, useApplicationPaperSize);
      // The margins printer gets only the printable area. For example, a 210 mm width with 20 mm
      // left and 15 mm right margins gives 175 mm. It always gets a fixed paper size, and margins
      // that use up the whole page drop it back to the application's paper settings.
      ChangePaperSize(PrinterNameUseMargins, width - (left + right), height - (top + bottom), false);
    }

    private void ChangeWaitMode(string printerName, bool wait)
    {
      if (!IsPortExists())
        return;
      try
      {
        ActionPage page = port.GetActionPage(printerName);
        try
        {
          page.ReadSettings();
          page.wait = wait;
          page.WriteSettings();
        }
        finally { ReleasePage(page); }
      }
      catch { }
    }

    public void ChangeWaitMode(bool wait)
    {
      ChangeWaitMode(PrinterName, wait);
      ChangeWaitMode(PrinterNameUseMargins, wait);
    }

    public bool GetWaitMode()
    {
      try
      {
        // The mode is read from the plain printer only. Any failure reports false.
        ActionPage page = port.GetActionPage(PrinterName);
        try
        {
          page.ReadSettings();
          return page.wait;
        }
        finally { ReleasePage(page); }
      }
      catch { return false; }
    }

    private void ChangePaperSize(string printerName, double width, double height, bool useApplicationPaperSize)
    {
      if (!IsPortExists())
      {
        Log.Error("Failed to change paper size: {0}", printerName);
        return;
      }
      
      try
      {
        // Sizes are whole millimetres. Math.Round with no mode rounds halves to even, so 210.5
        // becomes 210.
        width = Math.Round(width, 0);
        height = Math.Round(height, 0);
      }
      catch{}
      LayoutPage page = null;
      try
      {
        page = port.GetLayoutPage(printerName);
        page.ReadSettings();
        if (useApplicationPaperSize)
        {
          page.useApplicationPaperSettings = 1;
          // Only the printer with this name, compared ignoring case, has its PDF rotation changed.
          // It rotates to fit with application paper and never rotates with a fixed paper.
          if (printerName.ToLower() == "renteBex PDF".ToLower())
          {
            var pdfProperties = port.GetPdfPage(printerName);
            try
            {
              pdfProperties.ReadSettings();
              pdfProperties.autoRotate = pdfAutoRotate.pdfRotateToFitPageIfRequired;
              pdfProperties.WriteSettings();
            }
            finally { ReleasePage(pdfProperties); }
          }
        }
        else
        {
          if (printerName.ToLower() == "renteBex PDF".ToLower())
          {
            var pdfProperties = port.GetPdfPage(printerName);
            try
            {
              pdfProperties.ReadSettings();
              pdfProperties.autoRotate = pdfAutoRotate.pdfDoNotRotate;
              pdfProperties.WriteSettings();
            }
            finally { ReleasePage(pdfProperties); }
          }

          // The old custom paper is removed before it is appended again, so the name is not added
          // twice. A negative index is treated as not found.
          short index = page.GetPaperSizeIndex(paperName);
          if (index >= 0) page.DeletePaperSize(index);
          // A zero or negative size leaves the custom paper removed and falls back to the
          // application's paper settings.
          if (width > 0 && height > 0)
          {
            page.AppendPaperSize(paperName, width, height, "mm");
            page.useApplicationPaperSettings = 0;
            page.paperSizeName = paperName;
            // Equal sides give portrait.
            if (width > height)
              page.paperOrientation = layoutOrientation.layoutOrientationLandscape;
            else
              page.paperOrientation = layoutOrientation.layoutOrientationPortrait;
          }
          else
          {
            page.useApplicationPaperSettings = 1;
          }
        }
        page.WriteSettings();
      }
      finally { if (page != null) ReleasePage(page); }
    }

    public void UseApplicationPaperSize()
    {
      ChangePaperSize(PrinterName, 0, 0, true);
      ChangePaperSize(PrinterNameUseMargins, 0, 0, true);
    }

    public event EventHandler<renteBexPortEventArgs> EndDocPort;
    protected virtual void OnEndDocPort(renteBexPortEventArgs e)
    {
      try
      {
        // The local copy keeps the delegate from turning null between the check and the call. An
        // exception in one subscriber is swallowed, and subscribers after it are not called.
        EventHandler<renteBexPortEventArgs> handler = EndDocPort; 
        if (handler != null)
          handler(this, e);
      }
      catch { }
    }

    private void FireEndDocPort(string filePath)
    {
      Log.Information("from port:" + filePath);
      OnEndDocPort(new renteBexPortEventArgs() { FilePath = filePath });
    }

    private struct _PRINTER_INFO_2
    {
        // pServerName: Designates the name of the server whose printers are 
        //to be enumerated. If this parameter is NULL, the function enumerates
        //the local printers.
        public string pServerName;
        
        // pPrinterName: Points to a null-terminated string specifying the name 
        //of the printer object.
        public string pPrinterName;
        
        // pShareName: Points to a null-terminated string specifying the 
        //printer's share name.
        public string pShareName;
        
        // pPortName: Points to a null-terminated string specifying the name of
        //the port the printer uses.
        public string pPortName;

        // pDriverName: Points to a null-terminated string that identifies the
        //driver name.
        public string pDriverName;
        
        // pComment: Points to a null-terminated string specifying a descriptive
        //comment about the printer.
        public string pComment;
        
        // pLocation: Points to a null-terminated string specifying the location
        //of the printer.
        public string pLocation;

        // pDevMode: Points to a DEVMODE structure, that describes the default
        //device setup and environment of a printer.
        public IntPtr pDevMode;

        // pSepFile: Points to a null-terminated string specifying the path of
        //the separator file used.
        public string pSepFile;
        
        // pPrintProcessor: Points to a null-terminated string that specifies 
        //the name of the print processor.
        public string pPrintProcessor;
        
        // pDatatype: Points to a null-terminated string that specifies the name
        //of the data type.
        public string pDatatype;
        
        // pParameters: Points to a string that specifies a series of parameters
        //specific to the print-processor.
        public string pParameters;

        // pSecurityDescriptor: Pointer to a SECURITY_DESCRIPTOR structure.
        public IntPtr pSecurityDescriptor;

        //Attributes: Specifies attributes of the printer.
        public uint Attributes;
        
        // Priority: Specifies the printer’s Priority.
        public uint Priority;

        //DefaultPriority: Specifies the printer’s default Priority.
        public uint DefaultPriority;
        
        //StartTime: Specifies the printer’s time of availability.
        public uint StartTime;
        
        //UntilTime: Specifies the printer's time of expiration.
        public uint UntilTime;
        
        // Status: Specifies the status of the printer.
        public uint Status;
        
        // cJobs: Specifies the number of jobs queued for the printer.
        public uint cJobs;
        
        // AveragePPM: Specifies average pages per minute.
        public uint AveragePPM;
    };
    
    /// <summary>
    /// Level 2 printer info ties the new printer to the renteBexPort port and the renteBex PDF
    /// driver, with RAW data through WinPrint. Errors are shown in a message box.
    /// </summary>
    private static void AddPrinter(string printerName)
    {

      try
      {
        _PRINTER_INFO_2 printer_info = new _PRINTER_INFO_2();

        printer_info.pPortName = "renteBexPort";
        printer_info.pPrinterName = printerName;
        printer_info.pDriverName = "renteBex PDF";
        printer_info.pPrintProcessor = "WinPrint";
        printer_info.pDatatype = "RAW";

        // 2 = level 2
        AddPrinter(IntPtr.Zero, 2, ref printer_info);
      }
      catch (Exception e)
      {
        AppMessageBox.DisplayError("AddPrinter", e);
      }
    }

    private bool IsPrinterInstalled(string printerName)
    {
      try
      {
        foreach (string pn in PrinterSettings.InstalledPrinters)
        {
          // Printer names are compared ignoring case.
          if (pn.ToLower() == printerName.ToLower())
            return true;
        }
      }
      catch { }
      return false;
    }

    private void CheckPrinters()
    {
      try
      {
        if (!IsPrinterInstalled(PrinterName))
          AddPrinter(PrinterName);
      }
      catch (Exception e)
      {
        AppMessageBox.DisplayError("CheckPrinters", e);
      }
    }

    private void port_OnEndDocPort()
    {
      if (!Core.Application.CaptureEnabled)
        return;
      string filePath = port.GetFilePath(Type.Missing);
      FireEndDocPort(filePath);
    }
  }
  public class renteBexPortEventArgs : EventArgs
  {
    public string FilePath { get; set; }
    public renteBexPortEventArgs()
    {
      // FilePath defaults to an empty string rather than null.
      FilePath = "";
    }
  };
}
