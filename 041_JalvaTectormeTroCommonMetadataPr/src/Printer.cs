using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Represents a network device/printer. This element contains all data necessary to print a file on a printer.
    /// </summary>
    public class Printer
    {
        /// <summary>
        /// Every other field gets its value in the constructor. _printerQueueID, _printerDeviceID
        /// and the two force flags are not set there, so they start at the language defaults of 0
        /// and false.
        /// </summary>
        int _id;
        PrinterTypes _printerType;
        string _queueName;
        string _queueDriverName;
        string _queueShareName;
        string _queuePort;
        string _deviceManufacturer;
        string _deviceModelName;
        string _deviceSerialNumber;
        string _addressName;
        string _addressPort;
        string _addressMAC;
        bool _isCopier;
        bool _isFax;
        bool _isScan;
        bool _isColor;
        bool _isDuplex;
        bool _isLargeMedia;
        List<DataExField> _dataEx;

        int _printerQueueID;
        int _printerDeviceID;

        bool _forceColorMono;
        bool _forceColorColor;

        TrustOriginTypes _trustOriginType;

        /// <summary>
        /// Initializes a new instance of the <see cref="Printer"/> class.
        /// </summary>
        public Printer()
        {
            _id = 0;
            _printerType = PrinterTypes.Local;
            _queueName = "";
            _queueDriverName = "";
            _queueShareName = "";
            _queuePort = "";
            _deviceManufacturer = "";
            _deviceModelName = "";
            _deviceSerialNumber = "";
            _addressName = "";
            _addressPort = "";
            _addressMAC = "";
            _isCopier = false;
            _isFax = false;
            _isScan = false;
            _isColor = false;
            _isDuplex = false;
            _isLargeMedia = false;
            // DataEx stays null until a caller assigns a list. Code that reads it must check for
            // null, because this class does not create the list on demand the way PrintJob does.
            _dataEx = null;
            // A new printer starts as a local, monochrome, simplex device with no capabilities and
            // empty text fields. The constructor stores an empty MAC directly, so the getter
            // formats it back to an empty string.
            _trustOriginType = TrustOriginTypes.SystemDefault;
        }

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the type of the printer.
        /// </summary>
        /// <value>The type of the printer.</value>
        public PrinterTypes PrinterType
        {
            get { return _printerType; }
            set { _printerType = value; }
        }

        /// <summary>
        /// Gets or sets the name of the queue.
        /// </summary>
        /// <value>The name of the queue.</value>
        public string QueueName
        {
            get { return _queueName; }
            set { _queueName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the queue driver.
        /// </summary>
        /// <value>The name of the queue driver.</value>
        public string QueueDriverName
        {
            get { return _queueDriverName; }
            set { _queueDriverName = value; }
        }

        /// <summary>
        /// Gets or sets the name of the queue share.
        /// </summary>
        /// <value>The name of the queue share.</value>
        public string QueueShareName
        {
            get { return _queueShareName; }
            set { _queueShareName = value; }
        }

        /// <summary>
        /// Gets or sets the queue port.
        /// </summary>
        /// <value>The queue port.</value>
        public string QueuePort
        {
            get { return _queuePort; }
            set { _queuePort = value; }
        }

        /// <summary>
        /// Gets or sets the device manufacturer.
        /// </summary>
        /// <value>The device manufacturer.</value>
        public string DeviceManufacturer
        {
            get { return _deviceManufacturer; }
            set { _deviceManufacturer = value; }
        }

        /// <summary>
        /// Gets or sets the name of the device model.
        /// </summary>
        /// <value>The name of the device model.</value>
        public string DeviceModelName
        {
            get { return _deviceModelName; }
            set { _deviceModelName = value; }
        }

        /// <summary>
        /// Gets or sets the device serial number.
        /// </summary>
        /// <value>The device serial number.</value>
        public string DeviceSerialNumber
        {
            get { return _deviceSerialNumber; }
            set { _deviceSerialNumber = value; }
        }

        /// <summary>
        /// Gets or sets the name of the address.
        /// </summary>
        /// <value>The name of the address.</value>
        public string AddressName
        {
            get { return _addressName; }
            set { _addressName = value; }
        }

        /// <summary>
        /// Gets or sets the address port.
        /// </summary>
        /// <value>The address port.</value>
        public string AddressPort
        {
            get { return _addressPort; }
            set { _addressPort = value; }
        }

        /// <summary>
        /// Gets or sets the address MAC.
        /// </summary>
        /// <value>The address MAC.</value>
        public string AddressMAC
        {
            // The value is formatted both when stored and when read. For a 17-character address
            // that is already formatted, the second pass only trims and upper-cases it again, so
            // it returns the same text.
            get { return FormatMAC(_addressMAC); }
            set { _addressMAC = FormatMAC(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is copier.
        /// </summary>
        /// <value><c>true</c> if this instance is copier; otherwise, <c>false</c>.</value>
        public bool IsCopier
        {
            get { return _isCopier; }
            set { _isCopier = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is fax.
        /// </summary>
        /// <value><c>true</c> if this instance is fax; otherwise, <c>false</c>.</value>
        public bool IsFax
        {
            get { return _isFax; }
            set { _isFax = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is scan.
        /// </summary>
        /// <value><c>true</c> if this instance is scan; otherwise, <c>false</c>.</value>
        public bool IsScan
        {
            get { return _isScan; }
            set { _isScan = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is color.
        /// </summary>
        /// <value><c>true</c> if this instance is color; otherwise, <c>false</c>.</value>
        public bool IsColor
        {
            get { return _isColor; }
            set { _isColor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is duplex.
        /// </summary>
        /// <value><c>true</c> if this instance is duplex; otherwise, <c>false</c>.</value>
        public bool IsDuplex
        {
            get { return _isDuplex; }
            set { _isDuplex = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is large media.
        /// </summary>
        /// <value><c>true</c> if this instance is large media; otherwise, <c>false</c>.</value>
        public bool IsLargeMedia
        {
            get { return _isLargeMedia; }
            set { _isLargeMedia = value; }
        }

        /// <summary>
        /// Gets or sets a list of extended data.
        /// </summary>
        /// <value>The data extension.</value>
        public List<DataExField> DataEx
        {
            get { return _dataEx; }
            set { _dataEx = value; }
        }

        /// <summary>
        /// Gets or sets the ID of the printer queue.
        /// </summary>
        /// <value>The printer queue ID.</value>
        public int PrinterQueueID
        {
            get { return _printerQueueID; }
            set { _printerQueueID = value; }
        }

        /// <summary>
        /// Gets or sets the printer device ID.
        /// </summary>
        /// <value>The printer device ID.</value>
        public int PrinterDeviceID
        {
            get { return _printerDeviceID; }
            set { _printerDeviceID = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [force color mono].
        /// </summary>
        /// <value><c>true</c> if [force color mono]; otherwise, <c>false</c>.</value>
        public bool ForceColorMono
        {
            get { return _forceColorMono; }
            set { _forceColorMono = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [force color color].
        /// </summary>
        /// <value><c>true</c> if [force color color]; otherwise, <c>false</c>.</value>
        public bool ForceColorColor
        {
            get { return _forceColorColor; }
            set { _forceColorColor = value; }
        }

        public TrustOriginTypes TrustOriginType
        {
            get { return _trustOriginType; }
            set { _trustOriginType = value; }
        }

        /// <summary>
        /// Formats the address MAC in XX-XX-XX-XX-XX-XX style.
        /// </summary>
        /// <param name="oldMACAddress">The old MAC address.</param>
        /// <returns></returns>
        private string FormatMAC(string oldMACAddress)
        {
            // Blank input gives an empty string. Input of exactly 17 characters after trimming is
            // taken as already formatted and is only upper-cased.
            if (oldMACAddress.Trim().Length == 0)
                return "";
            else if (oldMACAddress.Trim().Length == 17)
                return oldMACAddress.Trim().ToUpper();
            else
            {
                // Only '-' is treated as a separator. Each single-character group is padded with a
                // leading zero. For example, "1-a-2b-3c-4d-5e" becomes "01-0A-2B-3C-4D-5E-".
                string[] splittedMAC = oldMACAddress.Trim().ToUpper().Split("-".ToCharArray());
                string formattedMAC = "";
                foreach (string s in splittedMAC)
                {
                    if (s.Length == 1)
                        formattedMAC += "0" + s + "-";
                    else if (s.Length == 12 && splittedMAC.Length == 1)
                        for (int i = 0; i < 12; i += 2)
                            formattedMAC += s.Substring(i, 2) + "-";
                    else
                        formattedMAC += s + "-";
                }

                // This cuts the result to 17 characters, which drops the trailing '-' left by the
                // loop (six groups of two plus five dashes).
                formattedMAC = formattedMAC.Substring(0, 17);
                return formattedMAC;
            }
        }
    }
}
