/*
 * Model profile for a duplex-only monochrome device that reads its firmware from one SNMP value
 * and reclassifies supplies by keywords in their descriptions.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    public class LexmarkM5270 : LexmarkStatistics {

        public LexmarkM5270(tormeTro.Host.Business.PrinterDevice printerDevice) {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion() {
            try {
                // Any exception from the query yields an empty string instead of propagating.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.641.1.1.1.0", _printerDevice).ToString();
            } catch {
                return "";
            }
        }

        public override void GetIsCopier() {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax() {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor() {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex() {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan() {
            _printerDevice.IsScan = false;
        }

        public override void LoadSuppliesList() {
            base.LoadSuppliesList();
            // Matching is case-insensitive and uses single words rather than phrases. Any
            // description containing "imaging" becomes OtherUnit, and one containing "maintenance"
            // becomes CleaningKit. If both words appear, CleaningKit wins because that check runs
            // second.
            foreach (var supply in _printerDevice.SuppliesList) {
                if (supply.Description.ToLower().Contains("imaging")) {
                    supply.Type = SupplyType.OtherUnit;
                }
                if (supply.Description.ToLower().Contains("maintenance")) {
                    supply.Type = SupplyType.CleaningKit;
                }
            }
        }

    }
}
