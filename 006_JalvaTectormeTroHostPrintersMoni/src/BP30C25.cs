/*
 * Describes one printer model for the monitor: the capability probes report fixed values, and
 * supply and counter loading fill the PrinterDevice handed to the constructor. Every method writes
 * into that one _printerDevice, so each instance serves a single device. LoadSuppliesList first
 * runs the base class's supply loading. It then reads nineteen supplies over SNMP, each as a
 * description and a level from the Printer MIB supplies table, and appends them in a fixed order.
 * Counter loading is handed to a separate default engine built on the same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    class BP30C25 : SharpStatistics
    {
        public BP30C25(PrinterDevice printerDevice)
        {
            // The base-class field set here is the target of every later call, so the object
            // passed in is what receives the flags, supplies and counters.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// This probe and the four below set their flag to true without any SNMP query, so the
        /// model's scan, duplex, fax, color and copier capabilities are constant.
        /// </summary>
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Reads one fixed OID from the device and returns its string form.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.15.1.1.6.1.1", _printerDevice).ToString();
            }
            catch
            {
                // Any failure, from the SNMP read or from the ToString call, gives an empty string
                // rather than an exception.
                return string.Empty;
            }

        }

        /// <summary>
        /// Has no try/catch: an exception from any SNMP read leaves the method at once, and the
        /// supplies appended before that point stay in SuppliesList.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The base list comes first, so the entries below are appended after whatever the base
            // method leaves in SuppliesList.
            base.LoadSuppliesList();
            // The same Supply variable is reused: each block creates a new object, fills it and
            // adds it before the next block reassigns the variable.
            Supply supply = new Supply();
            // Column 6 of the supplies table holds the description, and the last OID arc is the
            // supply index, here 6. The matching level for the same index is read from column 9 on
            // the next line.
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.6", PrinterDevice);
            // Every entry gets the same constant -2 here rather than a value read from the device.
            supply.MaxCapacity = -2;
            // Level is the raw value read from the device, copied unchanged and not scaled against
            // MaxCapacity.
            supply.Level = supply.StatusRemain;
            supply.Type = SupplyType.Cilindro;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.7", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.7", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            // Indexes 7 to 10 are tagged cyan, magenta, yellow and black in that order, and the
            // drum at index 6 has no colorant.
            supply.ColorantValue = "cyan";
            supply.Type = SupplyType.Cartucho;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.8", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.8", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "magenta";
            supply.Type = SupplyType.Cartucho;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.9", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.9", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "yellow";
            supply.Type = SupplyType.Cartucho;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.10", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "black";
            supply.Type = SupplyType.Cartucho;
            _printerDevice.SuppliesList.Add(supply);
            // Indexes 11 to 14 repeat the same four colorants, with the RevelacaoBK type.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.11", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.11", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "cyan";
            supply.Type = SupplyType.RevelacaoBK;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.12", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.12", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "magenta";
            supply.Type = SupplyType.RevelacaoBK;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.13", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.13", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "yellow";
            supply.Type = SupplyType.RevelacaoBK;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.14", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.14", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "black";
            supply.Type = SupplyType.RevelacaoBK;
            _printerDevice.SuppliesList.Add(supply);
            // Index 15 is not read. Indexes 16 and 17 both map to BandaFusora and carry no
            // colorant.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.16", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.16", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.Type = SupplyType.BandaFusora;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.17", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.17", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.Type = SupplyType.BandaFusora;
            _printerDevice.SuppliesList.Add(supply);
            // Index 18 is Toner and index 19 is RolamentosCilindro, neither with a colorant.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.18", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.18", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.Type = SupplyType.Toner;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.19", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.19", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.Type = SupplyType.RolamentosCilindro;
            _printerDevice.SuppliesList.Add(supply);
            // Indexes 20 and 21 are not read. Indexes 22 and 23 both map to KitManutencao.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.22", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.22", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.Type = SupplyType.KitManutencao;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.23", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.Type = SupplyType.KitManutencao;
            _printerDevice.SuppliesList.Add(supply);
            // Index 24 is not read. Indexes 25 to 28 map to Picker with cyan, magenta, yellow and
            // black.
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.25", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "cyan";
            supply.Type = SupplyType.Picker;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.26", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.26", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "magenta";
            supply.Type = SupplyType.Picker;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.27", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.27", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "yellow";
            supply.Type = SupplyType.Picker;
            _printerDevice.SuppliesList.Add(supply);
            supply = new Supply();
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.28", _printerDevice).ToString();
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.28", PrinterDevice);
            supply.MaxCapacity = -2;
            supply.Level = supply.StatusRemain;
            supply.ColorantValue = "black";
            supply.Type = SupplyType.Picker;
            _printerDevice.SuppliesList.Add(supply);
        }

        public override void LoadCountersList()
        {
            // A new engine is built on each call and fills the same device's counters, so this
            // class keeps no counter state of its own.
            SharpDefaultEngine counterDefaultEngine = new SharpDefaultEngine(_printerDevice);
            counterDefaultEngine.LoadCountersList();
        }
    }
}
