using System;
using System.Diagnostics;
using JalvaTec.Core.Globalization;

namespace JalvaTec.Core.Logs
{
    /// <summary>
    /// Writes events to the Windows event log under the product's source. Logging never throws:
    /// when the event log cannot be written, the event goes to the trace listeners only.
    /// </summary>
    public static class LogHelper
    {
        private const string SOURCE = "JalvaTec tormeTro Host";

        public static void Publish(LogEvent logEvent)
        {
            Write(ResourceHelper.GetString(logEvent.Message), logEvent.EntryType);
        }

        public static void Publish(string message)
        {
            Publish(new LogEvent(message));
        }

        public static void Publish(Exception exception)
        {
            Write(exception.ToString(), EventLogEntryType.Error);
        }

        private static void Write(string text, EventLogEntryType entryType)
        {
            Trace.WriteLine(text, SOURCE);
            try
            {
                EventLog.WriteEntry(SOURCE, text, entryType);
            }
            catch (Exception)
            {
                // No event log or no right to create the source.
            }
        }
    }
}
