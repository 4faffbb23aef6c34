/*
 * Reports one total-impressions counter from the general SNMP count, treating all of it as mono,
 * and marks the device as not color instead of querying it.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class LBP6670 : CanonStatistics
    {
        public LBP6670(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.TotalImpressions);
            int value = 0;
            // If the response text is not a whole number, Total and Mono stay as the new Counter
            // has them and the counter is still added. For example, 8120 gives Total and Mono both
            // 8120.
            if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out value))
            {
                c.Total = value;
                c.Mono = c.Total;
            }

            Statistic.AddCounter(_printerDevice, c);
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

    }
}
