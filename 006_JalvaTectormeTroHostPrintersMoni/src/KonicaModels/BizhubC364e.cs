/*
 * Reads a fixed set of page counters from a printer over SNMP and records each one for the device
 * through Statistic.AddCounter. The constructor only stores the device. LoadCountersList then
 * queries one OID per value with SnmpHelper.GetResponseInt32 and builds one Counter per
 * CounterType. Counters with mono and color parts get their Total computed locally as the sum of
 * the two parts. Single-value counters take Total straight from one OID, and no value is filtered
 * before it is passed on.
 */
#region

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class BizhubC364e : KonicaStatistics
    {
        /// <summary>
        /// The device is kept in the inherited _printerDevice field, which every SNMP query and
        /// AddCounter call in LoadCountersList uses.
        /// </summary>
        public BizhubC364e(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // OIDGeneral comes from KonicaStatistics and is the only OID in this method not
            // written inline.
            Counter counter = new Counter(CounterType.TotalPages)
            {
                Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalCopyPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            // Color is the sum of two separate OIDs. With Mono 1200 and color readings 300 and 50,
            // the Total computed below becomes 1550.
            counter = new Counter(CounterType.CopyPages)
            {
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice),
                Color =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice)
            };
            // Total is derived here rather than read, so for this counter it equals Mono + Color
            // when it reaches AddCounter.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // This counter and the next two take Color from a single OID, and their Total is again
            // derived from the two parts.
            counter = new Counter(CounterType.PrintingCopies)
            {
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice)
            };
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalCopies)
            {
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice),
                Color =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice)
            };
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.DuplexCopiesCounter)
            {
                Mono =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice),
                Color =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice)
            };
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // From here on, each counter carries only a Total read from one OID, with no
            // mono/color split.
            counter = new Counter(CounterType.TotalEmailPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.1", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalEmailSendPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalCopiesCounter)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.1", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalPrints)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.3", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
