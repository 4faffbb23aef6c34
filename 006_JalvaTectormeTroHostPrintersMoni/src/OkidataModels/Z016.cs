/*
 * Reads page counters from one printer over SNMP and records each one with Statistic.AddCounter as
 * soon as it is read, while supplies are left to the base class. The constructor stores the device
 * that every read goes to. No local running sums are kept, so each counter is built only from its
 * own readings. The exception is TotalLife, whose mono part is derived from its total and its
 * color. The per-channel counters and the closing Full counter read the same six table indices,
 * with Full taking its values from two other columns and summing them.
 */
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Classe de Leitura do Contador Para Impressora Marca Okidata Modelo Z016.
    /// </summary>
    public class Z016 : OkidataStatistics
    {

        /// <summary>
        /// Contrutor Para Leitura do Contador Impressora Marca Okidata Modelo Z16.
        /// </summary>
        /// <param name="printerDevice">Impressora.</param>
        public Z016(Host.Business.PrinterDevice printerDevice)
            : base()
        {
            // Every GetResponseInt32 call reaches the device through this inherited field, so the
            // constructor must run before LoadCountersList.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Carrega a Lista de Contadores Por Modelo Okidata Z016.
        /// </summary>
        public override void LoadCountersList()
        {
            //TotalPages
            Counter counter = new Counter(CounterType.TotalLife);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter.Mono = counter.Total;
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", _printerDevice); //Color 
            // Mono is whatever is left after color. A lifetime total of 1000 with 300 color pages
            // gives 1000 - 300 = 700 mono.
            counter.Mono = counter.Total - counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Full
            counter = new Counter(CounterType.Full1);
            // Each counter from here through MonoFull reads column .3 for Color and column .4 for
            // Mono at a single index (4, 3, 2, 5, 9 and 14 in turn). Its Total is the sum of the
            // two, for example 120 + 80 = 200.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.4", _printerDevice); //COR
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.4", _printerDevice); //PRETO
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Full2);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.3", _printerDevice); //COR Magenta
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.3", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Full3);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.2", _printerDevice); //"Color Cyan High Quality Printed 1 - sided";
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.2", _printerDevice); //"Monochrome Cyan High Quality Printed 1 - sided";
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Color Black High Quality Printed 1-sided
            counter = new Counter(CounterType.Full4);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.5", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.5", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Repetição Parece Zerada
            counter = new Counter(CounterType.FullRepeat);
            // FullRepeat at index 9 and MonoFull at index 14 are the last two indices that the
            // Full counter also sums.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.9", _printerDevice); //"Color POWERFUL High Quality Printed 1sided";
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.9", _printerDevice); //"Monochrome POWERFUL High Quality Printed 1sided"; 
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Impressão Preto Branco
            counter = new Counter(CounterType.MonoFull);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.14", _printerDevice); //"Color Monochrome High Quality Printed 1-sided";
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.14", _printerDevice); //"Monochrome Monochrome High Quality Printed 1-sided";
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Paginas Totais -  impressões de O1C+O1M+E1C+E1M+COPIAC+COPIAM
            counter = new Counter(CounterType.Full);
            // Full adds column .8 over all six indices into Color, so readings of 10, 20, 30, 40,
            // 0 and 5 give a Color of 105.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.2", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.3", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.4", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.5", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.9", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.14", _printerDevice);
            // Mono starts with a plain assignment rather than +=, so it holds only the column .10
            // readings across the same six indices.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.2", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.3", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.4", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.5", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.9", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.14", _printerDevice);
            // Total combines the two sums; for example, a Color of 105 and a Mono of 900 give
            // 1005.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
        }
        /// <summary>
        /// Supply reading is passed unchanged to the base class.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

    }
}
