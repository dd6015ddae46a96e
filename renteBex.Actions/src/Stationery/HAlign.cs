/*
 * Horizontal placement choices: left, center or right.
 */
namespace renteBex.Actions.Stationery
{
    public enum HAlign
    {
        Left,
        Center,
        Right
    }
}
