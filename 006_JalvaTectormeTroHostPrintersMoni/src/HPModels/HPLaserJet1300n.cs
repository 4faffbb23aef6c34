/*
 * Reads one supply for this printer from its supplies status web page and SNMP, then fills in SNMP
 * supply table values for each entry in the device's supply list. The page gives the part and
 * serial numbers, and an SNMP description query names the supply before it goes to
 * Statistic.AddSupply. Three passes over SuppliesList follow, each using position i+1 as the table
 * row: colorant index, then the colorant value looked up by that index, then capacity, unit, type
 * and level. The index pass must come before the value pass, because the value lookup depends on
 * it. Counters come from the base class unchanged.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJet1300n : HPStatistics
    {
        /// <summary>
        /// Built once in the constructor from the resolved IP address and read only by
        /// LoadSuppliesList.
        /// </summary>
        private string _urlSupplySettings;

        public HPLaserJet1300n(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _urlSupplySettings = "http://" + printerDevice.IpAddressResolved + "/hp/device/info_suppliesStatus.html";
        }

        public override void LoadSuppliesList()
        {
            var http = new HttpInspector(_urlSupplySettings);
            var html = http.RequestHTML();

            // The part number starts two characters after the label. If the label is absent, the
            // part number is left empty.
            var pos = html.IndexOf("HP Part Number");
            var pn = string.Empty;
            if (pos >= 0)
            {
                pos += "HP Part Number".Length + 2;
                var dot = html.IndexOf("</font>", pos);

                // Requires a </font> after the label; if there is none, dot is -1 and Substring
                // throws, and nothing here catches it.
                pn = html.Substring(pos, dot - pos);
            }

            var supply = new Supply();
            supply.PartNumber = pn;

            // The serial number is the 7 characters that start 156 characters after the start of
            // the label. For a label at index 2000, that is html[2156..2162]. With no label,
            // IndexOf gives -1 and the read starts at 155.
            pos = (html.IndexOf("Serial Number:") + 156);
            var sn = html.Substring(pos, 7);

            supply.SerialNumber = sn;
            int myIndex = 1;

            try
            {
                // Row 1 of the description column describes this single supply. Any failure in
                // this block is swallowed, so the supply is still added, just without a
                // description.
                var description = SnmpHelper.GetResponse(oIDDescriptionInitial + myIndex.ToString(), _printerDevice);

                if (description is string)
                {
                    supply.Description =
                        description.ToString();

                    // Both branches apply the same three character substitutions, so the
                    // description comes out the same whichever type the SNMP call returns.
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

            // The loops below work on _printerDevice.SuppliesList, not on this local object, and
            // position i maps to SNMP row i+1.
            Statistic.AddSupply(_printerDevice, supply);
            var baseOid = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                supply = _printerDevice.SuppliesList[i];

                try
                {
                    // A failed read sets ColorantIndex to 0, which the next pass treats as having
                    // no colorant.
                    supply.ColorantIndex =
                        SnmpHelper.GetResponseInt32(baseOid + Convert.ToString(i + 1), _printerDevice);
                }
                catch
                {
                    supply.ColorantIndex = 0;
                }
            }

            var baseOid2 = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                supply = _printerDevice.SuppliesList[i];

                try
                {
                    // Index 0 skips the SNMP query entirely, and a failed lookup gives the same
                    // "NoApply" marker.
                    if (supply.ColorantIndex == 0)
                    {
                        supply.ColorantValue = "NoApply";
                    }
                    else
                    {
                        supply.ColorantValue =
                            SnmpHelper.GetResponse(baseOid2 + supply.ColorantIndex.ToString(), _printerDevice)
                                .ToString();
                    }
                }
                catch
                {
                    supply.ColorantValue = "NoApply";
                }
            }

            var baseOidMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            var baseOidLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            var baseOidType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            var baseOidUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                supply = _printerDevice.SuppliesList[i];

                try
                {
                    // A failure reading either MaxCapacity or Unit lands in the catch, which
                    // overwrites MaxCapacity with -999 even when the capacity itself was read.
                    supply.MaxCapacity =
                        SnmpHelper.GetResponseInt32(baseOidMaxCapacity + Convert.ToString(i + 1), _printerDevice);

                    /*
                     * Unit	        Meaning
                     * 13	        Percent Remaining
                     * 
                     * A unit of measurement representing a percentage, but in the range
                     * from 0 to 100 rather than 0 to 1.
                     */
                    supply.Unit =
                        SnmpHelper.GetResponseInt32(baseOidUnit + Convert.ToString(i + 1), _printerDevice);

                    if (supply.Unit == SupplyUnit.Percent)
                    {
                        // Percent readings are multiplied by 2.5, and Convert.ToInt32 rounds to
                        // the nearest integer with ties to even: 40 gives 100, 3 gives 7.5 and
                        // then 8, and 5 gives 12.5 and then 12.
                        var t = Convert.ToDouble(supply.MaxCapacity) * 2.5;
                        supply.MaxCapacity = Convert.ToInt32(t);
                    }
                    else if (supply.Unit == SupplyUnit.Cyclic)
                    {
                        // Cyclic supplies get -2 instead of a capacity and are later kept out of
                        // CalcStatusSupply.
                        supply.MaxCapacity = -2;
                    }
                }
                catch
                {
                    supply.MaxCapacity = -999;
                }

                try
                {
                    // A failed type read falls back to MarkerSupply, and the level is still read
                    // afterwards.
                    supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(baseOidType + Convert.ToString(i + 1), _printerDevice);
                }
                catch
                {
                    supply.Type = SupplyType.MarkerSupply;
                }

                try
                {
                    supply.Level = SnmpHelper.GetResponseInt32(baseOidLevel + Convert.ToString(i + 1), _printerDevice);
                    // Uses the Unit read in the first try block; if that read failed, Unit keeps
                    // whatever value it held before.
                    if (supply.Unit == SupplyUnit.Percent)
                    {
                        var t = Convert.ToDouble(supply.Level) * 2.5;
                        supply.Level = Convert.ToInt32(t);
                    }
                }
                catch
                {
                    supply.Level = -999;
                }

                if (supply.Unit != SupplyUnit.Cyclic)
                {
                    supply.CalcStatusSupply();
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
    }
}
