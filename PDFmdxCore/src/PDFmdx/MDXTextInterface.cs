using System.Drawing;

namespace PDFmdx
{
    /// <summary>
    /// A text engine of PDFmdx: reads the text of a PDF's pages by area (in mm from the page's top
    /// left, pages counted from 0), with OCR where asked. The engines live in plug-in assemblies
    /// beside the program and are reached through MDXTextEngines.
    /// </summary>
    public interface MDXTextInterface
    {
        /// <summary>Name the engine is chosen by ("Standard", ...).</summary>
        string EngineName { get; }

        bool HandleVisibility { get; }

        bool HandleMinHeight { get; }

        bool CanOcr { get; }

        void Init();

        bool Open(string path);

        void Close();

        /// <summary>Text of the area; ocr: 0 none, 1 always, 2 when no text was found.</summary>
        string GetText(int page, RectangleF rect, bool includeHidden, float minHeight, string language, int ocr, int resolution);

        /// <summary>Where the (wildcard) search text lies on the page, searching near proxy; empty when not found.</summary>
        RectangleF GetRectangle(string text, int page, SizeF pageSize, RectangleF proxy, float minHeight, string language, int ocr, int resolution, bool wild);

        /// <summary>Where the exact words lie on the page, the match nearest the proxy; empty when not found.</summary>
        RectangleF GetRectangle(string text, int page, RectangleF proxy);

        string GetOcrText(int page, RectangleF rect, string language, int res);
    }
}
