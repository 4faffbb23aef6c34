/*
 * Reports one Total counter for a printer model over SNMP: the overall count comes from the
 * inherited OIDGeneral and the mono/colour split from two private-enterprise objects. Supplies use
 * the base class unchanged.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;

    class Z002 : OkidataStatistics
    {
        public Z002(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter c = null;

            // General
            c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            c.Mono = c.Total;

            // Both halves are read every time, and Total is not rebuilt from them, so Mono + Color
            // can differ from Total.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", _printerDevice);

            Statistic.AddCounter(this._printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
