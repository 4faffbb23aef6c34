/*
 * Reports five page counters for one model: total, mono, copy, digital sends and scan. Each is
 * read from its own SNMP OID and added through Statistic.AddCounter in that fixed order. The base
 * counter loader is not called, so only these five are added here, and each stores its single
 * reading in both Total and Mono.
 */
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJetP3005 : HPStatistics
    {
        public HPLaserJetP3005(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            //Total
            Counter counterObject = new Counter(CounterType.Total);
            // OIDGeneral is inherited, not declared in this class.
            counterObject.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counterObject.Mono = counterObject.Total;
            // Each AddCounter call receives a newly constructed Counter, so the five added objects
            // are never shared.
            Statistic.AddCounter(_printerDevice, counterObject);

            //Total Mono Pages
            counterObject = new Counter(CounterType.Mono);
            counterObject.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.6.1.1.2.0", _printerDevice); //A4Equivalent Mono Counter
            counterObject.Mono = counterObject.Total;
            Statistic.AddCounter(_printerDevice, counterObject);

            //CopyPages
            counterObject = new Counter(CounterType.copyTotal);
            counterObject.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.26.0", _printerDevice);
            counterObject.Mono = counterObject.Total;
            Statistic.AddCounter(_printerDevice, counterObject);

            // DigitalSends
            counterObject = new Counter(CounterType.DigitalSends);
            counterObject.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.101.0", _printerDevice);
            counterObject.Mono = counterObject.Total;
            Statistic.AddCounter(_printerDevice, counterObject);

            //Total Scan Pages
            counterObject = new Counter(CounterType.Scan);
            counterObject.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.26.0", _printerDevice);
            counterObject.Mono = counterObject.Total;
            Statistic.AddCounter(_printerDevice, counterObject);
        }
    }
}
