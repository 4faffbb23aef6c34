/*
 * Describes one device model for the monitor. It fixes the capability flags, reads a firmware
 * string and a set of consumables over SNMP, and passes counter collection to SharpDefaultEngine.
 * Every method writes into the PrinterDevice given to the constructor, which is kept in the
 * inherited _printerDevice field, so the constructor must run before any other member. The other
 * methods do not depend on being called in any order. Supplies are read by fixed row index from
 * the supplies table of the standard Printer MIB: each row gives a description and an integer that
 * becomes both StatusRemain and Level.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Supplies.Sharp;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Classe de informações do dispositivo MX6051.
    /// </summary>
    internal class MX6051 : SharpStatistics
    {
        /// <summary>
        /// Construtor da classe MX6051.
        /// </summary>
        public MX6051(Host.Business.PrinterDevice printerDevice)
        {
            // Stores the device in the inherited field that every other member of this class reads
            // and writes. The capability setters dereference it directly, so it must not be null.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Obter se o dispositivo é copiadora.
        /// </summary>
        public override void GetIsCopier()
        {
            // The answer is fixed for this model: the flag is set to true without asking the
            // device. The fax, color, duplex and scan setters below do the same.
            _printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Obter se o dispositivo é fax.
        /// </summary>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// Obter se o dispositivo é colorido.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        /// <summary>
        /// Obter se o dispositivo é duplex.
        /// </summary>
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Obter se o dispositivo é scan.
        /// </summary>
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Obter dados de firmware do dispositivo.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            // Reads one fixed OID of the standard Printer MIB and turns it into text. Any
            // exception, from the SNMP read or from calling ToString on its result, is swallowed
            // and becomes an empty string, so callers cannot tell a failed read from an empty
            // version.
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.15.1.1.6.1.1", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Adiciona suprimentos do dispositivo gerenciado.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The inherited supply loading runs first, and the seventeen entries below are then
            // added to the same SuppliesList. The list ends up holding whatever the base put there
            // plus these rows.
            base.LoadSuppliesList();

            // Each block pairs two OIDs that end in the same row index, here 6: column 6 of the
            // supplies table gives the description text and column 8 gives the integer stored as
            // StatusRemain. MaxCapacity is not read but fixed at -2 for every entry, and Type and
            // ColorantValue are hard-coded per row rather than taken from the device. There is no
            // try/catch here, so a failed read throws out of the method and leaves only the
            // supplies added before it in the list.
            var newSupply = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.6", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Black,
                ColorantValue = "NoApply"
            };
            // Level is copied from StatusRemain after construction because an object initializer
            // cannot read a property of the object it is still building. Both end up holding the
            // same column 8 value.
            newSupply.Level = newSupply.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply);

            // Rows 7 to 10 are the four toner entries, tagged Cyan, Magenta, Yellow and Black in
            // that order. Row 6 above is a separate entry of type Black with colorant NoApply.
            var newSupply2 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.7", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.7", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Toner,
                ColorantValue = "Cyan"
            };
            newSupply2.Level = newSupply2.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply2);

            var newSupply3 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.8", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.8", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Toner,
                ColorantValue = "Magenta"
            };
            newSupply3.Level = newSupply3.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply3);

            var newSupply4 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.9", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.9", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Toner,
                ColorantValue = "Yellow"
            };
            newSupply4.Level = newSupply4.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply4);

            var newSupply5 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.10", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Toner,
                ColorantValue = "Black"
            };
            newSupply5.Level = newSupply5.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply5);

            // Rows 11 to 15 are not read for this model, so the list continues at row 16. Rows 16
            // and 17 are both stored as WastedCartridge, which puts two entries of that type in
            // the list.
            var newSupply6 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.16", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.16", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.WastedCartridge,
                ColorantValue = "NoApply"
            };
            newSupply6.Level = newSupply6.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply6);

            var newSupply7 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.17", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.17", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.WastedCartridge,
                ColorantValue = "NoApply"
            };
            newSupply7.Level = newSupply7.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply7);

            var newSupply8 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.18", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.18", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Cartridge,
                ColorantValue = "NoApply"
            };
            newSupply8.Level = newSupply8.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply8);

            var newSupply9 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.19", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.19", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.DevelopmentUnit,
                ColorantValue = "NoApply"
            };
            newSupply9.Level = newSupply9.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply9);

            var newSupply10 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.20", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.20", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.BlackT,
                ColorantValue = "NoApply"
            };
            newSupply10.Level = newSupply10.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply10);

            // Row 21 is skipped, between the BlackT entry at row 20 and this TransferUnit entry at
            // row 22. Rows 19 and 23 share the DevelopmentUnit type.
            var newSupply11 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.22", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.22", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.TransferUnit,
                ColorantValue = "NoApply"
            };
            newSupply11.Level = newSupply11.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply11);

            var newSupply12 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.23", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.DevelopmentUnit,
                ColorantValue = "NoApply"
            };
            newSupply12.Level = newSupply12.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply12);

            var newSupply13 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.24", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Unit,
                ColorantValue = "NoApply"
            };
            newSupply13.Level = newSupply13.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply13);

            // Rows 25 to 28 repeat the colorant order used for the toners (Cyan, Magenta, Yellow,
            // Black) but with type Developer. Filtering by ColorantValue alone therefore returns
            // both a toner and a developer for each color.
            var newSupply14 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.25", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Developer,
                ColorantValue = "Cyan"
            };
            newSupply14.Level = newSupply14.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply14);

            var newSupply15 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.26", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.26", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Developer,
                ColorantValue = "Magenta"
            };
            newSupply15.Level = newSupply15.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply15);

            var newSupply16 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.27", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.27", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Developer,
                ColorantValue = "Yellow"
            };
            newSupply16.Level = newSupply16.StatusRemain;
            _printerDevice.SuppliesList.Add(newSupply16);

            var newSupply17 = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.28", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.28", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Developer,
                ColorantValue = "Black"
            };
            newSupply17.Level = newSupply17.StatusRemain;
            // This is the last of the seventeen rows. After it the list holds the base entries,
            // then rows 6 to 10, 16 to 20 and 22 to 28, in the order they were added.
            _printerDevice.SuppliesList.Add(newSupply17);
        }

        /// <summary>
        /// Adiciona contadores do dispositivo gerenciado.
        /// </summary>
        public override void LoadCountersList()
        {
            // Counter collection is handed entirely to a fresh SharpDefaultEngine built on the
            // same device object. This class adds no counters of its own.
            var obj = new SharpDefaultEngine(_printerDevice);
            obj.LoadCountersList();
        }
    }
}
