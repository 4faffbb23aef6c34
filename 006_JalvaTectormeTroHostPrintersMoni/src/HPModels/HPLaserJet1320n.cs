/*
 * Reads counters for this printer over SNMP and builds one toner supply from the device's supplies
 * status web page plus SNMP. LoadCountersList adds three counters: a basic one from OIDGeneral, a
 * print counter copied from it, and a fax counter from its own OID. None of these reads is
 * guarded, so an SNMP failure propagates to the caller. LoadSuppliesList parses the part and
 * serial numbers from the page, names the supply through SNMP and adds it. It then marks that
 * supply as black percent toner before reading capacity and level for each entry in SuppliesList.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJet1320n : HPStatistics
    {
        private string _urlSupplySettings;

        public HPLaserJet1320n(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _urlSupplySettings = "http://" + printerDevice.IpAddressResolved + "/hp/device/info_suppliesStatus.html";
        }

        public override void LoadCountersList()
        {
            var basicCounter = new Counter(CounterType.Basic);
            // Total and Mono share one reading, so the basic counter has no colour part.
            basicCounter.Total = basicCounter.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, basicCounter);

            var totalCounter = new Counter(CounterType.Print);
            // Copied only after the basic counter is filled, so both counters report the same page
            // count.
            totalCounter.Total = basicCounter.Total;
            totalCounter.Mono = basicCounter.Mono;
            Statistic.AddCounter(_printerDevice, totalCounter);

            var faxCounter = new Counter(CounterType.Fax);
            faxCounter.Total = faxCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0",
                _printerDevice);
            Statistic.AddCounter(_printerDevice, faxCounter);
        }

        public override void LoadSuppliesList()
        {
            var http = new HttpInspector(_urlSupplySettings);
            var html = http.RequestHTML();

            var pos = html.IndexOf("Order HP Part:");
            var pn = string.Empty;
            if (pos >= 0)
            {
                // The part number starts one character after the label and ends at the next
                // </font>; a missing </font> makes dot -1, and Substring throws.
                pos += "Order HP Part:".Length + 1;
                var dot = html.IndexOf("</font>", pos);

                pn = html.Substring(pos, dot - pos);
            }

            var supply = new Supply();
            supply.PartNumber = pn;

            if (html.ToLower().Contains("serial number:"))
            {
                // The index is found in the lower-cased text but used on the original. ToLower
                // keeps the string length, so the positions match. The 7 characters start 156 past
                // the label.
                pos = (html.ToLower().IndexOf("serial number:") + 156);
                var sn = html.Substring(pos, 7);

                supply.SerialNumber = sn;
            }
            else
            {
                supply.SerialNumber = string.Empty;
            }

            var myOID = oIDDescriptionInitial;
            int myIndex = 1;

            try
            {
                // A failed description query is swallowed, so the supply is still added.
                var description = SnmpHelper.GetResponse(myOID + myIndex.ToString(), _printerDevice);

                if (description is string)
                {
                    supply.Description =
                        description.ToString();

                    supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                else if (description is OctetString)
                {
                    if (description as OctetString != null)
                    {
                        supply.Description =
                            hexToString(description);
                    }

                    supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
            }
            catch
            {
            }

            Statistic.AddSupply(_printerDevice, supply);

            // These values go on the supply just added. Only that object is given Unit Percent,
            // which the scaling in the loop checks.
            supply.ColorantValue = "Black";
            supply.Type = SupplyType.Toner;
            supply.Unit = SupplyUnit.Percent;

            var baseOidMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            var baseOidLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                supply = _printerDevice.SuppliesList[i];
                // Unguarded: an SNMP failure here ends the method with the exception, and later
                // supplies are left unread.
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(baseOidMaxCapacity + Convert.ToString(i + 1),
                    _printerDevice);

                /*
                * Unit	        Meaning
                * 13	        Percent Remaining
                * 
                * A unit of measurement representing a percentage, but in the range
                * from 0 to 100 rather than 0 to 1.
                */
                if (supply.Unit == SupplyUnit.Percent && supply.MaxCapacity > 0)
                {
                    var t = Convert.ToDouble(supply.MaxCapacity) * 2.5;
                    supply.MaxCapacity = Convert.ToInt32(t);
                }

                supply.Level = SnmpHelper.GetResponseInt32(baseOidLevel + Convert.ToString(i + 1), _printerDevice);
                if (supply.Unit == SupplyUnit.Percent && supply.Level > 0)
                {
                    var t = Convert.ToDouble(supply.Level) * 2.5;
                    supply.Level = Convert.ToInt32(t);
                }

                // Called for every supply, whatever its unit.
                supply.CalcStatusSupply();
            }
        }
    }
}
