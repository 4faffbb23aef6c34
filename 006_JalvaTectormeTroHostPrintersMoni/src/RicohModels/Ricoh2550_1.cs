/*
 * Reads page counters for one device over SNMP and records them against it, while the supply list
 * comes from the base class unchanged. The constructor stores the device in the inherited
 * _printerDevice field, and every read and every AddCounter call then uses that field.
 * LoadCountersList builds one Counter per counter type, fills it from OIDs under a shared prefix,
 * and hands each one to Statistic.AddCounter in a fixed order.
 */
using JalvaTec.Core.Classes;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class Ricoh2550_1 : RicohStatistics
    {
        public Ricoh2550_1(PrinterDevice pd)
        {
            _printerDevice  = pd;
        }

        /// <summary>
        /// Carrega as contagens de páginas contabilizadas em um array único.
        /// </summary>
        public override void LoadCountersList()
        {
            // The grand total comes from the inherited OIDGeneral and is written to both Mono and
            // Total, so Color keeps whatever value Counter starts with.
            Counter c = new Counter(CounterType.TotalPrints);

            c.Mono = c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // The next six counters all follow one pattern: a single read, stored as both Mono and
            // Total. This holds even for the colour-named types.
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorCopies);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6",_printerDevice);
            Statistic.AddCounter(_printerDevice,c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorPrints);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2",_printerDevice);
            Statistic.AddCounter(_printerDevice,c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.MonoCopies);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.MonoPrints);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.28",_printerDevice);
            Statistic.AddCounter(_printerDevice,c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.PartialTotalPrints);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.9",_printerDevice);
            Statistic.AddCounter(_printerDevice,c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.PartialPrints);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.10", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // This is the only counter that reads two OIDs, and Total is their sum. For example,
            // Mono 1200 and Color 300 give Total 1500.
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorPartialTotalPrints);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.30", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.29", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        /// <summary>
        /// Carrega informações dos suprimentos da impressora. Monta uma lista de suprimentos.
        /// </summary>
        public override void LoadSuppliesList()
        {
           // The base implementation builds the supply list, and this override adds nothing to it.
           base.LoadSuppliesList();

        }
    }
}
