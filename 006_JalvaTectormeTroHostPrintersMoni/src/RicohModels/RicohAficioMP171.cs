/*
 * Reads page counters for one device over SNMP and records each one with Statistic.AddCounter,
 * while supplies come from the base class unchanged. The constructor keeps the device in the
 * inherited _printerDevice field, which every read uses. Most counters, including the colour-named
 * ones, take one reading stored as both Total and Mono. Several are read from scalar OIDs ending
 * in .0 rather than from the indexed table used for the partial counters.
 */
using JalvaTec.Core.Classes;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohAficioMP171 : RicohStatistics
    {

        public RicohAficioMP171(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Carrega as contagens de páginas contabilizadas em um array único.
        /// </summary>
        public override void LoadCountersList()
        {

            Counter c = new Counter(CounterType.TotalPrints);
            // Total and Mono get the same reading, so Color keeps whatever value Counter starts
            // with.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(OIDGeneral,_printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorCopies);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.2.0",_printerDevice);
            Statistic.AddCounter(_printerDevice,c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.MonoCopies);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.3.0",_printerDevice);
            Statistic.AddCounter(_printerDevice,c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorPrints);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.4.0",_printerDevice);
            Statistic.AddCounter(_printerDevice,c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.PartialTotalPrints);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.9",_printerDevice);
            Statistic.AddCounter(_printerDevice,c);

            c= new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.PartialPrints);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.10", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // This is the only split counter: Color is read from .28, Mono from .29, and Total is
            // their sum. For example, 300 and 900 give 1200.
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorPartialTotalPrints);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.28", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.29", _printerDevice);
            c.Total = c.Color + c.Mono;
            Statistic.AddCounter(_printerDevice, c);

        }

        /// <summary>
        /// Carrega informações dos suprimentos da impressora. Monta uma lista de suprimentos.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The base implementation builds the supply list, and this override adds nothing to
            // it.
            base.LoadSuppliesList();

        }
    }
}
