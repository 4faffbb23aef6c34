/*
 * Model profile that fixes the capability flags to a duplex-only monochrome device and assembles a
 * multi-part firmware string from two SNMP table columns. It also adjusts the types and colorants
 * of the base supply list, while counters come entirely from the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    public class LexmarkM1145 : LexmarkStatistics {

        public LexmarkM1145(tormeTro.Host.Business.PrinterDevice printerDevice) {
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
        /// <summary>
        /// Entries 1 to 9 are each rendered as the column-6 value, a space, then the column-7
        /// value, and the entries are joined by "¬". The null-conditional calls turn a null
        /// response into empty text. Any exception discards the partial result and returns an empty
        /// string.
        /// </summary>
        public override string GetFirmwareVersion() {
            string baseOID = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
            string baseOID2 = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";
            string response = "";
            try {
                response = SnmpHelper.GetResponse(baseOID + (1).ToString(),_printerDevice)?.ToString() + " "
                + SnmpHelper.GetResponse(baseOID2 + (1).ToString(), _printerDevice)?.ToString();
                for (int i = 2; i <= 9; i++)
                {
                    response += "¬" + SnmpHelper.GetResponse(baseOID + i.ToString(),_printerDevice)?.ToString() + " "
                            + SnmpHelper.GetResponse(baseOID2 + i.ToString(),_printerDevice)?.ToString();
                }
                return response;
            }
            catch{
                return "";
            }
        }

        public override void LoadSuppliesList() {
            base.LoadSuppliesList();
            // Both checks run on every supply. A description containing "kit manute", in any case,
            // becomes CleaningKit even if its type was already set.
            foreach (var supply in _printerDevice.SuppliesList) {
                if (supply.Type == SupplyType.PrintCartridgeBlack) {
                    supply.ColorantValue = "Black";
                }
                if (supply.Description.ToLower().Contains("kit manute")) {
                    supply.Type = SupplyType.CleaningKit;
                }
            }
        }
        public override void LoadCountersList() {
            base.LoadCountersList();


        }
    }
}
