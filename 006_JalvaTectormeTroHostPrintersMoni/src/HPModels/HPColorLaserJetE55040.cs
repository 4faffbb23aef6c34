/*
 * Describes another color laser model by writing fixed capability flags and SNMP-derived firmware,
 * counters and supplies into the PrinterDevice stored by its constructor. The counters come from
 * HPDefaultModel, then five extra SNMP counters are appended. The first Scanner counter is then
 * removed, and HPDuplexEngine runs last. Supplies come from the base loader. Their part numbers
 * are then parsed from each description text instead of being queried, and the fuser and
 * collection unit are retyped.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserjetE55040 : HPStatistics
    {
        public HPColorLaserjetE55040(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The flags are constants for this model: copier, fax and scan off; color and duplex on.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// Both parts are decoded, their first two characters are removed, and the parts are joined
        /// with "¬". There is no catch here, so an SNMP failure, or a part shorter than two
        /// characters, propagates to the caller.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            var part1 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString());
            var part2 =
                hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0",
                    _printerDevice).ToString());

            return part1.Remove(0, 2) + "¬" + part2.Remove(0, 2);
        }

        public override void LoadCountersList()
        {
            // The default model supplies the base counters that the Scanner removal below works
            // on.
            new HPDefaultModel(_printerDevice).LoadCountersList();

            // The extra counters carry only Total; Color and Mono are set to 0 explicitly.
            var a4 = new Counter(CounterType.ConvertedToA4Sheets)
            {
                Total =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0",
                        _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, a4);

            var allImpressions = new Counter(CounterType.All)
            {
                Total =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, allImpressions);

            var mono = new Counter(CounterType.Mono)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, mono);

            var printA4 = new Counter(CounterType.PrintA4)
            {
                Total =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, printA4);

            var scans = new Counter(CounterType.Scans)
            {
                Total =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice),
                Color = 0,
                Mono = 0
            };

            Statistic.AddCounter(_printerDevice, scans);

            // The loop walks a ToList copy and breaks after the first removal, so only one Scanner
            // counter is dropped even if several exist.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type.Equals(CounterType.Scanner))
                {
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }
            }

            // Duplex counters are added after the removal, so a Scanner counter added by
            // HPDuplexEngine would remain.
            new HPDuplexEngine(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Every supply first gets a part number parsed from its own description; the
                // checks below may then override it.
                supply.PartNumber = GetPartNumber(supply);

                // A fuser, found by the Portuguese or English word, is retyped and its parsed part
                // number is cleared.
                if (supply.Description.ToLower().Contains("fusor") || supply.Description.ToLower().Contains("fuser"))
                {
                    supply.Type = SupplyType.FuserKit;
                    supply.PartNumber = "";
                }

                // Any description containing "coleta" becomes a collection unit and keeps the part
                // number parsed above.
                if (supply.Description.ToLower().Contains("coleta"))
                {
                    supply.Type = SupplyType.CollectionUnit;
                }
            }
        }

        /// <summary>
        /// The description is cut from the first "hp" in any case, and three characters are
        /// dropped. Example: "Toner hp XY123A" gives "XY123A". A remainder containing "none" yields
        /// "". A description without "hp" makes Substring get -1 and throw, which returns "".
        /// </summary>
        private string GetPartNumber(Supply supply)
        {
            try
            {
                var returnValue = supply.Description;

                var HPIndex = returnValue.ToLower().IndexOf("hp");

                returnValue = returnValue.Substring(HPIndex, returnValue.Length - (HPIndex));

                if (returnValue.ToLower().Contains("hp"))
                {
                    returnValue = returnValue.Substring(3);
                }

                if (returnValue.ToLower().Contains("none"))
                {
                    return "";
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
