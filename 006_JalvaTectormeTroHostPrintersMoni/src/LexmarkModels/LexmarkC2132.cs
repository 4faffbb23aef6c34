/*
 * Builds the device's supply list by walking a Lexmark SNMP table row by row and reading each
 * row's type, colour, serial, capacity and level by its index. Colour names and numeric type codes
 * are mapped onto the shared Supply values. Counters use the inherited loading; LexmarC925 reuses
 * this class for its counters.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkC2132 : LexmarkStatistics
    {
        public LexmarkC2132(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // The list is replaced, not appended to, so each call leaves only the supplies found
            // in this walk.
            _printerDevice.SuppliesList = new List<Supply>();
            string oldOID = ".1.3.6.1.4.1.641.6.4.4.1.1.5.1";
            int intIndex = 0;
            while (true)
            {
                // The loop depends on GetNextResponse updating oldOID to the OID it just read, so
                // each pass moves one row further through the description column.
                string description = SnmpHelper.GetNextResponse(ref oldOID, _printerDevice).ToString();

                // The walk stops once the returned OID no longer contains the description-column
                // prefix. The trailing dot keeps the start OID itself from matching.
                if (!oldOID.Contains("1.3.6.1.4.1.641.6.4.4.1.1.5.1."))
                    break;

                // The row index is the last OID segment; for ".1.3.6.1.4.1.641.6.4.4.1.1.5.1.3" it
                // is 3, and the same index selects that row in the other columns below.
                intIndex = Convert.ToInt32( oldOID.Substring((oldOID.LastIndexOf(".")+1)));

                Supply newsupply = new Supply();
                newsupply.Description = description;
                newsupply.ClientControlID = intIndex.ToString();
                newsupply.Type = ConvertSupplyType(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.3.1." + intIndex.ToString(), _printerDevice));
                newsupply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.4.1." + intIndex.ToString(), _printerDevice).ToString());
                newsupply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1." + intIndex.ToString(), _printerDevice).ToString();
                newsupply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.14.1." + intIndex.ToString(), _printerDevice);
                newsupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.16.1." + intIndex.ToString(), _printerDevice);
                // Runs only after type, capacity and level have all been assigned.
                newsupply.CalcStatusSupply();
                
                //SUPRIMINDO SERIAL QUANDO EQUIVALER A ZERO
                if (newsupply.SerialNumber.Equals("0"))
                    newsupply.SerialNumber = "";

                // The serial is cleared above only when the device reports exactly "0".
                _printerDevice.SuppliesList.Add(newsupply);
            }
        }

        /// <summary>
        /// Matches case-insensitively, and the first matching test wins. "Cyan Cartridge" returns
        /// "Cyan", while text holding both "black" and "cyan" returns "Black". Some colours also
        /// accept non-English words.
        /// </summary>
        private String GetColorantValue(String lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
                return "Black";
            if (lexColorValue.ToLower().IndexOf("cyan") > -1 || lexColorValue.ToLower().Contains("ciano"))
                return "Cyan";
            if (lexColorValue.ToLower().IndexOf("magenta") > -1)
                return "Magenta";
            if (lexColorValue.ToLower().IndexOf("yellow") > -1 || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo"))
                return "Yellow";
            if (lexColorValue.ToLower().IndexOf("white") > -1)
                return "White";
            if (lexColorValue.ToLower().IndexOf("red") > -1)
                return "Red";
            if (lexColorValue.ToLower().IndexOf("green") > -1)
                return "Green";
            if (lexColorValue.ToLower().IndexOf("blue") > -1)
                return "Blue";

            // Any description that matches none of the colour words gets "NoApply".
            return "NoApply";
        }
        /// <summary>
        /// Codes 2, 5 and 12 all map to Cartridge.
        /// </summary>
        private SupplyType ConvertSupplyType(int lexmarkSupplyTypeID)
        {
            switch (lexmarkSupplyTypeID)
            {
                case 1: return SupplyType.Drum;
                case 2: return SupplyType.Cartridge;
                case 3: return SupplyType.DeveloperUnit;
                case 4: return SupplyType.Fix;
                case 5: return SupplyType.Cartridge;
                case 6: return SupplyType.PrinterCleaner;
                case 7: return SupplyType.PhotoconductorPackage;
                case 8: return SupplyType.WasteTonner;
                case 9: return SupplyType.Staples;
                case 10: return SupplyType.TonerCollectionUnit;
                case 11: return SupplyType.Other;
                case 12: return SupplyType.Cartridge;

                // Zero, negative and any unlisted code fall back to Drum.
                default: return SupplyType.Drum;
            }

        }
    }
}
