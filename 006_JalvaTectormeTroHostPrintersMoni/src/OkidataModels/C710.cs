/*
 * Reads page counters for this Okidata model over SNMP and registers them on the device through
 * Statistic.AddCounter. LoadCountersList builds each Counter in turn from one or two OID reads on
 * the _printerDevice that the constructor stores. The same field is used by every read and every
 * registration. Only counter loading is overridden here; everything else is inherited from
 * OkidataStatistics.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    internal class c710 : OkidataStatistics
    {

        public c710(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Total comes from a single read of the inherited OIDGeneral, while Color and Mono
            // come from two other OIDs, so this Total is not recomputed as their sum.
            var counter = new Counter((CounterType)20);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice, 0);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);

            Statistic.AddCounter(_printerDevice, counter);

            var counter1 = new Counter((CounterType)1000);
            // Here Total is derived from the two reads: for example, Color 300 and Mono 700 give
            // 1000.
            counter1.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice, 0);
            counter1.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice, 0);
            counter1.Total = counter1.Mono + counter1.Color;
            Statistic.AddCounter(_printerDevice, counter1);

            var counter2 = new Counter((CounterType)1001);
            // Copies the split already read for the type 20 counter instead of querying the device
            // again. The Color and Mono values match that counter, but Total here is their sum
            // rather than the OIDGeneral value.
            counter2.Color = counter.Color;
            counter2.Mono = counter.Mono;
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);

            // counter2 points to a new Counter before it is filled, so the instance already passed
            // to AddCounter keeps its values. These three reads pass no third argument, unlike the
            // reads above.
            counter2 = new Counter((CounterType)6);
            counter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.4", _printerDevice);
            counter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.4", _printerDevice);
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);

            counter2 = new Counter((CounterType)8);
            counter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.9", _printerDevice);
            counter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.9", _printerDevice);
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);

            counter2 = new Counter((CounterType)11);
            counter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.14", _printerDevice);
            counter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.14", _printerDevice);
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);
        }
    }
}
