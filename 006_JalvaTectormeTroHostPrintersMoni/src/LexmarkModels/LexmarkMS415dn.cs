/*
 * Model profile for a duplex-only monochrome device that labels every supply's colorant as black
 * and reads its firmware from one SNMP value.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    public class LexmarkMS415dn : LexmarkStatistics {

        public LexmarkMS415dn(tormeTro.Host.Business.PrinterDevice printerDevice) {
            _printerDevice = printerDevice;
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

        public override void LoadCountersList() {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList() {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList) {
                // Applied to every supply after the base load, regardless of its type.
                supply.ColorantValue = "black";
            }
        }

        public override string GetFirmwareVersion() {

            // There is no try/catch here, unlike several sibling models, so a failed query
            // propagates to the caller instead of yielding an empty string.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.2", _printerDevice).ToString();            
        }
    
    }
}
