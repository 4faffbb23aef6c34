/*
 * Collects supply and counter readings for one Toshiba model over SNMP. Supplies are handed off
 * entirely to a Toshiba263cs built on the same device. LoadCountersList reads a fixed set of OIDs
 * and passes each Counter to Statistic.AddCounter in turn. The Duplex counter is kept in its own
 * variable because the CopyDuplex figures that follow are computed from it, so those two blocks
 * must stay in this order.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    class Toshiba264cs : ToshibaStatistics
    {
        public Toshiba264cs(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadSuppliesList()
        {
            // A new Toshiba263cs instance is created on each call and given this device, so supply
            // results come from that class's own logic and are stored the way it stores them.
            new Toshiba263cs(_printerDevice).LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            Counter newCounter = new Counter(CounterType.Total);
            // The overall page count comes from the inherited OIDGeneral; only Total is set on
            // this counter, and Color and Mono are left as a new Counter has them.
            newCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, newCounter);

            newCounter = new Counter(CounterType.Media);
            newCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.147.0", _printerDevice, 0);
            newCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.137.0", _printerDevice, 0);
            // Total is the sum of the two parts rather than a separate device reading; most
            // counters below follow the same pattern.
            newCounter.Total = newCounter.Mono + newCounter.Color;
            Statistic.AddCounter(_printerDevice, newCounter);

            // Held as mediaCounter instead of reusing newCounter, so its Color and Mono are still
            // available for the CopyDuplex derivation further down.
            Counter mediaCounter = new Counter(CounterType.Duplex);
            mediaCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.3", _printerDevice, 0);
            mediaCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.3", _printerDevice, 0);
            mediaCounter.Total = mediaCounter.Mono + mediaCounter.Color;
            Statistic.AddCounter(_printerDevice, mediaCounter);

            //COPIER - Identifica apenas se é usado o modo de cópia duplex
            newCounter = new Counter(CounterType.CopyDuplex);
            newCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.7.3", _printerDevice, 0);
            newCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.3", _printerDevice, 0);
            // Color is derived, not read: the two readings above are summed, subtracted from the
            // duplex color figure, and doubled. For example, duplex color 500 with readings 100
            // and 50 gives (500 - 150) * 2 = 700.
            newCounter.Color = (mediaCounter.Color - newCounter.Color) * 2;

            newCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.9.3", _printerDevice, 0);
            newCounter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.3", _printerDevice, 0);
            // Mono follows the same rule against the duplex mono figure: for example 400 minus (80
            // + 20) gives 300, doubled to 600. If the sum is larger than the duplex figure, the
            // result is negative and is stored as is.
            newCounter.Mono = (mediaCounter.Mono - newCounter.Mono) * 2;
            newCounter.Total = newCounter.Mono + newCounter.Color;
            Statistic.AddCounter(_printerDevice, newCounter);

            //COPIER - 1001
            newCounter = new Counter(CounterType.CopyOutColor);
            newCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice, 0);
            newCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);
            newCounter.Total = newCounter.Mono + newCounter.Color;
            Statistic.AddCounter(_printerDevice, newCounter);

            //COPIER - COLOR - 1003
            newCounter = new Counter(CounterType.CopyInOutColor);
            newCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.14.1", _printerDevice, 0);
            newCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.16.1", _printerDevice, 0);
            newCounter.Total = newCounter.Mono + newCounter.Color;
            Statistic.AddCounter(_printerDevice, newCounter);


            //Copier - Contador para cópia color não duplex 1004
            newCounter = new Counter(CounterType.CopyOnlyMono1s2);
            newCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.15.1", _printerDevice, 0);
            newCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", _printerDevice, 0);
            newCounter.Total = newCounter.Mono + newCounter.Color;
            Statistic.AddCounter(_printerDevice, newCounter);

            // Copier - Contador para cópia color DUPLEX - 1005
            newCounter = new Counter(CounterType.CopyOnlyMono2s2);
            newCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.18.1", _printerDevice, 0);
            newCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.20.1", _printerDevice, 0);
            newCounter.Total = newCounter.Mono + newCounter.Color;
            Statistic.AddCounter(_printerDevice, newCounter);

            // Copier - Contador para cópia color DUPLEX - 1006
            newCounter = new Counter(CounterType.CopyOnlyMono1s1);
            newCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.19.1", _printerDevice, 0);
            newCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.21.1", _printerDevice, 0);
            newCounter.Total = newCounter.Mono + newCounter.Color;
            Statistic.AddCounter(_printerDevice, newCounter);

            // Copier - Contador para cópia MONO S1
            newCounter = new Counter(CounterType.CopyInOutMono);
            // Only Total is filled for this counter and the next two; Color and Mono keep whatever
            // a new Counter holds.
            newCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.22.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, newCounter);

            // Copier - Contador para cópia MONO S2
            newCounter = new Counter(CounterType.CopyOnlyMono2s1);
            newCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, newCounter);

            //SCAN
            newCounter = new Counter(CounterType.Scan);
            newCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.24.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, newCounter);
        }
    }
}
