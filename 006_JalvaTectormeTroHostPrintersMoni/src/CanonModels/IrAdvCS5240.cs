/*
 * Builds the counters from individual SNMP readings in one OID table. Some readings are summed
 * into totals and others are reported as separate per-colour counters. Supplies come from the base
 * lookup unchanged. Each counter is a fresh object, so building the next one never alters a
 * counter already added.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;

using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class IrAdvCS5240 : CanonStatistics
    {
        public IrAdvCS5240(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            int impressionTotal = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            int yellowTotal = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.108", _printerDevice);
            int cyanTotal = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.229", _printerDevice);
            int magentaTotal = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.321", _printerDevice);

            int yellowDuplex = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.230", _printerDevice);
            int magentaDuplex = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.322", _printerDevice);


            // Mono takes the .108 reading, and Color sums the .229, .230, .321 and .322 readings,
            // e.g. 100, 20, 30 and 5 give 155. Total stays the general count and is not checked
            // against their sum.
            Counter counter = new Counter(CounterType.TotalImpressions);
            counter.Total = impressionTotal;
            counter.Mono = yellowTotal;
            counter.Color = cyanTotal + yellowDuplex + magentaTotal + magentaDuplex;
            Statistic.AddCounter(_printerDevice, counter);


            // Total, Mono and Color are read independently here, Mono as .112 plus .113 and Color
            // as .122 plus .123. Total is therefore not forced to equal Mono plus Color.
            counter = new Counter(CounterType.MonoAndColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.101", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.112", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32( ".1.3.6.1.4.1.1602.1.11.1.3.1.4.113",  _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32( ".1.3.6.1.4.1.1602.1.11.1.3.1.4.122",  _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32( ".1.3.6.1.4.1.1602.1.11.1.3.1.4.123",  _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);

            // The four per-colour counters reuse readings taken above, so no further SNMP queries
            // are made. Each sets Total and Color to the same value and leaves Mono as the new
            // Counter has it.
            counter = new Counter(CounterType.Yellow);
            counter.Total = cyanTotal;
            counter.Color = cyanTotal;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.YellowDuplex);
            counter.Total = yellowDuplex;
            counter.Color = yellowDuplex;         
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Magenta);
            counter.Total = magentaTotal;
            counter.Color = magentaTotal;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.MagentaDuplex);
            counter.Total = magentaDuplex;
            counter.Color = magentaDuplex;         
            Statistic.AddCounter(_printerDevice, counter);

        }
    }
}
