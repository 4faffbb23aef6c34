/*
 * Reads page counters from one printer over SNMP and records each with Statistic.AddCounter, while
 * supply reading is left to the base class. The constructor must run first, because every SNMP
 * read goes to the device it stores. LoadCountersList reads pairs of color and mono values and
 * adds each pair as its own counter. Along the way it folds selected readings into local running
 * sums, which are emitted last as the derived DuplexTotal, DuplexGeneral and FullGeneral counters,
 * so those must stay after the reads that feed them.
 */
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Classe de Leitura do Contador Para Impressora Marca Okidata Modelo Z015.
    /// </summary>
    public class Z015 : OkidataStatistics
    {

        /// <summary>
        /// Contrutor Para Leitura do Contador Impressora Marca Okidata Modelo Z15.
        /// </summary>
        /// <param name="printerDevice">Impressora.</param>
        public Z015(Host.Business.PrinterDevice printerDevice)
            : base()
        {
            // Every GetResponseInt32 call in LoadCountersList reaches the device through this
            // inherited field.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Carrega a Lista de Contadores Por Modelo Okidata Z015.
        /// </summary>
        public override void LoadCountersList()
        {

            // These are running sums for the derived counters. color and mono gather the Duplex
            // pair, duplexcolor and duplexmono gather the FullDuplex pair, and total gathers Total
            // and TotalRepeat. Starting at zero makes each derived value a plain sum of its
            // readings.
            int mono = 0, color = 0, duplexmono = 0, duplexcolor = 0, total = 0;
            //TotalPages
            Counter counter = new Counter(CounterType.TotalLife);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter.Mono = counter.Total;
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", _printerDevice); //"Printed of color page Total";
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", _printerDevice); //"Printed of monochrome page Total";
            // A fresh Counter is created for each entry below instead of changing the one just
            // added.
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.FullDuplex);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.14.1", _printerDevice);
            // The FullDuplex reading is counted twice and the repeat reading is added once. For
            // example, color 50 with repeat 10 gives 50 * 2 + 10 = 110 for DuplexGeneral.
            duplexcolor = counter.Color * 2; //2colorDuplex
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.16.1", _printerDevice);
            duplexmono = counter.Mono * 2; //2monoDuplex
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.FullDuplexRepeat);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.15.1", _printerDevice);
            duplexcolor += (counter.Color);  //2colorDuplex
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", _printerDevice);
            duplexmono += (counter.Mono); //2monoDuplex
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Duplex);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.18.1", _printerDevice);
            // The Duplex pair is doubled the same way: mono 40 with a DuplexRepeat mono of 5 gives
            // 40 * 2 + 5 = 85 as the DuplexTotal mono.
            color = counter.Color * 2;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.20.1", _printerDevice);
            mono = counter.Mono * 2;
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DuplexRepeat);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.19.1", _printerDevice);
            color += (counter.Color);  //2colorDuplex
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.21.1", _printerDevice);
            mono += (counter.Mono); //2monoDuplex
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);


            // Total and TotalRepeat set only Total and leave Color and Mono at the Counter
            // defaults.
            counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", _printerDevice);
            total = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalRepeat);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.22.1", _printerDevice);
            // Unlike the duplex sums, here the repeat value is the one that is doubled: Total 400
            // with TotalRepeat 30 gives 400 + 30 * 2 = 460 for FullGeneral.
            total += (counter.Total * 2);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.FullMonochromeRepeat);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.4.2.1.3.10.0", _printerDevice);//funciona
            Statistic.AddCounter(_printerDevice, counter);

            // DuplexTotal and DuplexGeneral report the accumulated sums rather than a device
            // reading, with Total as color plus mono.
            counter = new Counter(CounterType.DuplexTotal);
            counter.Color = color;
            counter.Mono = mono;
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.DuplexGeneral);
            counter.Color = duplexcolor;
            counter.Mono = duplexmono;
            counter.Total = counter.Color + counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            // FullGeneral places the whole combined total in Mono and sets no Color.
            counter = new Counter(CounterType.FullGeneral);
            counter.Total = total;
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // Full2 and Full1 are plain reads with Total as their sum. They feed no running sum,
            // so they can come after the derived counters.
            counter = new Counter(CounterType.Full2);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", _printerDevice);
            counter.Total = counter.Color + counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Full1);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", _printerDevice);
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
