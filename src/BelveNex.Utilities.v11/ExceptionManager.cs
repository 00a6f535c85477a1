using System;
using System.Diagnostics;

namespace BelveNex.Utilities.v11
{
    public static class ExceptionManager
    {
        /// <summary>
        /// Reports an exception the server caught and goes on.
        /// </summary>
        public static void HandleServerException(string EventLogSourceName, Exception Ex)
        {
            StringManager.GuardedWriteToEventLog(EventLogSourceName, Ex.ToString(), EventLogEntryType.Error);
        }
    }
}
