/*
 * Handles a colour model. After the base load, each toner cartridge gets a part number chosen by
 * its colorant, and the scan counters are normalised. Six per-colour counters and a BlackOnly
 * counter are then appended from model-specific OIDs. GetFirmwareVersion joins three trimmed
 * firmware strings with "¬". The capability flags are fixed, with colour set.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikEcosysM5521cdn : JalrovikStatistics
    {
        public JalrovikEcosysM5521cdn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // The parts are taken in the order .2, .5, .1 and each is trimmed first, so the
            // responses " X ", "Y" and "Z " give "X¬Y¬Z".
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString().Trim() +
                "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.5", _printerDevice).ToString().Trim() +
                "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString().Trim();

        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var s in _printerDevice.SuppliesList)
            {
                // Each colorant picks a row of the supplies description column: black 4, cyan 1,
                // magenta 2, yellow 3.
                if (s.Type == SupplyType.TonerCartridge)
                {
                    // The comparisons are exact and case-sensitive, so a colorant such as "Black"
                    // matches no branch and keeps the part number the base set.
                    if (s.ColorantValue == "black")
                    {
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                    }
                    if (s.ColorantValue == "cyan")
                    {
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    }
                    if (s.ColorantValue == "magenta")
                    {
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                    }
                    if (s.ColorantValue == "yellow")
                    {
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                    }
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // The rename happens before the ScansColor check, and a renamed counter no longer
            // matches that check, so each counter is changed by at most one branch.
            foreach (var counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.ScansMono)
                {
                    counter.Type = CounterType.TotalScans;
                }

                if (counter.Type == CounterType.ScansColor)
                {
                    // Only the Mono and Color shares are cleared; Total is left as the base read
                    // it.
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }

            // The next six reads come from one OID table. The last number picks the column, .2 for
            // the Total*Prints counters and .1 for the FuncCopy* counters. The third number from
            // the end picks the colour: 1 for cyan, 2 for magenta, 3 for yellow. Only Total is set
            // on each counter.
            Counter counterMonoTotal = new Counter(CounterType.TotalCyanPrints);
            counterMonoTotal.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterMonoTotal);

            Counter counterCianTotal = new Counter(CounterType.TotalMagentaPrints);
            counterCianTotal.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterCianTotal);

            Counter counterMagentaTotal = new Counter(CounterType.TotalYellowPrints);
            counterMagentaTotal.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterMagentaTotal);

            Counter counterMonoFunc = new Counter(CounterType.FuncCopyCyan);
            counterMonoFunc.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterMonoFunc);

            Counter counterCianFunc = new Counter(CounterType.FuncCopyMagenta);
            counterCianFunc.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterCianFunc);

            Counter counterMagentaFunc = new Counter(CounterType.FuncCopyYellow);
            counterMagentaFunc.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterMagentaFunc);

            Counter counterScanMono = new Counter(CounterType.BlackOnly);
            // BlackOnly is read from the same OID the monochrome models use, and only its Total is
            // set.
            counterScanMono.Total = (SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, counterScanMono);
        }

    }
}
