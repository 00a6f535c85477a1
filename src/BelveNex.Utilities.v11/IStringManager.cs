/*
 * An interface for writing one entry to the event log under a source.
 */
using System.Diagnostics;

namespace BelveNex.Utilities.v11
{
    public interface IStringManager
    {
        void GuardedWriteToEventLog(string Source, string Message, EventLogEntryType EntryType);
    }
}
