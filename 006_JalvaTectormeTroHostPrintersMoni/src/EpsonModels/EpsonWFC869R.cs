/*
 * Handles an Epson multifunction model whose firmware, serial number, supplies and counters all
 * come from a new EpsonDefaultEngine per call, with this class adjusting the results. Generic
 * supplies get part numbers from vendor rows chosen by colorant name, and waste toner gets its
 * part number from a fixed row. After the default counters load, the first scanner counter is
 * replaced by one that sums two vendor rows each for total and color.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonWFC869R : EpsonStatistics
    {
        public EpsonWFC869R(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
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
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            return new EpsonDefaultEngine(_printerDevice).GetFirmwareVersion();
        }

        public override string GetSerialNumber()
        {
            return new EpsonDefaultEngine(_printerDevice).GetSerialNumber();
        }

        public override void LoadCountersList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();

            // Only the first scanner counter found is removed; the break stops the loop, so any
            // later ones remain.
            foreach (Counter s in _printerDevice.CountersList.ToList())
            {
                if (s.Type.Equals(CounterType.Scanner))
                {
                    _printerDevice.CountersList.Remove(s);
                    break;
                }
            }
            // Both figures sum rows 1 and 2; mono is then total minus color, e.g. 900 and 300 give
            // 600.
            Counter c = new Counter(CounterType.Scanner)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice)
                        + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", _printerDevice)
                        + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.2", _printerDevice)
            };
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Colorant matching is exact after lowering, so a value such as "Photo Black"
                // falls through the switch and keeps its part number.
                if (s.Type == SupplyType.generic)
                {
                    switch (s.ColorantValue.ToLower())
                    {
                        case "black":
                            s.PartNumber =
                                GetPartNumberFromSupply(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.18.1.1", _printerDevice).ToString());
                            break;
                        case "cyan":
                            s.PartNumber =
                                GetPartNumberFromSupply(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.18.1.2", _printerDevice).ToString());
                            break;
                        case "magenta":
                            s.PartNumber =
                                GetPartNumberFromSupply(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.18.1.3", _printerDevice).ToString());
                            break;
                        case "yellow":
                            s.PartNumber =
                                GetPartNumberFromSupply(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.18.1.4", _printerDevice).ToString());
                            break;
                    }
                }
                // The waste toner part number is the raw reply and is not passed through
                // GetPartNumberFromSupply.
                if (s.Type == SupplyType.WasteToner)
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.18.1.5", _printerDevice).ToString();
                }
            }
        }
        /// <summary>
        /// Returns the last space-separated word of the reply, trimmed, so "Ink ABC 123" gives
        /// "123". If that word contains "initial" in any case, an empty string is returned instead.
        /// </summary>
        private String GetPartNumberFromSupply(String pn)
        {
            int x = 0;
            x = pn.LastIndexOf(" ");
            // Takes the last word; with no space x is -1 and the whole reply is taken.
            String partNumber = pn.Substring(x + 1, pn.Length - x - 1).Trim();
            if (partNumber.ToLower().Contains("initial"))
            {
                return "";
            }
            return partNumber;
        }
    }
}
