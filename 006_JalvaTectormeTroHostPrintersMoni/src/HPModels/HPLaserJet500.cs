/*
 * Model-specific statistics for one printer: fixed capability flags, counters layered on top of
 * the default HP model, and supplies post-processed after the base loader. LoadCountersList first
 * lets HPDefaultModel fill the device's counters and then adds several more from single OIDs. It
 * then removes any square-inch counters already present and adds its own, so each of those two
 * types appears once with this model's values. LoadSuppliesList runs the base loader and then
 * rewrites type, part number, capacity and status on every supply.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserjet500 : HPStatistics
    {
        public HPLaserjet500(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Capability flags in these overrides are fixed values rather than queried from the
        /// device.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;

        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        public override void LoadCountersList()
        {
            // Must run first: the default counters go into CountersList before this method adds to
            // that list and prunes it.
            new HPDefaultModel(_printerDevice).LoadCountersList();

            Counter counter = new Counter(CounterType.PrintOut_Legacy_TotalImpressions)//11
            {
                Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.2.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            Counter counter01 = new Counter(CounterType.PrintOut_Legacy_LetterEquiv)//8
            {
                Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.3.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter01);

            Counter counter02 = new Counter(CounterType.PrintOut_Legacy_BWImpressions)//28
            {
                Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.10.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter02);

            Counter counter03 = new Counter(CounterType.PrintOut_Legacy_DuplexSheets)//7
            {
                Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.25.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter03);

            Counter counter04 = new Counter(CounterType.PrintOut_Legacy_SimplexSheets)//6
            {
                Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.26.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter04);

            Counter counter05 = new Counter(CounterType.PrintOut_Legacy_DuplexedImpressions)//48
            {
                Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.101.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter05);

            // Iterates a ToList copy, so removing from CountersList inside the loop does not break
            // the enumeration; every counter of either square-inch type is removed.
            foreach (var _counter in _printerDevice.CountersList.ToList())
            {
                if (_counter.Type.Equals(CounterType.PrintOut_Legacy_SquareInches_Color) ||
                    _counter.Type.Equals(CounterType.PrintOut_Legacy_SquareInches))
                {
                    _printerDevice.CountersList.Remove(_counter);
                }
            }

            // The color square-inch counter is read first because its total also feeds the
            // combined counter below.
            Counter counter07 = new Counter(CounterType.PrintOut_Legacy_SquareInches_Color)//2379
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.62.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter07);

            var valueLetter = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.61.0", _printerDevice);
            var valueA4 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.90.0", _printerDevice);
            // Combined square inches are the sum of the letter, color and A4 reads; for example,
            // 100 + 50 + 25 gives 175.
            Counter counter06 = new Counter(CounterType.PrintOut_Legacy_SquareInches)//4
            {
                Total = valueLetter + counter07.Total + valueA4
            };
            Statistic.AddCounter(_printerDevice, counter06);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Supplies that the base loader left as Unknown are reclassified as Ink.
                if (supply.Type == SupplyType.Unknown)
                {
                    supply.Type = SupplyType.Ink;
                }

                try
                {
                    // The part number is the last space-separated word of the description, kept
                    // only if it is longer than 4 characters and does not contain 'none' in any
                    // case. A description with no space, or a null one, throws and is caught,
                    // leaving an empty part number.
                    var x1 = supply.Description.LastIndexOf(" ");
                    var x2 = supply.Description.Length - x1;
                    var partPossibility = supply.Description.Substring(x1, x2).Trim();
                    if (partPossibility.Length > 4 && !partPossibility.ToLower().Contains("none"))
                    {
                        supply.PartNumber = partPossibility;
                    }
                    else
                    {
                        supply.PartNumber = "";
                    }
                }
                catch
                {
                    supply.PartNumber = "";
                }

                // Capacity is forced to -2 for every supply, overriding the base reading. For unit
                // 19 the level is copied straight into StatusRemain; otherwise CalcStatusSupply
                // computes it.
                supply.MaxCapacity = -2;
                if (supply.Unit == 19)
                {
                    supply.StatusRemain = supply.Level;
                }
                else
                {
                    supply.CalcStatusSupply();
                }
            }
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Each value is decoded by hexToString and loses its first two characters, and the
                // two are joined by '¬'. Any failure, such as a decoded value shorter than two
                // characters, returns an empty string.
                return hexToString(SnmpHelper.GetResponse(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).ToString().Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(@".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
