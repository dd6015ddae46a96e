/*
 * Three states for a service: unknown, started or stopped.
 */
namespace renteBex.UI
{
    public enum SvcStatus
    {
        Unknown,
        Started,
        Stopped
    }
}
