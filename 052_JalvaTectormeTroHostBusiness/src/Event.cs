using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// A device event kept in the Events table. An ID of 0 means it is not stored yet. The codes are
    /// the Printer-MIB numbers (see Events.Enums); PrinterOffline (-1) is the host's own. Dates are
    /// text in the "yyyy/MM/dd HH:mm:ss" form; a null DateSolved is an event not solved yet.
    /// </summary>
    public class Event
    {
        public Event()
        {
            Description = string.Empty;
            DateRaised = TimeFormat.GetDateTimeNowToString();
        }

        public int ID { get; set; }

        public int PrinterDeviceID { get; set; }

        public int DescriptionCode { get; set; }

        public string Description { get; set; }

        public int Location { get; set; }

        public int Training { get; set; }

        public int Unit { get; set; }

        public int Severity { get; set; }

        public string DateRaised { get; set; }

        public string DateSolved { get; set; }

        public bool IsSolved { get; set; }

        /// <summary>
        /// Already written to an NPA file for the server.
        /// </summary>
        public bool IsSent { get; set; }

        /// <summary>
        /// Closed events are history: no longer among the printer's open events.
        /// </summary>
        public bool IsClosed { get; set; }

        /// <summary>
        /// Inserts a new event (and takes its generated ID) or updates a stored one.
        /// </summary>
        public void Save()
        {
            EventsDB eventsDB = new EventsDB();

            if (ID == 0)
                ID = eventsDB.Insert(this);
            else
                eventsDB.Update(this);
        }

        public static List<Event> GetAllOpenEventsByPrinter(int printerDeviceID)
        {
            return new EventsDB().RetrieveAllOpenByPrinter(printerDeviceID);
        }

        /// <summary>
        /// The printer's open events that were already sent, which the sync file repeats.
        /// </summary>
        public static List<Event> GetEventsToSyncServer(int printerDeviceID)
        {
            return new EventsDB().RetrieveAllToServerSync(printerDeviceID);
        }

        public static List<Event> GetHistoricEvents(int printerDeviceID)
        {
            return new EventsDB().RetrieveHistoricEventsByPrinter(printerDeviceID);
        }

        public static void Delete(Event ev)
        {
            new EventsDB().Delete(ev.ID);
        }

        /// <summary>
        /// Deletes every event of the printer.
        /// </summary>
        public static void Delete(PrinterDevice printerDevice)
        {
            new EventsDB().DeleteByPrinter(printerDevice.Id);
        }
    }
}
