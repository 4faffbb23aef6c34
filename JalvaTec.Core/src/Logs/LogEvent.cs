using System.Diagnostics;

namespace JalvaTec.Core.Logs
{
    /// <summary>
    /// An event for the product's event log. The message is a text key of
    /// <see cref="Globalization.ResourceHelper"/>, optionally with its arguments
    /// (<c>"FileInvalidFormat,'a.txt'"</c>), or plain text.
    /// </summary>
    public class LogEvent
    {
        public LogEvent(string message)
            : this(message, EventLogEntryType.Error)
        {
        }

        public LogEvent(string message, EventLogEntryType entryType)
        {
            Message = message;
            EntryType = entryType;
        }

        public string Message { get; }

        public EventLogEntryType EntryType { get; }
    }
}
