namespace PDFmdx
{
    /// <summary>
    /// Kind of a field's value; TrimField filters the text by it. Saved by name (MdxField.SaveXml /
    /// FromXml); the editor's type combo lists them in this order.
    /// </summary>
    public enum MdxFieldType
    {
        text,
        number,
        date,
        both,
        none,
        Unknown
    }

    /// <summary>
    /// Where a template's areas are placed on a page of another size: the template keeps 0 (left/top),
    /// 1 (centre) or 2 (right/bottom); Current is the editor's own default.
    /// </summary>
    public enum TemplatePosition
    {
        near = 0,
        center = 1,
        far = 2,
        Current = 3
    }

    /// <summary>
    /// How PDFmdxHelper.ProcessFile splits a file: by the S conditions, every n pages, or where an
    /// area's text changes. The editor names the template's SplitPages "split" (every SplitCount pages)
    /// and SplitOnChange "autoSplit" (on the change of SplitArea).
    /// </summary>
    public enum SplitOption
    {
        none,
        condition,
        pages,
        text,
        split = pages,
        autoSplit = text
    }
}
