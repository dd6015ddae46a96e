// Stand-in for GdPicture.NET 10 (GdPicture10.GdPictureStatus): the status a GdPicture call reports.
namespace GdPicture10
{
    public enum GdPictureStatus
    {
        OK = 0,
        GenericError = 1,
        InvalidParameter = 2,
        FileNotFound = 3,
        NotInitialized = 4,
        PrintingError = 5,
        OCRError = 6
    }
}
