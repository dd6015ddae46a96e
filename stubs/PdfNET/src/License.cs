// Stand-in for the commercial PdfNET library (License, PdfDemo), written over PDFsharp 6.2.4.
// No key is made and nothing here decides a licence: Unlock and UnlockService accept the call
// and unlock nothing. PdfDemo.demoText is set by the host (by reflection) when its own licence
// test fails; PdfDocument.Stamp draws it on the pages.

namespace PdfNET
{
    public static class License
    {
        public static void Unlock()
        {
        }

        public static void UnlockService()
        {
        }
    }

    internal static class PdfDemo
    {
        private static string demoText = null;

        internal static string DemoText
        {
            get { return demoText; }
        }
    }
}
