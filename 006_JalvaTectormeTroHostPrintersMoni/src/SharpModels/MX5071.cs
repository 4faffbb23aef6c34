/*
 * Describes one multifunction model to the monitor. It sets fixed capability flags, reads a
 * firmware string over SNMP, builds a hand-made supply list and hands counters to the shared
 * default engine. Every member writes its result into the PrinterDevice given to the constructor,
 * so that object must be set before any other call. The supply list starts with whatever the base
 * class loads. It then appends seventeen rows from the standard Printer MIB supplies table, each
 * taking a description from column 6 and, except the first, a level from column 9.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Overrides of SharpStatistics that hard-code what this model can do instead of probing it.
    /// Firmware and supply reads go to the device over SNMP, while counters are left entirely to
    /// SharpDefaultEngine.
    /// </summary>
    class MX5071 : SharpStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field that every override reads and writes through.
        /// Nothing checks the argument, so a null device only surfaces when a later method
        /// dereferences it.
        /// </summary>
        public MX5071(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The five capability overrides assign constants and issue no SNMP request, so they give
        /// the same answer even when the device cannot be reached. For this model all five are
        /// true.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Reads a single string value from the Printer MIB and stores it on the device before
        /// returning it, so callers can use either the return value or FirmwareVersion.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                // If the request or ToString throws, the assignment never runs, so FirmwareVersion
                // keeps its previous value and the catch returns an empty string instead.
                _printerDevice.FirmwareVersion = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.15.1.1.6.1.1", _printerDevice).ToString();
                return _printerDevice.FirmwareVersion;
            }
            catch { return System.String.Empty; }
        }

        /// <summary>
        /// No SNMP read in this method is caught. A failure part way through propagates to the
        /// caller and leaves the base entries, plus any rows added so far, in SuppliesList.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Base entries go first and the rows below are appended after them, so their index in
            // SuppliesList depends on how many entries the base call added.
            base.LoadSuppliesList();

            // Row 6 is the only row whose level is not read from the device. StatusRemain and
            // MaxCapacity are both fixed at -2, and no ColorantValue is assigned to it.
            Supply supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString();
            supply.StatusRemain = -2;
            supply.MaxCapacity = -2;
            // Every row copies StatusRemain into Level, so for this row Level is -2 as well.
            supply.Level = supply.StatusRemain;
            supply.Type = SupplyType.OrganicMonochromeStapleCartridge;
            _printerDevice.SuppliesList.Add(supply);

            // Rows 7 to 10 are the four colorant cartridges, tagged cyan, magenta, yellow and
            // black in that order. Rows 25 to 28 repeat the same colour order for the developer
            // units.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.7", _printerDevice).ToString();
            // Column 9 of the same row 7 that gave the description. Description and value indices
            // must stay paired when a row is edited.
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.7", PrinterDevice);
            // MaxCapacity is never read from the device and is fixed at -2 in every row, so Level
            // and StatusRemain carry the column 9 value with no capacity reported alongside it.
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "cyan";
            supply.Type = SupplyType.InkCartridge;
            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.8", _printerDevice).ToString();
            // Same pairing as row 7: description from column 6 and level from column 9, both of
            // row 8. Keep the two row numbers equal when editing.
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.8", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "magenta";
            supply.Type = SupplyType.InkCartridge;
            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.9", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.9", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "yellow";
            supply.Type = SupplyType.InkCartridge;
            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.10", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "black";
            supply.Type = SupplyType.InkCartridge;
            _printerDevice.SuppliesList.Add(supply);

            // From row 16 on, the rows are non-colorant units tagged "NoApply". Rows 11 to 15 and
            // 21 are not read at all.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.16", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.16", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "NoApply";
            supply.Type = SupplyType.WasteCollectionUnit;
            _printerDevice.SuppliesList.Add(supply);

            // Rows 16 and 17 both become WasteCollectionUnit, and rows 19 and 23 both become
            // ImagingUnit. Type alone cannot tell such entries apart, only Description or list
            // position can.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.17", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.17", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "NoApply";
            supply.Type = SupplyType.WasteCollectionUnit;
            _printerDevice.SuppliesList.Add(supply);

            // Row 18 is the single TransferUnit entry.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.18", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.18", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "NoApply";
            supply.Type = SupplyType.TransferUnit;
            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.19", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.19", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "NoApply";
            supply.Type = SupplyType.ImagingUnit;
            _printerDevice.SuppliesList.Add(supply);

            // Row 20 is the single Fuser entry, and row 22 below is the single CleanerUnit entry.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.20", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.20", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "NoApply";
            supply.Type = SupplyType.Fuser;
            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.22", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.22", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "NoApply";
            supply.Type = SupplyType.CleanerUnit;
            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.23", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "NoApply";
            supply.Type = SupplyType.ImagingUnit;
            _printerDevice.SuppliesList.Add(supply);

            // Row 24 is kept as SupplyType.Other with no colorant.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.24", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "NoApply";
            supply.Type = SupplyType.Other;
            _printerDevice.SuppliesList.Add(supply);

            // Developer rows 25 to 28 reuse the colorant strings of cartridge rows 7 to 10.
            // Matching on ColorantValue alone therefore returns two entries per colour, so combine
            // it with Type.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.25", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "cyan";
            supply.Type = SupplyType.Developer;
            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.26", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.26", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "magenta";
            supply.Type = SupplyType.Developer;
            _printerDevice.SuppliesList.Add(supply);

            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.27", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.27", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "yellow";
            supply.Type = SupplyType.Developer;
            _printerDevice.SuppliesList.Add(supply);

            // Last appended row. With the base entries first, the black developer always ends the
            // list.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.28", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.28", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "black";
            supply.Type = SupplyType.Developer;
            _printerDevice.SuppliesList.Add(supply);
        }

        /// <summary>
        /// Counters are not read here. Each call builds a new SharpDefaultEngine over the same
        /// device and lets its LoadCountersList do the work.
        /// </summary>
        public override void LoadCountersList()
        {
            SharpDefaultEngine engine = new SharpDefaultEngine(_printerDevice);
            engine.LoadCountersList();
        }
    }
}
