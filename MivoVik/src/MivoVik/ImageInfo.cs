namespace MivoVik
{
    /// <summary>
    /// An image of the message body, as ConfigParams lists them (images). Nothing reads its members,
    /// so it has none.
    /// </summary>
    class ImageInfo
    {
    }
}
