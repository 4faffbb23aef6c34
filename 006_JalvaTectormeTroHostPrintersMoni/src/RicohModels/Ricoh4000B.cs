/*
 * Reads page counters for one device over SNMP and records each one with Statistic.AddCounter,
 * while supplies come from the base class. The constructor keeps the device in the inherited
 * _printerDevice field, which all reads use. The total counter reads only Total from OIDGeneral.
 * Its Mono field is then built up as the sum of the ColorCopies, ColorPrints and MonoCopies
 * readings taken later in the method.
 */
using JalvaTec.Core.Classes;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class Ricoh4000B : RicohStatistics
    {
        public Ricoh4000B(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Carrega as contagens de páginas contabilizadas em um array único.
        /// </summary>
        public override void LoadCountersList()
        {

            // This counter is kept in its own variable, apart from c, so later steps can add to
            // total.Mono after total has already been passed to AddCounter.
            Counter total = new Counter(CounterType.TotalPrints);
            total.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, total);


            Counter c = new Counter(CounterType.ColorCopies);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", _printerDevice);
            // This line starts a running sum. If this counter and the next two summed counters
            // read 100, 250 and 400, total.Mono ends at 750. MonoPrints and the partial counters
            // are not added to it.
            total.Mono += c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorPrints);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", _printerDevice);
            total.Mono += c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            // This is the only counter with separate mono and colour reads. Total is their sum,
            // and the value is not added to total.Mono.
            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.ColorPartialTotalPrints);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.30", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.29", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.MonoCopies);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.4", _printerDevice);
            total.Mono += c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.MonoPrints);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.28", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.PartialTotalPrints);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.PartialPrints);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.10", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        /// <summary>
        /// Carrega informações dos suprimentos da impressora. Monta uma lista de suprimentos.
        /// </summary>
        public override void LoadSuppliesList()
        {

            base.LoadSuppliesList();

        }
    }
}
