/*
 * Vertical placement choices: top, center or bottom.
 */
namespace renteBex.Actions.Stationery
{
    public enum VAlign
    {
        Top,
        Center,
        Bottom
    }
}
