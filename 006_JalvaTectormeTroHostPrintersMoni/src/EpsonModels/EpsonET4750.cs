/*
 * Builds the status picture of one printer model over SNMP: firmware text, serial number, counters
 * and five supplies. Every method reads from and writes to the PrinterDevice handed to the
 * constructor, so that device must be set before any call. Counter loading is handed to
 * EpsonDefaultEngine on the same device. Supplies are read directly: four inks from the standard
 * Printer MIB supplies table and a maintenance kit from vendor-private OIDs.
 */
using System;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Extensions;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonET4750 : EpsonStatistics
    {

        public EpsonET4750(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Joins two vendor-private OID values with a single space, and uses each value's
            // ToString as it is.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString()
                + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();
        }

        public override string GetSerialNumber()
        {
            string __serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
            // The raw value goes through the inherited ClearSerialNumber before it is returned.
            __serialNumber = ClearSerialNumber(__serialNumber);
            return __serialNumber;
        }

        public override void LoadCountersList()
        {
            // A fresh EpsonDefaultEngine is given the same device object, and this class adds no
            // counters of its own.
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            Supply __supplyBlack = new Supply();

            // Each supply here gets the fixed MaxCapacity -2 instead of a capacity read from the
            // device. Only StatusRemain is filled, not Level.
            __supplyBlack.MaxCapacity = -2;

            // Black
            __supplyBlack.Type = SupplyType.TonnerCartridge;
            // Column 6 of the supplies table gives the description and column 9 the remaining
            // level. The final index, 1 to 4, picks the row, matched to black, cyan, magenta and
            // yellow by the ColorantValue set below.
            __supplyBlack.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            __supplyBlack.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            __supplyBlack.ColorantValue = "Black";

            AddSupply(_printerDevice, __supplyBlack);

            Supply __supplyCiano = new Supply();

            __supplyCiano.MaxCapacity = -2;

            // Ciano
            __supplyCiano.Type = SupplyType.TonnerCartridge;
            __supplyCiano.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            __supplyCiano.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
            __supplyCiano.ColorantValue = "Cyan";

            AddSupply(_printerDevice, __supplyCiano);

            Supply __supplyMagenta = new Supply();

            __supplyMagenta.MaxCapacity = -2;

            // Magenta
            __supplyMagenta.Type = SupplyType.TonnerCartridge;
            __supplyMagenta.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
            __supplyMagenta.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
            __supplyMagenta.ColorantValue = "Magenta";

            AddSupply(_printerDevice, __supplyMagenta);

            Supply __supplyYellow = new Supply();

            __supplyYellow.MaxCapacity = -2;

            // Yellow
            __supplyYellow.Type = SupplyType.TonnerCartridge;
            __supplyYellow.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
            __supplyYellow.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
            __supplyYellow.ColorantValue = "Yellow";

            AddSupply(_printerDevice, __supplyYellow);

            // MaintenceKit
            Supply __supplyMaintenceKit = new Supply();

            __supplyMaintenceKit.MaxCapacity = -2;

            // The maintenance kit comes from vendor-private OIDs at row 5 and is typed
            // TransferKit.
            __supplyMaintenceKit.Type = SupplyType.TransferKit;
            __supplyMaintenceKit.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.5", _printerDevice).ToString();

            // The part number is the trimmed text after the first "ge" in the description. For
            // "Cartridge C12345", IndexOf gives 7, so Substring(9) yields " C12345" and trimming
            // gives "C12345". If "ge" is absent, IndexOf returns -1 and the substring starts at
            // index 1, which drops only the first character.
            __supplyMaintenceKit.PartNumber = __supplyMaintenceKit.Description.Substring(__supplyMaintenceKit.Description.IndexOf("ge") + 2).Trim();

            __supplyMaintenceKit.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.5", _printerDevice);
            __supplyMaintenceKit.ColorantValue = "NoApply";

            AddSupply(_printerDevice, __supplyMaintenceKit);
        }
    }
}
