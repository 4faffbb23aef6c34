/*
 * Adapts the JalrovikStatistics base to one model: the five capability flags are fixed to true,
 * and supplies and counters are loaded by the base and then adjusted. The firmware text is built
 * from many SNMP reads. Counter handling keeps the base PrintMono entry but zeroes its mono and
 * colour split, and it replaces the base scan entries with values read here. All state lives on
 * the _printerDevice handed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikTaskAlfa4053ci : JalrovikStatistics
    {
        public JalrovikTaskAlfa4053ci(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// The flag is fixed rather than queried; this method and the four after it only set a flag
        /// to true.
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
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var sup in _printerDevice.SuppliesList)
            {
                // Description is lowercased so TK, Tk and tk all match. A supply whose part number
                // is already filled keeps it; only an empty or null part number is replaced by the
                // description.
                if (sup.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(sup.PartNumber))
                {
                    sup.PartNumber = sup.Description;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Iterating a copy lets the loop remove items from CountersList without changing the
            // list it is walking.
            var tempCList = new List<Counter>(_printerDevice.CountersList);
            foreach (var item in tempCList)
            {
                // PrintMono stays in the list, but its mono/colour split is reset to zero; the
                // Total set by the base is left as loaded.
                if (item.Type == CounterType.PrintMono)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }
                if (item.Type == CounterType.ScanMono)
                {
                    _printerDevice.CountersList.Remove(item);
                }
                if (item.Type == CounterType.ScanColor)
                {
                    _printerDevice.CountersList.Remove(item);
                }
            }

            // The removed ScanMono and ScanColor entries are replaced with this model's own reads,
            // and a ScanAll entry is added; each one is a single read stored as Total.
            var c = new Counter(CounterType.ScanMono) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice) };
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.ScanColor) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice) };
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.ScanAll) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice) };
            Statistic.AddCounter(_printerDevice, c);
        }

        /// <summary>
        /// Makes 23 reads in order: seven from the .42.5.4.1.5 table (suffixes 1 to 3 and 9 to 12),
        /// then sixteen from .42.5.11.1.3 (suffixes 1 to 16).
        /// </summary>
        public override string GetFirmwareVersion()

        {
            // Nothing here catches exceptions, so one failing read ends the whole call with that
            // exception instead of returning a partial or empty string.
            var x1 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString();
            var x2 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString();
            var x3 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString();
            var x4 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.9", _printerDevice).ToString();
            var x5 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.10", _printerDevice).ToString();
            var x6 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.11", _printerDevice).ToString();
            var x7 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.4.1.5.12", _printerDevice).ToString();

            var xx1 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.1", _printerDevice).ToString();
            var xx2 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.2", _printerDevice).ToString();
            var xx3 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.3", _printerDevice).ToString();
            var xx4 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.4", _printerDevice).ToString();
            var xx5 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.5", _printerDevice).ToString();
            var xx6 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.6", _printerDevice).ToString();
            var xx7 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.7", _printerDevice).ToString();
            var xx8 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.8", _printerDevice).ToString();
            var xx9 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.9", _printerDevice).ToString();
            var xx10 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.10", _printerDevice).ToString();
            var xx11 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.11", _printerDevice).ToString();
            var xx12 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.12", _printerDevice).ToString();
            var xx13 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.13", _printerDevice).ToString();
            var xx14 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.14", _printerDevice).ToString();
            var xx15 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.15", _printerDevice).ToString();

            var xx16 = SnmpHelper.GetResponse("1.3.6.1.4.1.1347.42.5.11.1.3.16", _printerDevice).ToString();

            // Values are joined with ¬ followed by a space, except that the fourth and fifth are
            // joined by ¬: instead. For example, a, b, c, d, e start the result as a¬ b¬ c¬ d¬: e¬
            // and the rest follow.
            return x1 + "¬ " + x2 + "¬ " + x3 + "¬ " + x4 + "¬: " + x5 + "¬ " + x6 + "¬ " + x7 + "¬ " + xx1 + "¬ " + xx2 + "¬ " + xx3 + "¬ " + xx4 + "¬ " + xx5 + "¬ " + xx6 + "¬ " + xx7 + "¬ " + xx8 + "¬ " + xx9 + "¬ " + xx10 + "¬ " + xx11 + "¬ " + xx12 + "¬ " + xx13 + "¬ " + xx14 + "¬ " + xx15 + "¬ " + xx16;
        }
    }
}
