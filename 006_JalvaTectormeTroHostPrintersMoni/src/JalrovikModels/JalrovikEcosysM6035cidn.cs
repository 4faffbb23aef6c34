/*
 * Handles a colour model by post-processing the base supplies and counters and then appending many
 * counters from model-specific OIDs. Each supply's part number comes either from its description
 * or from the supplies description row matching its list position. ScansMono counters are dropped,
 * and a TotalScans counter is read from its own OID instead of being renamed. Only GetIsScan and
 * GetIsDuplex are overridden, so the other flags come from the base. Firmware is reported as four
 * labelled parts joined by "¬".
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikEcoSysM6035cidn : JalrovikStatistics
    {
        public JalrovikEcoSysM6035cidn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override string GetFirmwareVersion()
        {
            // The result looks like "System:a¬Mechanism:b¬Panel:c¬Internet_Browser:d", read from
            // OIDs ending .1, .2, .3 and .5.
            return "System:"+SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString()+
                   "¬Mechanism:"+SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString()+
                   "¬Panel:"+SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString()+
                   "¬Internet_Browser:"+SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.5", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // PartNumber starts out as the description. Any entry whose description contains
            // "toner" then gets the value at its own row of the description column instead, and a
            // waste toner box gets an empty part number.
            foreach (var s in PrinterDevice.SuppliesList.ToList())
            {
                s.PartNumber = s.Description;
                // ToLower makes the match case-insensitive. The row is the entry's zero-based list
                // position plus one, so the third supply reads row 3.
                if (s.Description.ToLower().Contains("toner"))
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1." + (PrinterDevice.SuppliesList.IndexOf(s) + 1), _printerDevice).ToString();
                // A "waste toner box" description also contains "toner", so it first receives a
                // row value and is then cleared. This check must come after the toner check to
                // take effect.
                if (s.Description.ToLower().Contains("waste toner box"))
                    s.PartNumber = string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // Enumerating a copy allows the Remove below to change CountersList during the loop.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type == CounterType.ScansColor)
                {
                    // Total is kept and only the Mono and Color shares are zeroed.
                    counter.Mono = counter.Color = 0;
                }

                if (counter.Type == CounterType.ScansMono)
                {
                    // The ScansMono counter is removed rather than renamed, and the TotalScans
                    // counter added below takes its place.
                    _printerDevice.CountersList.Remove(counter);
                }
            }
            var funcCopyMono = new Counter(CounterType.BlackOnly);
            // Same BlackOnly OID as the other models. Only Total is set here and in every counter
            // that follows.
            funcCopyMono.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, funcCopyMono);

            var totalColorPrints = new Counter(CounterType.TotalScans);
            totalColorPrints.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalColorPrints);
            //FuncCopyCyan
            var funcCopyCyan = new Counter(CounterType.FuncCopyCyan);
            // The per-colour counters share one table. A last number of .1 means FuncCopy and .2
            // means Total*Prints, and the third number from the end is 1 for cyan, 2 for magenta
            // and 3 for yellow.
            funcCopyCyan.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, funcCopyCyan);
            //FuncCopyMagenta
            var funcCopyMagenta = new Counter(CounterType.FuncCopyMagenta);
            funcCopyMagenta.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, funcCopyMagenta);
            //FuncCopyYellow
            var funcCopyYellow = new Counter(CounterType.FuncCopyYellow);
            funcCopyYellow.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, funcCopyYellow);

            var totalCyanPrints = new Counter(CounterType.TotalCyanPrints);
            totalCyanPrints.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCyanPrints);

            var totalMagentaPrints = new Counter(CounterType.TotalMagentaPrints);
            totalMagentaPrints.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalMagentaPrints);

            var totalYellowPrints = new Counter(CounterType.TotalYellowPrints);
            totalYellowPrints.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalYellowPrints);

            var countColorA4 = new Counter(CounterType.ColorA4Sheets);
            // The sheet counters by size share one table, in which the column 10, 11 or 12 selects
            // A4, A3 or B4.
            countColorA4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.10.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, countColorA4);

            var countColorA3 = new Counter(CounterType.ColorA3Sheets);
            countColorA3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.11.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, countColorA3);

            var countColorB4 = new Counter(CounterType.ColorB4Sheets);
            countColorB4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.12.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, countColorB4);
        }

    }
}
