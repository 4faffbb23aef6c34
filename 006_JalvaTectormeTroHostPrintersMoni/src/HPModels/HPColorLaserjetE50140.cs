/*
 * Describes a laser model with fixed capability flags, an SNMP firmware string, counters and
 * parsed part numbers, all written into the PrinterDevice stored by the constructor. Counters
 * start from HPDefaultModel and five SNMP totals are appended to them. Supply part numbers are cut
 * out of each description after the base supplies loader runs.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserjetE50140 : HPStatistics
    {
        public HPColorLaserjetE50140(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Every flag is a constant: only duplex is set true, and copier, fax, color and scan are
        /// false.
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
            _printerDevice.IsColor = false;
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
        /// Two decoded SNMP parts lose their first two characters and are joined with "¬". Failures
        /// are not caught, so they reach the caller.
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
            // The default model loads the base counters; each appended counter below sets only
            // Total, with Color and Mono set to 0.
            new HPDefaultModel(_printerDevice).LoadCountersList();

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
        }

        public override void LoadSuppliesList()
        {
            // The base loader fills the list first, and each supply's part number is then replaced
            // by the value parsed from its description.
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                supply.PartNumber = GetPartNumber(supply);
            }
        }

        /// <summary>
        /// The description is cut from the first "hp" in any case, and three characters are
        /// dropped. Example: "Toner HP XY123A" gives "XY123A". A remainder containing "none", a
        /// description without "hp", or a remainder too short for Substring(3) all give "".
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
