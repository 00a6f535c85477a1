using System.Diagnostics;

namespace BelveNex.Utilities.v11
{
    /// <summary>
    /// The IStringManager that hands on to StringManager.
    /// </summary>
    public class StringService : IStringManager
    {
        public void GuardedWriteToEventLog(string Source, string Message, EventLogEntryType EntryType)
        {
            StringManager.GuardedWriteToEventLog(Source, Message, EntryType);
        }
    }
}
