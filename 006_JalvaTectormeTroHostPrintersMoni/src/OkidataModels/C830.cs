/*
 * Reads this model's counters over SNMP and registers each one with Statistic.AddCounter for the
 * device held in _printerDevice. Each counter takes Color and Mono from a pair of OIDs and gets a
 * Total computed as their sum. The exception is the first counter, whose Total is a single read of
 * the inherited OIDGeneral. Counters are registered in the order they are built.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    internal class c830 : OkidataStatistics
    {
        public c830(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Only Total is set for this counter; Color and Mono are never read for it.
            var counter = new Counter((CounterType)20);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter);

            var counter1 = new Counter((CounterType)1000);
            counter1.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice, 0);
            counter1.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice, 0);
            // Total is the sum of the two reads: Color 250 plus Mono 750 gives 1000.
            counter1.Total = counter1.Mono + counter1.Color;
            Statistic.AddCounter(_printerDevice, counter1);

            var counter2 = new Counter((CounterType)1001);
            counter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice, 0);
            counter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);

            // counter2 gets a new instance before it is filled, so the type 1001 counter already
            // registered is left unchanged.
            counter2 = new Counter((CounterType)5);
            counter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.3", _printerDevice, 0);
            counter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.3", _printerDevice, 0);
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);

            counter2 = new Counter((CounterType)6);
            // Type 6 pairs the .3.3 and .5.3 OIDs, while type 5 above pairs .2.3 and .4.3.
            counter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.3", _printerDevice, 0);
            counter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.3", _printerDevice, 0);
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);
        } 

    }
}
