/*
 * Reads this model's counters over SNMP and registers each on the device through
 * Statistic.AddCounter. It first adds a page counter whose total comes from OIDGeneral, then a job
 * counter built from two OID reads, one into Mono and one into Color.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.HttpInspectors;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkC544 : LexmarkStatistics
    {
       public LexmarkC544(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

       public override void LoadCountersList()
       {
           Counter counter = new Counter(CounterType.PageCounter);
           counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
           Statistic.AddCounter(_printerDevice, counter);

           counter = new Counter(CounterType.JobCounter);
           counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.2.0", _printerDevice);
           counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.3.0", _printerDevice);
           // Total is the sum of the two reads, for example 800 mono plus 150 color gives 950.
           counter.Total = counter.Mono + counter.Color;
           Statistic.AddCounter(_printerDevice, counter);
       }
    }
}
