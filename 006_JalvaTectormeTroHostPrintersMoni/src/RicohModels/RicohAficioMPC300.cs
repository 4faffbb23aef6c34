/*
 * Extends the RicohDefaultEngine counters of one Ricoh model with three plotter counters, each
 * holding a single SNMP Total. Firmware is returned as the NIB version, a ¬, then the system
 * version.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Counters;

    internal class RicohAficioMPC300 : RicohStatistics
    {
        public RicohAficioMPC300(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        public override string GetFirmwareVersion()
        {
            string nibFirm = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", _printerDevice).ToString();
            string sysFirm = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice).ToString();
            // Here the NIB version comes first, while sibling classes put the system version first
            // and add labels.
            return nibFirm + "¬" + sysFirm;
        }
        public override void LoadCountersList()
        {
            // The base loader is not called, and RicohDefaultEngine builds the list first.
            new RicohDefaultEngine(_printerDevice).LoadCountersList();

            // Only Total is set on these plotter counters. Mono and Color keep whatever the
            // Counter constructor gives them.
            Counter c = new Counter(CounterType.PlotterGrayScale);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.76", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PlotterColor);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.77", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PlotterBlackWhite);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.78", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
