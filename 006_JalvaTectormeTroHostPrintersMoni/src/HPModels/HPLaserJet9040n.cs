/*
 * Reads three SNMP values, the general total and two paper-size totals, and adds one counter for
 * each. Supplies come unchanged from the base class.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;

    internal class HPLaserJet9040n : HPStatistics
    {
        public HPLaserJet9040n(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter newCounter;
            newCounter = new Counter(CounterType.General);
            newCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            newCounter.Mono = newCounter.Total;
            Statistic.AddCounter(_printerDevice, newCounter);

            // General and Carta copy Total into Mono, but the A4 counter sets only Total, leaving
            // Mono as the Counter constructor set it.
            newCounter = new Counter(CounterType.Carta);
            newCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.63.0", _printerDevice);
            newCounter.Mono = newCounter.Total;
            Statistic.AddCounter(_printerDevice, newCounter);

            newCounter = new Counter(CounterType.A4);
            newCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.21.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
