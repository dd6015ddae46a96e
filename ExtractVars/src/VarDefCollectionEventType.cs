/*
 * Lists five kinds of change: add, insert, change, remove and clear.
 */
namespace ExtractVars
{
    public enum VarDefCollectionEventType
    {
        Add,
        Insert,
        Change,
        Remove,
        Clear
    }

}
