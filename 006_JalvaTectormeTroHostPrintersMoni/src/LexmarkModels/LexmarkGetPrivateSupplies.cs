/*
 * Rebuilds the device's supply list from scratch by walking a vendor SNMP supply table. Each
 * GET-NEXT on the description column yields one supply and its row index. That index is then used
 * to fetch the type, colorant, serial number, capacity and level from sibling columns. Two private
 * helpers normalise the raw type codes and colorant text into the host's SupplyType and colorant
 * vocabulary.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels {
    public class LexmarkGetPrivateSupplies : LexmarkStatistics {

        public LexmarkGetPrivateSupplies(tormeTro.Host.Business.PrinterDevice printerDevice) {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList() {
            // Replacing the list discards anything a previous load stored, and
            // base.LoadSuppliesList is never called here.
            _printerDevice.SuppliesList = new List<tormeTro.Host.Business.Supplies.Supply>();
            String OID = ".1.3.6.1.4.1.641.6.4.4.1.1.5.1"; //OID inicial (Ínicia a parte de descrição do suprimento)
            Int32 indice;

            // GetNextResponse advances OID by reference, so each pass reads the next row. The loop
            // ends once the returned OID has left the description column, for example when the
            // walk moves on to the next column.
            while (true) {
                var supply = new tormeTro.Host.Business.Supplies.Supply();

                supply.Description = SnmpHelper.GetNextResponse(ref OID,_printerDevice).ToString();

                if (!OID.Contains("1.3.6.1.4.1.641.6.4.4.1.1.5.1.")) break;

                // The row index is the last OID component: a returned OID ending in .5.1.3 gives
                // indice 3, and the type is then read from .3.1.3.
                indice = Convert.ToInt32(OID.Substring(OID.LastIndexOf(".") + 1));
                supply.Type = ConvertSupplyType(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.3.1." + indice, _printerDevice));
                supply.ColorantValue = ConvertToColorantValue(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.4.1." + indice,_printerDevice).ToString());
                supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1." + indice,_printerDevice).ToString();
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.14.1." + indice,_printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.16.1." + indice,_printerDevice);
                
                // Runs once the numeric fields have been read from the device; the serial-number
                // clean-up below happens afterwards.
                supply.CalcStatusSupply();
                // A serial number reported as "0" is stored as empty text, so the supply shows no
                // serial rather than a zero.
                if (supply.SerialNumber.Equals("0")) {
                    supply.SerialNumber = "";
                }
                _printerDevice.SuppliesList.Add(supply);
            }
        }

        /// <summary>
        /// Any value containing "none", in any letter case, becomes "noApply"; everything else
        /// passes through unchanged.
        /// </summary>
        private string ConvertToColorantValue(string colorantValue) {
            if (colorantValue.ToLower().Contains("none")) {
                return "noApply";
            }
            return colorantValue;
        }

        /// <summary>
        /// Codes 2, 5 and 12 all map to TonerKitBlack. Both code 1 and any unknown code map to
        /// StapleCartridge.
        /// </summary>
        private SupplyType ConvertSupplyType(int lexmarkSupplyTypeID) {
            switch (lexmarkSupplyTypeID) {
                case 1: return SupplyType.StapleCartridge;
                case 2: return SupplyType.TonerKitBlack;
                case 3: return SupplyType.CleanerUnit;
                case 4: return SupplyType.TransferKit;
                case 5: return SupplyType.TonerKitBlack;
                case 6: return SupplyType.FuserKit;
                case 7: return SupplyType.OtherUnit;
                case 8: return SupplyType.DevelopingKit;
                case 9: return SupplyType.PhotoconductorUnit;
                case 10: return SupplyType.MaintenanceKit;
                case 11: return SupplyType.MediaFeeder;
                case 12: return SupplyType.TonerKitBlack;
                default: return SupplyType.StapleCartridge;
            }
        }
    }
}
