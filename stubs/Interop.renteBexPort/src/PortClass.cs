// Stand-in for the COM interop assembly Interop.renteBexPort (the renteBex PDF virtual printer driver's
// port settings). PortClass is the driver's port object: it hands out each printer's settings pages and
// raises OnEndDocPort when the driver has finished a document. Here no driver prints: capture goes through
// bribeRa.exe (the program the ActionPage starts), so OnEndDocPort is never raised and GetFilePath stays "".
using System;
using Microsoft.Win32;

namespace Interop.renteBexPort
{
    public delegate void _IPortEvents_OnEndDocPortEventHandler();

    public class PortClass
    {
        public event _IPortEvents_OnEndDocPortEventHandler OnEndDocPort;

        public ActionPage GetActionPage(string printerName)
        {
            return new ActionPage(printerName);
        }

        public DestinationPage GetDestinationPage(string printerName)
        {
            return new DestinationPage(printerName);
        }

        public LayoutPage GetLayoutPage(string printerName)
        {
            return new LayoutPage(printerName);
        }

        public PDFPage GetPdfPage(string printerName)
        {
            return new PDFPage(printerName);
        }

        /// <summary>Path of the document the port finished last; no driver finishes one here, so "".</summary>
        public string GetFilePath(object jobId)
        {
            return "";
        }

        /// <summary>Hides the driver's own dialogs and sets the logo, product name, web address and progress
        /// window placement the driver shows instead; kept with the printer's settings.</summary>
        public void SetNoUIEx(string printerName, int noUI, string bitmapPath, string productName, string url,
            int left, int top, int width, int height)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsPage.RootKey + "\\" + printerName + "\\NoUI"))
            {
                key.SetValue("NoUI", noUI.ToString());
                key.SetValue("Bitmap", bitmapPath ?? "");
                key.SetValue("ProductName", productName ?? "");
                key.SetValue("Url", url ?? "");
                key.SetValue("Rect", string.Format("{0},{1},{2},{3}", left, top, width, height));
            }
        }
    }
}
