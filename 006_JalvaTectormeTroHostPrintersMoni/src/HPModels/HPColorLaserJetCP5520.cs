/*
 * Reads one color laser model's capabilities, firmware string, supplies and counters, mostly
 * through SnmpHelper queries, and builds on the generic HPStatistics, HPFutureSmartDefault and
 * HPDuplexEngine loaders. The constructor stores the device in the inherited _printerDevice field.
 * Every override except GetFirmwareVersion writes its results into that shared object instead of
 * returning them. LoadSuppliesList patches the list that base.LoadSuppliesList has just filled.
 * LoadCountersList likewise corrects the counters produced by HPFutureSmartDefault before it
 * appends its own, so both depend on the base loaders running first.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetCP5520 : HPStatistics
    {
        public HPColorLaserJetCP5520(PrinterDevice printersDevice)
        {
            _printerDevice = printersDevice;
        }

        /// <summary>
        /// The capability flags are fixed for this model rather than queried: color and duplex are
        /// set true, and fax, scan and copier are set false.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        /// <summary>
        /// Two SNMP answers are each decoded with hexToString and trimmed, then joined with "¬"
        /// into one firmware string; the catch turns any failure into an empty string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                var part1 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString());
                var part2 =
                    hexToString(
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString());

                // Remove(0, 2) drops the first two characters of each decoded part and throws when
                // a part is shorter than two characters, which the catch also turns into "".
                return part1.Remove(0, 2) + "¬" + part2.Remove(0, 2);
            }
            catch 
            {
                
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            // The base loader must run first, because the loop below only adjusts supplies that
            // are already in _printerDevice.SuppliesList.
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Toner cartridges are matched by colorant name in lower case, and each colour
                // reads its part number from a fixed OID: the one ending .1 for black, .2 cyan, .3
                // magenta and .4 yellow.
                if (supply.Type == SupplyType.TonerCartridge && supply.ColorantValue.ToLower().Contains("black"))
                {
                    supply.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.1");
                }

                if (supply.Type == SupplyType.TonerCartridge && supply.ColorantValue.ToLower().Contains("cyan"))
                {
                    supply.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.2");
                }

                if (supply.Type == SupplyType.TonerCartridge && supply.ColorantValue.ToLower().Contains("magenta"))
                {
                    supply.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.3");
                }

                if (supply.Type == SupplyType.TonerCartridge && supply.ColorantValue.ToLower().Contains("yellow"))
                {
                    supply.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.4");
                }

                // These checks are independent, so a supply whose lower-cased description matches
                // more than one phrase ends with the type from the last match; the transfer kit
                // and collection unit also get part numbers from the OIDs ending .5 and .7.
                if (supply.Description.ToLower().Contains("kit de transf"))
                {
                    supply.Type = SupplyType.TransferKit;
                    supply.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.5");
                }

                if (supply.Description.ToLower().Contains("unidade de coleta"))
                {
                    supply.Type = SupplyType.CollectionUnit;
                    supply.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.7");
                }

                if (supply.Description.ToLower().Contains("fusor"))
                {
                    // The fuser only changes type and keeps whatever part number it already had.
                    supply.Type = SupplyType.FuserKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            // The FutureSmart default loader fills the base counters, which the loop below
            // corrects.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();

            var totalAux = 0;

            // totalAux keeps the last Total counter seen, so Copies only receives the device total
            // if a Total counter comes before it in the list; otherwise Copies.Total becomes 0.
            // Example: Total 1000, then Copies with Color 300, gives Copies.Total 1000 and Mono
            // 700.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type.Equals(CounterType.Total))
                {
                    totalAux = counter.Total;
                }

                if (counter.Type.Equals(CounterType.Copies))
                {
                    counter.Total = totalAux;
                    counter.Mono = counter.Total - counter.Color;
                }
            }

            // Duplex counters are added after the Copies correction, so the loop above never sees
            // them.
            new HPDuplexEngine(_printerDevice).LoadCountersList();

            // Each remaining counter is a single SNMP integer stored only in Total and appended
            // through Statistic.AddCounter.
            var return10 = new Counter(CounterType.ConvertedToA4Sheets)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0",
                    _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, return10);

            var return11 = new Counter(CounterType.All)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, return11);

            var return12 = new Counter(CounterType.AdfScans)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0",
                    _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, return12);

            var return13 = new Counter(CounterType.Mono)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, return13);

            var return14 = new Counter(CounterType.PrintA4)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, return14);

            var return15 = new Counter(CounterType.PrintA3)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0",
                    _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, return15);

            var return16 = new Counter(CounterType.Scans)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0",
                    _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, return16);
        }

        /// <summary>
        /// The raw SNMP text is cut from the first case-sensitive "HP" onward, and then the first
        /// three characters are dropped. Example: "Toner HP XY123A" gives "HP XY123A" and then
        /// "XY123A". Without "HP", IndexOf returns -1, Substring throws, and the result is "".
        /// </summary>
        private string GetPartNumber(string oid)
        {
            try
            {
                var returnValue = SnmpHelper.GetResponse(oid, _printerDevice).ToString();

                var HPIndex = returnValue.IndexOf("HP");

                returnValue = returnValue.Substring(HPIndex, returnValue.Length - (HPIndex));

                // Once the cut has been made the string starts with "HP", so this test always
                // passes; if the string is just "HP", Substring(3) throws and the catch returns
                // "".
                if (returnValue.ToLower().Contains("hp"))
                {
                    returnValue = returnValue.Substring(3);
                }
                return returnValue;
                
            }
            catch 
            {
                return "";
            }
        }
    }
}
