/*
 * Builds the counters for one Konica press model straight from SNMP reads instead of an engine:
 * total sent from the inherited OIDGeneral, then copied, large-format and printed totals, then
 * black-and-white and fax counters that are each split into mono and color parts. Capability flags
 * and supplies are not overridden here.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class KonicaMinoltabizhubPressC1100 : KonicaStatistics
    {
        public KonicaMinoltabizhubPressC1100(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var c = new Counter(CounterType.TotalSent);
            // The total-sent counter gets only a Total, read from the inherited OIDGeneral.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Copied);
            c.Total =
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2590.1.1.1.5.7.2.1.2.0",
                    _printerDevice);
            // Mono mirrors Total only when the device is not color; otherwise Mono keeps its
            // default, so IsColor must already be set when this method runs.
            if (!_printerDevice.IsColor)
                c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.LargeFormat);
            c.Total =
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2590.1.1.1.5.7.2.1.3.0",
                    _printerDevice);

            if (!_printerDevice.IsColor)
                c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Printed);
            c.Total =
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2590.1.1.1.5.7.2.1.5.0",
                    _printerDevice);
            // The printed counter carries only a Total, with no mono or color split.
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.BlackAndWhite);
            c.Mono =
                SnmpHelper.GetResponseInt32(
                    ".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            c.Color =
                SnmpHelper.GetResponseInt32(
                    ".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            // Total is the sum of the two reads, e.g. Mono 7000 and Color 2000 give 9000; the fax
            // counter below follows the same pattern.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Faxes);
            c.Mono =
                SnmpHelper.GetResponseInt32(
                    ".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            c.Color =
                SnmpHelper.GetResponseInt32(
                    ".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
