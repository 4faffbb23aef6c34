/*
 * Handles a non-color model whose supplies and some counters come from packed byte strings rather
 * than the standard tables. Supply loading fetches one string over SNMP and normalises it to hex
 * byte tokens. PrivateMibInfoMaintenance parses those bytes, and the parsed supplies are filtered
 * and retyped before they replace _printerDevice.SuppliesList; a blank response falls back to the
 * base loader. Counter loading starts from the base counters, clears the color split of the
 * image-area counter, and adds duplex, inch and monochrome totals. Firmware is two cleaned values
 * joined with '¬'.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class KonicaMinoltaBizhub4000i : KonicaStatistics
    {
        public KonicaMinoltaBizhub4000i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion() {
            string fw_main = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.7", _printerDevice).ToString();
            string fw_sub1 = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.9", _printerDevice).ToString();
            // Lower-cases each value, removes "firmver=" and turns double quotes into spaces, so
            // spaces remain where the quotes were.
            fw_main = fw_main.ToLower().Replace("firmver=", "").Replace('"', ' ');
            fw_sub1 = fw_sub1.ToLower().Replace("firmver=", "").Replace('"', ' ');
            return "MAIN" + fw_main + "¬" + "SUB1" + fw_sub1;
        }

        public override void LoadSuppliesList()
        {
            string suppliesData = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            // Removes the first two characters whenever "0x" occurs anywhere in the text.
            if (suppliesData.Contains("0x"))
                suppliesData = suppliesData.Remove(0, 2);
            // A blank response falls back to the base class list and skips the parsing below.
            if (suppliesData.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }
            try
            {
                string[] suppliesArray = null;
                // Text containing neither " ff" nor "-ff" is handled as raw bytes held as
                // characters and is rewritten as a hex dump.
                if (!suppliesData.ToLower().Contains(" ff") && !suppliesData.ToLower().Contains("-ff"))
                {
                    // Code page 28591 (ISO-8859-1) turns each character into one byte, and
                    // BitConverter.ToString writes the bytes as hex pairs joined by '-', e.g.
                    // characters 1, 4 and a space give "01-04-20".
                    suppliesData = System.BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(suppliesData.Trim()));
                    
                    // After a 01-04, 01-03 or 01-02 pair, up to three, two or one following 20
                    // bytes become 00. Longer patterns go first; replacing "01-04-20" first would
                    // turn "01-04-20-20-20" into "01-04-00-20-20", and the longer pattern would
                    // then never match.
                    suppliesData = suppliesData.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    suppliesData = suppliesData.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    suppliesData = suppliesData.Replace("01-02-20", "01-02-00");
                }
                suppliesArray = suppliesData.Trim().Split('-');

                // A single token means there was no '-', so the text is split as a space-separated
                // hex dump instead.
                if (suppliesArray.Length == 1)
                {
                    suppliesArray = suppliesData.Trim().Split(' ');
                }
                
                List<byte> byteCountersList = new List<byte>();
                foreach (string supply in suppliesArray)
                {
                    // Each token must be one hex byte; a non-hex token or a value above FF throws,
                    // and the outer catch leaves SuppliesList as it was.
                    byteCountersList.Add(byte.Parse(supply, NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance konicaMaintenanceCodes = new PrivateMibInfoMaintenance(byteCountersList);
                konicaMaintenanceCodes.DoParser();
                // Iterating a copy lets entries be removed from the parser's own list inside the
                // loop.
                List<Supply> supplyList = new List<Supply>(konicaMaintenanceCodes.SuppliesList);
                foreach (Supply supplyData in supplyList)
                {
                    // Entries whose description contains "ink" or "unit" are dropped from the
                    // result. The steps below still run on them but do not reach the saved list.
                    if (supplyData.Description.ToLower().Contains("ink") || supplyData.Description.ToLower().Contains("unit"))
                        konicaMaintenanceCodes.SuppliesList.Remove(supplyData);

                    // These type checks see the parser's type, because retyping by description
                    // happens only afterwards.
                    if (supplyData.Type != SupplyType.DrumUnit && supplyData.Type != SupplyType.BlackInkCartridge)
                        supplyData.MaxCapacity = -2;
                    if (supplyData.Type.Equals(SupplyType.DrumUnit) || supplyData.Type.Equals(SupplyType.BlackInkCartridge) || supplyData.Type.Equals(SupplyType.MarkerStdSupplyUnit))
                        supplyData.ColorantValue = "Black";

                    // Description rules run in order, so a description matching several rules ends
                    // with the last match; one containing "laser" and "fuser" becomes Fuser.
                    if (supplyData.Description.ToLower().Contains("laser"))
                        supplyData.Type = SupplyType.LaserScannerUnit;

                    if (supplyData.Description.ToLower().Contains("pf kit") || supplyData.Description.ToLower().Contains("paper feeding kit"))
                        supplyData.Type = SupplyType.Rollers_Kit_Feeder;

                    if (supplyData.Description.ToLower().Contains("fuser"))
                        supplyData.Type = SupplyType.Fuser;

                }

                _printerDevice.SuppliesList = konicaMaintenanceCodes.SuppliesList;
            }
            catch {
            }

           
           
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            foreach(Counter count in _printerDevice.CountersList)
            {
                if(count.Type.Equals(CounterType.PageCountForImageArea))
                {
                    // Only the color and mono split is cleared; the Total from the base loader is
                    // kept.
                    count.Color = count.Mono = 0;
                }
            }
            Counter counterDuplex = new Counter(CounterType.DoubleSidedImagesPrinted) { Total = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice) };
            Statistic.AddCounter(_printerDevice, counterDuplex);
            try{
                Counter counterInches = new Counter(CounterType.InchImagesPrinted);
                string counterInchesResponse = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0", _printerDevice).ToString();
                if (counterInchesResponse != null)
                {
                    // Tokens 10 to 13 are concatenated and read as one hex number, e.g.
                    // "00","01","86","A0" gives "000186A0", which is 100000. With too few tokens
                    // the string stays empty, TryParse fails, and Total keeps its initial value;
                    // the counter is still added.
                    var valuesArray = counterInchesResponse.Split(' ');
                    var archivedFileNumber = string.Empty;
                    if (valuesArray.Length >= 13)
                    {
                        for (int i = 10; i <= 13; i++)
                        {
                            archivedFileNumber = archivedFileNumber + valuesArray[i];
                        }

                    }
                    int result = 0;
                    if (int.TryParse(archivedFileNumber, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
                    {
                        counterInches.Total = result;
                    }
                  
                }
                Statistic.AddCounter(_printerDevice, counterInches);
            }catch
            {

            }
            
            // Mono repeats Total, so the counter reports every page as monochrome.
            Counter counterTRA = new Counter(CounterType.CountersTotalMonochrome) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice) };
            counterTRA.Mono = counterTRA.Total;
            Statistic.AddCounter(_printerDevice, counterTRA);
        }
    }
}
