using System;

namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule
{
    /// <summary>
    /// A plain record of one scan device and its usage counters. It has no copy or equality logic,
    /// so callers compare and copy its fields themselves.
    /// </summary>
    public class ScanFlowDevice
    {
        /// <summary>
        /// Gets of the Id of the ScanFlowDevice
        /// </summary>
        public int ScanFlowDeviceID { get; set; }

        /// <summary>
        /// Gets or sets the serial number of the ScanFlowDevice.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the address name of the ScanFlowDevice.
        /// The address name can be an IP address or an address name, like "Lexmark_MX211".
        /// </summary>
        public string AddressName { get; set; }

        /// <summary>
        /// Gets or sets the model of the ScanFlowDevice.
        /// </summary>
        /// <example>
        /// Lexmark C520
        /// </example>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer of the ScanFlowDevice.
        /// </summary>
        /// <example>
        /// Lexmark
        /// </example>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the type of the ScanFlowDevice.
        /// </summary>
        public DeviceType DeviceType { get; set; }
		
        /// <summary>
        /// Gets or sets the date and time of the ScanFlowDevice entry creation.
        /// </summary>
        public DateTime EntryDateTime { get; set; }

        /// <summary>
        /// Gets the total number of scanned documents made with this device.
		/// The number of retries is not considered here.
        /// </summary>
        public int DeviceUseCount { get; set; }

        /// <summary>
        /// Gets or sets the Microsoft Windows Domain Name that owns all scanned documents.
        /// </summary>
		public string UserDomain { get; set; }

        /// <summary>
        /// Gets or sets the Microsoft Windows Logon that owns all scanned documents.
        /// </summary>
		public string UserLogon { get; set; }
	}
}
