// Stand-in for the commercial PdfNET library: the namespace PdfNET.Configuration, which the host
// imports (003 Application.cs) without calling anything in it. Written over PDFsharp 6.2.4.

namespace PdfNET.Configuration
{
    internal static class ConfigurationNamespace
    {
    }
}
