/*
 * Plain data holder for one printer. The constructor seeds every string with an empty string and
 * every list with a new empty list, while the setters store whatever they get without checks, so a
 * caller can still assign null later. The three lists are returned by reference: items a caller
 * adds through CountersList, OtherCountersList or ReadingsList go straight into this printer's own
 * lists. Each SupplyReading in ReadingsList carries its own list of SupplyHistoric entries, so
 * supply data nests two levels below the printer.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
    /// <summary>
    /// A printer as written in a status log: identity, address, capabilities, its counters and its
    /// supply readings. Text fields start empty and the lists start empty, never null.
    /// </summary>
    public class PrinterDevice
    {
        /// <summary>
        /// Not touched by the constructor, so ID reads 0 until a caller assigns the host key.
        /// </summary>
        private int _id;
        private DateTime _lastRead;
        private PrinterTypes.Types _printerType;
        private string _printerName;
        private string _modelName;
        private string _manufacturer;
        private string _serialNumber;
        private string _addressName;
        private string _addressPort;
        private string _addressMac;
        /// <summary>
        /// The six capability flags are never set in the constructor, so each starts false until a
        /// caller sets it.
        /// </summary>
        private bool _isCopier;
        private bool _isFax;
        private bool _isColor;
        private bool _isDuplex;
        private bool _isScan;
        private bool _isLargeMedia;
        private string _location;
        private string _contact;
        private string _tag;
        private string _firmwareVersion;
        private List<Counter> _countersList;
        private List<OtherCounter> _otherCountersList;
        private List<SupplyReading> _readingsList;

        public PrinterDevice()
        {
            // DateTime.MinValue is also the default of an unset DateTime field, so this line
            // spells out the starting value rather than changing it.
            _lastRead = DateTime.MinValue;
            // Network is the starting printer type; any other kind must be set by the caller after
            // construction.
            _printerType = PrinterTypes.Types.Network;
            _printerName = string.Empty;
            _modelName = string.Empty;
            _manufacturer = string.Empty;
            _serialNumber = string.Empty;
            _addressName = string.Empty;
            _addressPort = string.Empty;
            _addressMac = string.Empty;
            _location = string.Empty;
            _contact = string.Empty;
            _tag = string.Empty;
            _firmwareVersion = string.Empty;
            // Lists start empty so callers can add entries at once without a null check.
            _countersList = new List<Counter>();
            _otherCountersList = new List<OtherCounter>();
            _readingsList = new List<SupplyReading>();
        }

        /// <summary>
        /// The printer's key on the host, written as PrinterDeviceID.
        /// </summary>
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Written as DateTimeRead.
        /// </summary>
        public DateTime LastRead
        {
            get { return _lastRead; }
            set { _lastRead = value; }
        }

        public PrinterTypes.Types PrinterType
        {
            get { return _printerType; }
            set { _printerType = value; }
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

        public string AddressMac
        {
            get { return _addressMac; }
            set { _addressMac = value; }
        }

        public bool IsCopier
        {
            get { return _isCopier; }
            set { _isCopier = value; }
        }

        public bool IsFax
        {
            get { return _isFax; }
            set { _isFax = value; }
        }

        public bool IsColor
        {
            get { return _isColor; }
            set { _isColor = value; }
        }

        public bool IsDuplex
        {
            get { return _isDuplex; }
            set { _isDuplex = value; }
        }

        public bool IsScan
        {
            get { return _isScan; }
            set { _isScan = value; }
        }

        public bool IsLargeMedia
        {
            get { return _isLargeMedia; }
            set { _isLargeMedia = value; }
        }

        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { _firmwareVersion = value; }
        }

        /// <summary>
        /// The setter swaps the whole list and does not check for null, so code that iterates this
        /// after assigning from elsewhere cannot rely on the constructor's empty list.
        /// </summary>
        public List<Counter> CountersList
        {
            get { return _countersList; }
            set { _countersList = value; }
        }

        public List<OtherCounter> OtherCountersList
        {
            get { return _otherCountersList; }
            set { _otherCountersList = value; }
        }

        /// <summary>
        /// Setting this replaces all readings at once; the reading objects themselves are shared
        /// with whoever built the list.
        /// </summary>
        public List<SupplyReading> ReadingsList
        {
            get { return _readingsList; }
            set { _readingsList = value; }
        }
    }
}
