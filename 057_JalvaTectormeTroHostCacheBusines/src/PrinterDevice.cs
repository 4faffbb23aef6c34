/*
 * Describes one printer: identity strings such as name, serial number and MAC address, where it is
 * reached by address and port, whether it is local or on a USB port, its group, account and color
 * setting. It can also stand for a consolidated printer carrying a list of other PrinterDevice
 * objects; PrinterQueue and PolicyMember point at instances of this class. All members are plain
 * properties, so no value is checked or derived here.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PrinterDevice
    /// </summary>
    public class PrinterDevice
    {

        #region    Class Variables

        private int _printerDeviceID;
        private string _name;
        private string _serialNumber;
        private string _macAddress;
        private string _addressName;
        /// <summary>
        /// The port is kept as a string, not a number, so it is passed on as given without range
        /// checking.
        /// </summary>
        private string _addressPort;
        private bool _isLocal;
        private bool _isUsbPort;
        /// <summary>
        /// Reference to the device's group, which holds the scan, fax and level costs; it starts
        /// null until assigned.
        /// </summary>
        private PrinterDeviceGroup _printerDeviceGroup;
        private int _accountID;
        /// <summary>
        /// Backing field for the Disabled property; false by default, so a new device counts as
        /// enabled.
        /// </summary>
        private bool _disable;
        /// <summary>
        /// Integer color setting with no range check; it starts at zero.
        /// </summary>
        private int _forceColor;
        private bool _isConsolidated;
        /// <summary>
        /// Other devices grouped under this one; the list starts null and IsConsolidated is a
        /// separate flag, so this class does not keep the two in step and readers should check the
        /// list for null even when the flag is true.
        /// </summary>
        private List<PrinterDevice> _consolidatedPrintersDevicesList;

        #endregion

        #region    Public Properties

        /// <summary>
        /// PrinterDeviceId property identification.
        /// </summary>
        public int PrinterDeviceID
        {
            get { return _printerDeviceID; }
            set { _printerDeviceID = value; }
        }

        /// <summary>
        /// Name property.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Serialnumber property.
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        /// <summary>
        /// Macaddress property.
        /// </summary>
        public string MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }

        /// <summary>
        /// Address name property.
        /// </summary>
        public string AddressName
        {
            get { return _addressName; }
            set { _addressName = value; }
        }

        /// <summary>
        /// AddressPort property.
        /// </summary>
        public string AddressPort
        {
            get { return _addressPort; }
            set { _addressPort = value; }
        }

        /// <summary>
        /// IsLocal property.
        /// </summary>
        public bool IsLocal
        {
            get { return _isLocal; }
            set { _isLocal = value; }
        }

        /// <summary>
        /// PrinterDeviceGroup object property.
        /// </summary>
        public PrinterDeviceGroup PrinterDeviceGroup
        {
            get { return _printerDeviceGroup; }
            set { _printerDeviceGroup = value; }
        }

        /// <summary>
        /// IsUSBPort property.
        /// </summary>
        public bool IsUSBPort
        {
            get { return _isUsbPort; }
            set { _isUsbPort = value; }
        }

        /// <summary>
        /// AccountID property.
        /// </summary>
        public int AccountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }

        public bool Disabled
        {
            get { return _disable; }
            set { _disable = value; }
        }

        public int ForceColor
        {
            get { return _forceColor; }
            set { _forceColor = value; }
        }

        /// <summary>
        /// Check if the printer is consolidated
        /// </summary>
        public bool IsConsolidated
        {
            get { return _isConsolidated; }
            set { _isConsolidated = value; }
        }

        /// <summary>
        /// List with consolidated printers devices
        /// </summary>
        public List<PrinterDevice> ConsolidatedPrintersDevicesList
        {
            // Returns the stored list itself, so adding or removing members through the getter
            // changes this device.
            get { return _consolidatedPrintersDevicesList; }
            set { _consolidatedPrintersDevicesList = value; }
        } 
        #endregion

    }
}
