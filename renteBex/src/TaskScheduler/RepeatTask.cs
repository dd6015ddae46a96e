/*
 * Repetition units and task outcomes; StationeryRefreshTask accepts only Minutely through Monthly
 * as repeats.
 */
namespace TaskScheduler
{
    public enum RepeatTask
    {
        None = 0,
        Minutely = 1,
        Hourly = 2,
        Daily = 3,
        Weekly = 4,
        Monthly = 5,
        Yearly = 6,
    }

    public enum TaskStatus
    {
        Success = 0,
        Fail = 1,
    }
}
