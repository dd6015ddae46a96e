/*
 * Declares the small enums shared by the PDF reading code: object kinds, file version levels, the
 * byte values treated as whitespace and delimiters, and the text decoding choices.
 */
#region Using Directives


#endregion

namespace PdfLL{
    internal enum PdfObjectType: int{
        PdfNull = 0,
        PdfBoolean,
        PdfNumber,
        PdfString,
        PdfStream,
        PdfName,
        PdfIndirectReference,
        PdfDictionary,
        PdfArray
    }

    /// <summary>
    /// Values run from UnknownVersion at 0 up to Pdf17 at 8, so an integer comparison orders
    /// versions.
    /// </summary>
    internal enum Compatibility: int{
       UnknownVersion = 0,
        Pdf10 ,
        Pdf11,
        Pdf12,
        Pdf13,
        Pdf14,
        Pdf15,
        Pdf16,
        Pdf17
    }

    internal enum WhiteSpace: byte {
        Null=0,
        Tab = 0x09,
        LF = 0x0A,
        FF = 0x0C,
        CR = 0x0D,
        SP = (byte)' '
    }

    internal enum Delimiter: byte {
        LeftPar = (byte)'(',
        RightPar = (byte)')',
        LT = (byte)'<',
        GT = (byte)'>',
        LeftSqPar = (byte)'[',
        RightSqPar = (byte)']',
        LeftBr = (byte)'{',
        RightBr = (byte)'}',
        Slash = (byte)'/',
        Percent = (byte)'%'
    }

    /// <summary>
    /// The names of the last four members match the encoding keys registered in
    /// LatinCharSetEncoding.
    /// </summary>
    public enum DecodeOptions {
        None,
        Default,
        RawText,
        WinAnsiEncoding,
        MacRomanEncoding,
        StandardEncoding,
        PDFDocEncoding
    }
}
