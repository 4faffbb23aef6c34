/*
 * Describes a device model by reading a firmware string and seven consumables over SNMP into the
 * PrinterDevice passed to the constructor, and by handing counters to SharpDefaultEngine. The
 * capability flags are not overridden, so the inherited versions apply. Supplies come from fixed
 * rows of the standard Printer MIB supplies table, with the description and the integer value for
 * a row addressed by OIDs that share the final row index.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Supplies.Sharp;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Classe de informações do dispositivo MXB456W.
    /// </summary>
    internal class MXB456W : SharpStatistics
    {
        /// <summary>
        /// Construtor da classe MXB456W.
        /// </summary>
        public MXB456W(Host.Business.PrinterDevice printerDevice)
        {
            // Every method below works through this inherited field, so the device chosen here is
            // the one every SNMP query targets and every result is written to.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Obter dados de firmware do dispositivo.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            // A single catch covers both the SNMP read and ToString, so any failure produces an
            // empty string instead of an exception.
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
            // Runs the inherited supply loading before appending seven rows: 4, 10, 14, 16, 18, 19
            // and 21. No other row indices are queried.
            base.LoadSuppliesList();

            // Column 6 of row 4 gives the description and column 9 gives the integer for
            // StatusRemain. MaxCapacity is set to -2 without a read, and Type and ColorantValue
            // are fixed in code. No exception handling wraps these reads, so one failure ends the
            // method with the earlier rows already added.
            var drumK = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Drum,
                ColorantValue = "Black"
            };
            // StatusRemain cannot be referenced inside its own object initializer, which is why
            // Level is copied from it here afterwards.
            drumK.Level = drumK.StatusRemain;
            _printerDevice.SuppliesList.Add(drumK);

            var tonerK = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.10", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Toner,
                ColorantValue = "Black"
            };
            tonerK.Level = tonerK.StatusRemain;
            _printerDevice.SuppliesList.Add(tonerK);

            // Only the Type and colorant decide what this row becomes: MaintenanceKit with
            // colorant Black. Rows 18 and 19 further down are both stored with type Unit.
            var fuserKit = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.14", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.14", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.MaintenanceKit,
                ColorantValue = "Black"
            };
            fuserKit.Level = fuserKit.StatusRemain;
            _printerDevice.SuppliesList.Add(fuserKit);

            var maintenance = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.16", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.16", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.WastedCartridge,
                ColorantValue = "NoApply"
            };
            maintenance.Level = maintenance.StatusRemain;
            _printerDevice.SuppliesList.Add(maintenance);

            var transferBelt = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.18", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.18", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Unit,
                ColorantValue = "NoApply"
            };
            transferBelt.Level = transferBelt.StatusRemain;
            _printerDevice.SuppliesList.Add(transferBelt);

            var drumUnit = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.19", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.19", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.Unit,
                ColorantValue = "NoApply"
            };
            drumUnit.Level = drumUnit.StatusRemain;
            _printerDevice.SuppliesList.Add(drumUnit);

            // The final row, 21, is stored as BlackUnit with colorant NoApply.
            var fuserUnit = new Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.21", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.21", PrinterDevice),
                MaxCapacity = -2,
                Type = SupplyType.BlackUnit,
                ColorantValue = "NoApply"
            };
            fuserUnit.Level = fuserUnit.StatusRemain;
            _printerDevice.SuppliesList.Add(fuserUnit);
        }

        /// <summary>
        /// Adiciona contadores do dispositivo gerenciado.
        /// </summary>
        public override void LoadCountersList()
        {
            // Counters come only from a new SharpDefaultEngine built on the same device; nothing
            // model-specific is added.
            var obj = new SharpDefaultEngine(_printerDevice);
            obj.LoadCountersList();
        }
    }
}
