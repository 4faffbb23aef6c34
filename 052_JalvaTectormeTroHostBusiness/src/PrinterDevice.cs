using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// A monitored printer: its row of PrintersDevices (Id 0 until saved) plus what the last read
    /// brought in memory (supplies, counters, events, readings). IsRemoved marks a printer taken
    /// off the monitoring while its row is kept.
    /// </summary>
    [Serializable]
    public class PrinterDevice : ICloneable
    {
        public PrinterDevice()
        {
            RegisteredDate = DateTime.Now;
            LastSync = DateTime.Now;
            LastComunication = DateTime.MinValue;
            LastSupplyRead = DateTime.MinValue;
            LastCounterRead = DateTime.MinValue;
            FirmwareVersion = string.Empty;
            MibPrinterDeviceName = string.Empty;
            SuppliesList = new List<Supplies.Supply>();
            CountersList = new List<Counter>();
            EventsList = new List<Event>();
            CountersGroupsReadingsList = new List<CountersGroupReading>();
            SuppliesReading = new SupplyReading();
        }

        /// <summary>
        /// The stored printer with this Id.
        /// </summary>
        public PrinterDevice(int id)
            : this()
        {
            Id = id;
            Load();
        }

        #region Stored fields

        public int Id { get; set; }

        /// <summary>
        /// IP address or host name the printer is reached at.
        /// </summary>
        public string AddressName { get; set; }

        public string MacAddress { get; set; }

        public string Manufacturer { get; set; }

        public string Model { get; set; }

        public string SerialNumber { get; set; }

        public string Tag { get; set; }

        public string Location { get; set; }

        public string Contact { get; set; }

        public string FirmwareVersion { get; set; }

        /// <summary>
        /// Name given to the printer in the host.
        /// </summary>
        public string PrinterDeviceNamed { get; set; }

        public bool IsUseMibPrinterDeviceName { get; set; }

        /// <summary>
        /// Name the device reports in its MIB (sysName).
        /// </summary>
        public string MibPrinterDeviceName { get; set; }

        public DateTime RegisteredDate { get; set; }

        /// <summary>
        /// DateTime.MinValue (stored as NULL) for a printer that never answered.
        /// </summary>
        public DateTime LastComunication { get; set; }

        public DateTime LastSync { get; set; }

        public DateTime LastSupplyRead { get; set; }

        public DateTime LastCounterRead { get; set; }

        public SnmpEntry SnmpEntry { get; set; }

        public HttpCredential HttpCredential { get; set; }

        public bool IsColor { get; set; }

        public bool IsDuplex { get; set; }

        public bool IsFax { get; set; }

        public bool IsCopier { get; set; }

        public bool IsScan { get; set; }

        public bool IsRemoved { get; set; }

        #endregion

        #region Read in memory

        public bool IsPrint { get; set; }

        /// <summary>
        /// True once a day after LastSync: the open events are then sent to the server again.
        /// </summary>
        public bool NeedSyncServer
        {
            get { return LastSync.AddDays(1) < DateTime.Now; }
        }

        /// <summary>
        /// AddressName resolved to an IP address for the SNMP and HTTP reads.
        /// </summary>
        public string IpAddressResolved { get; set; }

        public List<Supplies.Supply> SuppliesList { get; set; }

        public List<Counter> CountersList { get; set; }

        public List<Event> EventsList { get; set; }

        public SupplyReading SuppliesReading { get; set; }

        public List<CountersGroupReading> CountersGroupsReadingsList { get; set; }

        #endregion

        /// <summary>
        /// A copy to read the device into: the lists are new lists (same items), so adding to the
        /// copy's lists leaves this printer's lists as they are.
        /// </summary>
        public object Clone()
        {
            PrinterDevice copy = (PrinterDevice)MemberwiseClone();

            copy.SuppliesList = SuppliesList == null ? null : new List<Supplies.Supply>(SuppliesList);
            copy.CountersList = CountersList == null ? null : new List<Counter>(CountersList);
            copy.EventsList = EventsList == null ? null : new List<Event>(EventsList);
            copy.CountersGroupsReadingsList = CountersGroupsReadingsList == null ? null : new List<CountersGroupReading>(CountersGroupsReadingsList);

            return copy;
        }

        /// <summary>
        /// Reads this printer's row again by Id; an Id with no row leaves the object as it is.
        /// </summary>
        public void Load()
        {
            PrinterDevice stored = new PrintersDevicesDB().Retrieve(Id);
            if (stored == null)
                return;

            AddressName = stored.AddressName;
            MacAddress = stored.MacAddress;
            Manufacturer = stored.Manufacturer;
            Model = stored.Model;
            SerialNumber = stored.SerialNumber;
            Tag = stored.Tag;
            Location = stored.Location;
            Contact = stored.Contact;
            FirmwareVersion = stored.FirmwareVersion;
            PrinterDeviceNamed = stored.PrinterDeviceNamed;
            IsUseMibPrinterDeviceName = stored.IsUseMibPrinterDeviceName;
            MibPrinterDeviceName = stored.MibPrinterDeviceName;
            RegisteredDate = stored.RegisteredDate;
            LastComunication = stored.LastComunication;
            LastSync = stored.LastSync;
            LastSupplyRead = stored.LastSupplyRead;
            LastCounterRead = stored.LastCounterRead;
            SnmpEntry = stored.SnmpEntry;
            HttpCredential = stored.HttpCredential;
            IsColor = stored.IsColor;
            IsDuplex = stored.IsDuplex;
            IsFax = stored.IsFax;
            IsCopier = stored.IsCopier;
            IsScan = stored.IsScan;
            IsRemoved = stored.IsRemoved;
        }

        /// <summary>
        /// Stores the printer. A printer is one device per serial number, or per MAC address when
        /// no row has its serial: when another row already holds that device, this printer takes
        /// that row's Id and removed flag and is saved over it, and its own former row, if any, is
        /// deleted. A printer without a row is then inserted, one with a row updated.
        /// </summary>
        public void Save()
        {
            PrintersDevicesDB printersDevicesDB = new PrintersDevicesDB();
            PrinterDevice stored = null;

            if (!string.IsNullOrWhiteSpace(SerialNumber))
                stored = printersDevicesDB.RetrieveBySerialNumber(SerialNumber);
            if (stored == null && !string.IsNullOrWhiteSpace(MacAddress))
                stored = printersDevicesDB.RetrieveByMacAddress(MacAddress);

            if (stored != null && stored.Id != Id)
            {
                if (Id != 0)
                    printersDevicesDB.Delete(Id, true);

                Id = stored.Id;
                IsRemoved = stored.IsRemoved;
            }

            if (Id == 0 || (stored == null && printersDevicesDB.Retrieve(Id) == null))
                Id = printersDevicesDB.Insert(this);
            else
                printersDevicesDB.Update(this);
        }

        /// <summary>
        /// Marks the printer removed, or deletes its row (and its supplies and counters readings)
        /// when isPhysicalRemove is set.
        /// </summary>
        public void Remove(bool isPhysicalRemove)
        {
            if (isPhysicalRemove)
            {
                new SuppliesReadingsDB().DeleteAll(this);
                CountersGroupReading.DeleteAll(this);
            }

            new PrintersDevicesDB().Delete(Id, isPhysicalRemove);

            if (!isPhysicalRemove)
                IsRemoved = true;
        }

        /// <summary>
        /// Writes PrinterDeviceNamed alone (an empty name for null).
        /// </summary>
        public void UpdatePrinterDeviceNamed()
        {
            new PrintersDevicesDB().UpdatePrinterDeviceNamed(this);
        }

        /// <summary>
        /// Writes LastSupplyRead alone.
        /// </summary>
        public void UpdateLastSupplyRead()
        {
            new PrintersDevicesDB().UpdateLastSupplyRead(this);
        }

        /// <summary>
        /// Writes LastCounterRead alone.
        /// </summary>
        public void UpdateLastCounterRead()
        {
            new PrintersDevicesDB().UpdateLastCounterRead(this);
        }

        #region Static

        /// <summary>
        /// Every stored printer, removed ones included.
        /// </summary>
        public static List<PrinterDevice> GetAllPrintersDevices()
        {
            return GetAllPrintersDevices(true);
        }

        public static List<PrinterDevice> GetAllPrintersDevices(bool withRemovedPrinters)
        {
            return new PrintersDevicesDB().RetrieveAll(withRemovedPrinters);
        }

        /// <summary>
        /// The printers not removed, the longest without communication first.
        /// </summary>
        public static List<PrinterDevice> GetAllPrintersDevicesOrderByAsc()
        {
            return new PrintersDevicesDB().RetrieveAllOrderByAsc();
        }

        public static PrinterDevice GetPrinterDeviceByAdressName(string addressName)
        {
            return new PrintersDevicesDB().Retrieve(addressName);
        }

        public static PrinterDevice GetPrinterDeviceBySerialNumber(string serialNumber)
        {
            return new PrintersDevicesDB().RetrieveBySerialNumber(serialNumber);
        }

        public static PrinterDevice GetPrinterDeviceByMacAddress(string macAddress)
        {
            return new PrintersDevicesDB().RetrieveByMacAddress(macAddress);
        }

        public static PrinterDevice GetPrinterDeviceByPrinterName(string printerName)
        {
            return new PrintersDevicesDB().RetrieveByPrinterName(printerName);
        }

        /// <summary>
        /// Number of printers not removed.
        /// </summary>
        public static int GetCount()
        {
            return new PrintersDevicesDB().Count();
        }

        /// <summary>
        /// Printers that answered since the given time.
        /// </summary>
        public static int GetOnlinePrintersCount(DateTime lastCommunicationDateTime)
        {
            return new PrintersDevicesDB().GetOnlinePrintersCount(lastCommunicationDateTime);
        }

        public static void RemoveAll()
        {
            new PrintersDevicesDB().DeleteAll();
        }

        /// <summary>
        /// Deletes the printers at these addresses; the list must not be empty.
        /// </summary>
        public static void RemoveBulkByAddressName(List<string> addressNames)
        {
            new PrintersDevicesDB().DeleteBulkByAddressName(addressNames);
        }

        /// <summary>
        /// Deletes the printers with these serial numbers; the list must not be empty.
        /// </summary>
        public static void RemoveBulkBySerialNumber(List<string> serialNumbers)
        {
            new PrintersDevicesDB().DeleteBulkBySerialNumber(serialNumbers);
        }

        /// <summary>
        /// Takes the HTTP credential off every printer.
        /// </summary>
        public static void RemoveAllHttpCredentials()
        {
            new PrintersDevicesDB().SetAllPrintersHttpCredentialsToNull();
        }

        /// <summary>
        /// Points every printer at Settings.DefaultSnmpEntry.
        /// </summary>
        public static void SetAllPrintersToDefaultSnmpEntry()
        {
            new PrintersDevicesDB().SetAllPrintersToDefaultSnmpEntry(Settings.DefaultSnmpEntry);
        }

        /// <summary>
        /// Clears every printer's LastCounterRead, so the next pass reads all counters again.
        /// </summary>
        public static void ClearLastCounterRead()
        {
            new PrintersDevicesDB().ClearLastCounterRead();
        }

        #endregion
    }
}
