//------------------------------------------------------------------------------
// Strongly typed access to renteBex.UI.Properties.Resources (Properties/Resources.resx).
//------------------------------------------------------------------------------

namespace renteBex.UI.Properties {
    using System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("renteBex.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap arrow_down_green {
            get {
                object obj = ResourceManager.GetObject("arrow_down_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap arrow_up_green {
            get {
                object obj = ResourceManager.GetObject("arrow_up_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap document_add {
            get {
                object obj = ResourceManager.GetObject("document_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap document_delete {
            get {
                object obj = ResourceManager.GetObject("document_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap document_out {
            get {
                object obj = ResourceManager.GetObject("document_out", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_add {
            get {
                object obj = ResourceManager.GetObject("folder_add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_delete {
            get {
                object obj = ResourceManager.GetObject("folder_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap folder_preferences {
            get {
                object obj = ResourceManager.GetObject("folder_preferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gear_run {
            get {
                object obj = ResourceManager.GetObject("gear_run", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gears_preferences {
            get {
                object obj = ResourceManager.GetObject("gears_preferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap gears_stop {
            get {
                object obj = ResourceManager.GetObject("gears_stop", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap history {
            get {
                object obj = ResourceManager.GetObject("history", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap view {
            get {
                object obj = ResourceManager.GetObject("view", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Applying stationery....
        /// </summary>
        internal static string strApplyingStationery {
            get {
                return ResourceManager.GetString("strApplyingStationery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add the document to the file queue?.
        /// </summary>
        internal static string strAskAddToQueue {
            get {
                return ResourceManager.GetString("strAskAddToQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear the log?.
        /// </summary>
        internal static string strAskClearLog {
            get {
                return ResourceManager.GetString("strAskClearLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove all files from the queue?.
        /// </summary>
        internal static string strAskClearQueue {
            get {
                return ResourceManager.GetString("strAskClearQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close renteBex.NET Server?.
        /// </summary>
        internal static string strAskCloseServer {
            get {
                return ResourceManager.GetString("strAskCloseServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to renteBex.NET is not licensed. The document will be marked as a demo. Continue?.
        /// </summary>
        internal static string strAskInvalidLicense {
            get {
                return ResourceManager.GetString("strAskInvalidLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files were added to the file queue. Show the queue now?.
        /// </summary>
        internal static string strAskReleaseQueue {
            get {
                return ResourceManager.GetString("strAskReleaseQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove the selected files from the queue?.
        /// </summary>
        internal static string strAskRemoveFileQueue {
            get {
                return ResourceManager.GetString("strAskRemoveFileQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove the selected folder?.
        /// </summary>
        internal static string strAskRemoveFolder {
            get {
                return ResourceManager.GetString("strAskRemoveFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to done.
        /// </summary>
        internal static string strDone {
            get {
                return ResourceManager.GetString("strDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to merge the files of the queue..
        /// </summary>
        internal static string strErrMergeQueue {
            get {
                return ResourceManager.GetString("strErrMergeQueue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to open the file..
        /// </summary>
        internal static string strErrViewFile {
            get {
                return ResourceManager.GetString("strErrViewFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Errors.
        /// </summary>
        internal static string strErrors {
            get {
                return ResourceManager.GetString("strErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to start the service..
        /// </summary>
        internal static string strFailedToStartService {
            get {
                return ResourceManager.GetString("strFailedToStartService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to stop the service..
        /// </summary>
        internal static string strFailedToStopService {
            get {
                return ResourceManager.GetString("strFailedToStopService", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing: {0}.
        /// </summary>
        internal static string strFmtCurrentFile {
            get {
                return ResourceManager.GetString("strFmtCurrentFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executing {0}....
        /// </summary>
        internal static string strFmtExecutingAction {
            get {
                return ResourceManager.GetString("strFmtExecutingAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Files: {0}.
        /// </summary>
        internal static string strFmtFiles {
            get {
                return ResourceManager.GetString("strFmtFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folders: {0}.
        /// </summary>
        internal static string strFmtFolders {
            get {
                return ResourceManager.GetString("strFmtFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The document holds an invalid batch. Save the batch XML to a file?.
        /// </summary>
        internal static string strInvalidBatchInFile {
            get {
                return ResourceManager.GetString("strInvalidBatchInFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operating system default.
        /// </summary>
        internal static string strOSDefault {
            get {
                return ResourceManager.GetString("strOSDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing....
        /// </summary>
        internal static string strProcessing {
            get {
                return ResourceManager.GetString("strProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processing finished.
        /// </summary>
        internal static string strProcessingFinished {
            get {
                return ResourceManager.GetString("strProcessingFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to renteBex.NET is processing....
        /// </summary>
        internal static string strRenteBexProcessing {
            get {
                return ResourceManager.GetString("strRenteBexProcessing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The service was started..
        /// </summary>
        internal static string strServiceStarted {
            get {
                return ResourceManager.GetString("strServiceStarted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The service was stopped..
        /// </summary>
        internal static string strServiceStopped {
            get {
                return ResourceManager.GetString("strServiceStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to skipped.
        /// </summary>
        internal static string strSkipped {
            get {
                return ResourceManager.GetString("strSkipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stationeries.
        /// </summary>
        internal static string strStationeries {
            get {
                return ResourceManager.GetString("strStationeries", resourceCulture);
            }
        }
    }
}
