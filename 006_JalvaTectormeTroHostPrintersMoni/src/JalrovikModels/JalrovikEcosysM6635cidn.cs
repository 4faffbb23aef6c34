/*
 * Handles a colour copier with fax. LoadSuppliesList only delegates to the base, and
 * GetFirmwareVersion is not overridden. Counters get six per-colour counters and a TotalPrints
 * counter appended. The whole list is then normalised: ScansMono becomes TotalScans, and
 * ScansColor has its Mono and Color shares zeroed.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysM6635cidn : JalrovikStatistics
    {
        public JalrovikEcosysM6635cidn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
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

        public override void LoadSuppliesList()
        {
            // This override adds nothing beyond the base call.
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // The per-colour reads share one table. A last number of .1 means FuncCopy and .2
            // means Total*Prints, and the third number from the end is 1 for cyan, 2 for magenta
            // and 3 for yellow. Only Total is set.
            Counter counterMonoTotal = new Counter(CounterType.FuncCopyCyan);
            counterMonoTotal.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterMonoTotal);

            Counter counterCianTotal = new Counter(CounterType.FuncCopyMagenta);
            counterCianTotal.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterCianTotal);

            Counter counterMagentaTotal = new Counter(CounterType.FuncCopyYellow);
            counterMagentaTotal.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterMagentaTotal);

            Counter counterMonoFunc = new Counter(CounterType.TotalCyanPrints);
            counterMonoFunc.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterMonoFunc);

            Counter counterCianFunc = new Counter(CounterType.TotalMagentaPrints);
            counterCianFunc.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterCianFunc);

            Counter counterMagentaFunc = new Counter(CounterType.TotalYellowPrints);
            counterMagentaFunc.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterMagentaFunc);

            Counter pCountTotal = new Counter(CounterType.TotalPrints);
            // This uses the same TotalPrints OID as the M6235 handling.
            pCountTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.46.10.1.1.5.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, pCountTotal);

            // The loop runs after the additions, but none of the added types are scan types. The
            // rename comes before the ScansColor check, so a renamed counter is never zeroed.
            foreach (var counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.ScansMono)
                {
                    counter.Type = CounterType.TotalScans;
                }

                if (counter.Type == CounterType.ScansColor)
                {
                    // Total is kept and only the Mono and Color shares are cleared.
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }
        }
    }
}
