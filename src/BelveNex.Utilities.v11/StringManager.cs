using System;
using System.Diagnostics;

namespace BelveNex.Utilities.v11
{
    public static class StringManager
    {
        #region Methods

        /// <summary>
        /// Writes an entry to the system event log under the given source, creating the source when it is missing.
        /// Never throws: a log that can't be written must not stop the server.
        /// </summary>
        public static void GuardedWriteToEventLog(string Source, string Message, EventLogEntryType EntryType)
        {
            try
            {
                if (!EventLog.SourceExists(Source))
                    EventLog.CreateEventSource(Source, "Application");

                EventLog.WriteEntry(Source, Message, EntryType);
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
