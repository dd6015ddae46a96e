// Stand-in for the COM interop assembly Interop.renteBexPort (the renteBex PDF virtual printer driver's
// port settings). Enumerations of the driver's settings pages, named as the callers use them.
namespace Interop.renteBexPort
{
    /// <summary>What the port runs when a document is finished (ActionPage.actionType).</summary>
    public enum actionTypes
    {
        actionTypeNone = 0,
        actionTypeProcess = 1,
    }

    /// <summary>Where the port puts a finished document (DestinationPage.savingMode).</summary>
    public enum savingMode
    {
        saveToFile = 0,
        saveAskUser = 1,
    }

    /// <summary>What the port does when the destination file already exists.</summary>
    public enum savingIfFileExists
    {
        saveIfFileNotExists = 0,
        saveIfFileChanged = 1,
        saveOverwrite = 2,
    }

    /// <summary>Paper orientation of LayoutPage.</summary>
    public enum layoutOrientation
    {
        layoutOrientationPortrait = 0,
        layoutOrientationLandscape = 1,
    }

    /// <summary>Page rotation of the PDF writer (PDFPage.autoRotate).</summary>
    public enum pdfAutoRotate
    {
        pdfDoNotRotate = 0,
        pdfRotateToFitPageIfRequired = 1,
    }
}
