/*
 * Holds the data of one monitored printer: seven text properties and an event list. Each is a
 * trivial getter and setter over its field, so values go in and out unchecked, and the list is
 * shared by reference with whoever set or read it.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.EventLogs2
{
    /// <summary>
    /// A monitored printer and the events raised for it. Text fields start empty and the event
    /// list starts empty, never null.
    /// </summary>
    public class Printer
    {
        private string _printerName;
        private string _modelName;
        private string _manufacturer;
        private string _serialNumber;
        private string _addressName;
        private string _addressPort;
        private string _addressMac;
        private List<EventItem> _eventsList;

        public Printer()
        {
            _printerName = string.Empty;
            _modelName = string.Empty;
            _manufacturer = string.Empty;
            _serialNumber = string.Empty;
            _addressName = string.Empty;
            _addressPort = string.Empty;
            _addressMac = string.Empty;
            // Each instance gets its own list, so two printers share events only when a caller
            // assigns the same list through EventsList.
            _eventsList = new List<EventItem>();
        }

        public string PrinterName
        {
            get { return _printerName; }
            set { _printerName = value; }
        }

        public string ModelName
        {
            get { return _modelName; }
            set { _modelName = value; }
        }

        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public string AddressName
        {
            get { return _addressName; }
            set { _addressName = value; }
        }

        public string AddressPort
        {
            get { return _addressPort; }
            set { _addressPort = value; }
        }

        /// <summary>
        /// Written under the AddressMAC tag. LogsManager keeps only a valid MAC when reading.
        /// </summary>
        public string AddressMac
        {
            get { return _addressMac; }
            set { _addressMac = value; }
        }

        /// <summary>
        /// Assigning replaces the list reference outright. Null is accepted here even though the
        /// constructor never leaves the list null, so code that reads EventsList after a caller has
        /// set it cannot assume there is a list.
        /// </summary>
        public List<EventItem> EventsList
        {
            get { return _eventsList; }
            set { _eventsList = value; }
        }
    }
}
