/*
 * Loads counters for a Ricoh colour device, reading every value through
 * RicohDefaultHelper.GetCounter by numeric code instead of by OID. One helper is created per call.
 * It fills nine counters, which are added in sequence with Statistic.AddCounter. Some totals are
 * read directly and others are sums or differences of mono and colour reads. Supplies and device
 * flags are inherited unchanged.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohDefaultColor : RicohStatistics
    {

        public RicohDefaultColor(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {

            // The helper receives this device and supplies every reading below by code.
            RicohDefaultHelper rh = new RicohDefaultHelper(_printerDevice);

            Counter c = new Counter(CounterType.Total);

            // Total, Mono and Color are three separate reads, so Mono + Color need not equal
            // Total.
            c.Total = rh.GetCounter(10); ;  /*Unique*/
            c.Mono = rh.GetCounter(609);    /*Unique P&B*/
            c.Color = rh.GetCounter(608);   /*Unique Color*/
            Statistic.AddCounter(_printerDevice, c);


            /*Scan*/
            c = new Counter(CounterType.Copy);
            c.Total = rh.GetCounter(400);       /*Scan Total*/
            c.Mono = rh.GetCounter(607);        /*Scan P&B*/
            c.Color = rh.GetCounter(606);       /*Scan Color*/
            Statistic.AddCounter(_printerDevice, c);

            /*Print*/
            c = new Counter(CounterType.CopyAdf);
            c.Total = rh.GetCounter(200);       /*Print Total*/
            c.Mono = rh.GetCounter(605);        /*Print P&B*/
            c.Color = rh.GetCounter(604);       /*Print Color*/
            Statistic.AddCounter(_printerDevice, c);

            /*Copy/Print Total*/
            c = new Counter(CounterType.CopyEraserDocument);
            // Total here is computed from the two reads rather than read.
            c.Mono = rh.GetCounter(300);
            c.Color = rh.GetCounter(361);
            c.Total = c.Mono + c.Color;         /*Copy Total*/
            Statistic.AddCounter(_printerDevice, c);
            /*Copy/Print ADF*/
            c = new Counter(CounterType.CopyAdfColor);
            // Total and Mono share one read; Color stays at the Counter default.
            c.Total =
            c.Mono = rh.GetCounter(872);         /*Copy ADF*/
            Statistic.AddCounter(_printerDevice, c);
            
            /*Copy/Print ADF P&B*/
            c = new Counter(CounterType.CopyAdfPb);
            c.Mono = rh.GetCounter(871);
            c.Color = rh.GetCounter(870);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
            
            /*Copy/Print ADF Color*/
            c = new Counter(CounterType.Scan);
            c.Mono = rh.GetCounter(874);
            c.Color = rh.GetCounter(873);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            /*Copy/Print Erasure*/
            c = new Counter(CounterType.CopyDualPage);
            // Mono is derived as Total minus Color. For example, 500 and 120 give 380.
            c.Total = rh.GetCounter(700);      /*Copy Erasure*/
            c.Color = rh.GetCounter(610);      /*Copy Erasure Color*/
            c.Mono = c.Total - c.Color;        /*Copy Erasure B&W*/
            // If the colour read exceeds the total, both split values are reset to 0, while Total
            // keeps its read value.
            if (c.Mono < 0)
            {
                c.Mono = 0;
                c.Color = 0;
            }
            
            Statistic.AddCounter(_printerDevice, c);

            /*Copy Dual Page*/
            c = new Counter(CounterType.CopyDuplex);
            // Only Total is set on the last counter.
            c.Total = rh.GetCounter(701);      /*Copy Erasure DualPage*/
            Statistic.AddCounter(_printerDevice, c);
        }


    }
}
