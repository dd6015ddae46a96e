/*
 * Fixed integer values for what happens to a file after processing and for the events a batch run
 * reports.
 */
using renteBex.Core;
using renteBex.Core.Properties;
using renteBex.Actions;


using NETCommon;
using NETCommon.Shell;

using NETCommon.DataAccessLayer;


namespace renteBex.Core
{
    public enum AfterFileProcessed
    {
        Delete = 0,
        MoveToFolder = 1,
    }

    public enum BatchProcessorEventType
    {
        BatchProcessorStarted = 0,
        BatchProcessorFinished = 1,
        BeginFileProcess = 2,
        EndFileProcess = 3,
    }
}
