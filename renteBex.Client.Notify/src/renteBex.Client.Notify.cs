using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Threading;

using Microsoft.Win32;

namespace renteBex.Client.Notify
{
  /// <summary>
  /// Exposes methods to notify different components to perform some actions
  /// </summary>
  [ClassInterface(ClassInterfaceType.AutoDispatch)]  
  [ComVisible(true)]
  [ProgId("renteBex.ClientNotify")]
  [Guid("40BAA6DF-A60A-40d4-959E-D9EFFD417796")]
  public class Notifications
  {
    /// <summary>
    /// Constructor
    /// </summary>
    public Notifications() {}

    /// <summary>
    /// Notifies supported components to refresh stationery set
    /// </summary>
    public void NotifyStationeryRefresh()
    {
       try
       {
         // Throws when no running client has created this event; the empty catch below turns that
         // into a silent no-op for the caller.
         EventWaitHandle notifier = EventWaitHandle.OpenExisting ( @"renteBexNET_NotifyRefreshStationery", EventWaitHandleRights.Modify );
         // Modify rights are enough to call Set and keep the requested access to the minimum.
         try
         {
           notifier.Set();
         }
         finally
         {
           // The handle is released even if Set throws, so repeated COM calls do not leak event
           // handles.
           notifier.Close();
         }
       }
       catch {}
    }
    
    /// <summary>
    /// Notifies supported components to suspend capture activity
    /// </summary>
    public void NotifySuspendCapture()
    {
       try
       {
         EventWaitHandle notifier = EventWaitHandle.OpenExisting ( @"renteBexNET_NotifySuspendCapture", EventWaitHandleRights.Modify );
         try
         {
           notifier.Set();
         }
         finally
         {
           notifier.Close();
         }
       }
       catch {}
    
    }

    /// <summary>
    /// Notifies supported components to resume capture activity
    /// </summary>
    public void NotifyResumeCapture()
    {
       try
       {
         EventWaitHandle notifier = EventWaitHandle.OpenExisting ( @"renteBexNET_NotifyResumeCapture", EventWaitHandleRights.Modify );
         try
         {
           notifier.Set();
         }
         finally
         {
           notifier.Close();
         }
       }
       catch {}
    }

    /// <summary>
    /// Starts renteBex application client.
    /// </summary>
    /// <returns>True if successfully launched, false otherwise.</returns>
    public bool StartiPaper()
    {
       try
       {
         // Returns null if the App Paths key is missing, so Combine throws and the method reports
         // false.
         string path = Registry.GetValue ( @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\renteBex.UI.exe", "Path", "" ) as string;                        
         path = System.IO.Path.Combine ( path,"renteBex.UI.exe" );
         // Disposing frees only the process handle; the launched client keeps running. A null
         // result from Start is also treated as success.
         using ( Process.Start ( path ) )
         {
           return true;
         }
       }
       catch {      return false; }
    }

  }
}
