// Stand-in for GdPicture.NET 10: the enumerations of the GdViewer control that its callers name.
namespace GdPicture10
{
    /// <summary>How the viewer scales the page: 100 %, the page fitted (whole, width, height) or the Zoom value.</summary>
    public enum ViewerZoomMode
    {
        vzmActualSize,
        vzmFitAll,
        vzmFitWidth,
        vzmFitHeight,
        vzmCustom
    }

    /// <summary>What the left mouse button does: vmmSelect selects, moves and resizes annotations.</summary>
    public enum ViewerMouseMode
    {
        vmmDefault,
        vmmSelect
    }

    public enum ViewerMouseWheelMode
    {
        wmFitMode,
        wmScroll,
        wmZoom
    }

    public enum MouseButton
    {
        Left,
        Right,
        Middle
    }

    public enum DisplayQuality
    {
        Low,
        High
    }

    public enum ViewerDocumentAlignment
    {
        vdaCenter,
        vdaTopLeft
    }

    public enum ViewerDocumentPosition
    {
        vdpCenter,
        vdpTopLeft
    }
}
