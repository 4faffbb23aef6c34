/*
 * Model profile for a monochrome device that reports copy, fax, scan and duplex support. It builds
 * a labelled firmware string and adds scan counters from LexmarkScan after the base counters.
 */
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    public class LexmarkMB2442adwe : LexmarkStatistics {

        public LexmarkMB2442adwe(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice) {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor() {
            _printerDevice.IsColor = false;
        }

        public override void GetIsCopier() {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex() {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax() {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan() {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion() {
            try {
                // Six labelled parts, read from table entries 1 to 5 and 7, are joined with "¬",
                // giving for example "Base x¬Font y¬…". An exception in any of the six queries
                // returns an empty string, not a partial one.
                return "Base " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.1", _printerDevice).ToString() + "¬"
                + "Font " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.2", _printerDevice).ToString() + "¬"
                + "Engine " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.3", _printerDevice).ToString() + "¬"
                + "GrennMicro " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.4", _printerDevice).ToString() + "¬"
                + "Kernel " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.5", _printerDevice).ToString() + "¬"
                + "Panel " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.7", _printerDevice).ToString();
            } catch {  return string.Empty; }
        }

        public override void LoadSuppliesList() {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // The method returns at the first supply whose description contains "maintenance".
                // Only that supply becomes CleaningKit, and later supplies are not examined.
                if (supply.Description.ToLower().Contains("maintenance"))
                {
                    supply.Type = SupplyType.CleaningKit;
                    return;                    
                }
            }
        }

        public override void LoadCountersList() {
            base.LoadCountersList();
            // LexmarkScan works on the same device object and runs only after the base counters
            // are loaded.
            new LexmarkScan(_printerDevice).LoadCountersList();
        }
    }
}
