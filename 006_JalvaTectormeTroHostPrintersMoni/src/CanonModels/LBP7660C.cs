/*
 * Builds one total-impressions counter from the general count plus mono and color values. Each
 * value is tried through a chain of SNMP OIDs until one parses. Total is then made to equal Mono
 * plus Color whenever that sum is positive.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class LBP7660C : CanonStatistics
    {
        public LBP7660C(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }


        public override void LoadCountersList()
        {
            // Reused by every TryParse; a failed parse resets it to 0, so no earlier reading leaks
            // into a later branch.
            int value = 0;
            Counter c = new Counter(CounterType.TotalImpressions);

            if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out value))
            {
                c.Total = value;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.11.2.1.1.3.3", _printerDevice).ToString(), out value))
            {
                c.Mono = value;
            }
            else if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.11.1.3.1.4.124", _printerDevice).ToString(), out value))
            {
                c.Mono = value;
            }
            else
            {
                // Reached only when both earlier OIDs fail to parse. The two readings are added,
                // and one that fails simply contributes nothing.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.11.1.4.1.4.122", _printerDevice).ToString(), out value))
                {
                    c.Mono = value;
                }
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.11.1.4.1.4.123", _printerDevice).ToString(), out value))
                {
                    c.Mono += value;
                }
            }

            // Color follows the same three-step fallback as Mono, with its own OIDs.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.11.2.1.1.3.5", _printerDevice).ToString(), out value))
            {
                c.Color = value;
            }
            else if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.11.1.3.1.4.109", _printerDevice).ToString(), out value))
            {
                c.Color = value;
            }
            else
            {
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.11.1.4.1.4.112", _printerDevice).ToString(), out value))
                {
                    c.Color = value;
                }
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.11.1.4.1.4.113", _printerDevice).ToString(), out value))
                {
                    c.Color += value;
                }
            }

            // The computed sum wins over the general count, e.g. Total 1000 with Mono 700 and
            // Color 250 becomes 950. When both parts are 0, the general count is kept.
            if (c.Mono+c.Color >0 && c.Total != c.Mono + c.Color)
            {
                c.Total = c.Mono + c.Color;
            }
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
