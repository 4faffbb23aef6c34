using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Classe de Leitura do Contador Para Impressora Marca Okidata Modelo Z013.
    /// </summary>
    public class Z013 : OkidataStatistics
    {

        /// <summary>
        /// Contrutor Para Leitura do Contador Impressora Marca Okidata Modelo Z13.
        /// </summary>
        /// <param name="printerDevice">Impressora.</param>
        public Z013(Host.Business.PrinterDevice printerDevice)
            : base()
        {
            // The base constructor takes no device, so the device must be set here before any
            // counter or supply read runs.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Carrega a Lista de Contadores Por Modelo Okidata Z013.
        /// </summary>
        public override void LoadCountersList()
        {
            //TotalPages
            Counter counter = new Counter(CounterType.TotalLife);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // This mono value is overwritten two lines below by the device's own mono total, so
            // the recorded mono is never derived from the overall total.
            counter.Mono = counter.Total;
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", _printerDevice); //"Printed of color page Total";
            // Mono and colour come from separate totals on the device, so Total here need not
            // equal Mono plus Color.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", _printerDevice); //"Printed of monochrome page Total";
            Statistic.AddCounter(_printerDevice, counter);

            //Full
            //Yellow
            counter = new Counter(CounterType.Full1);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.4", _printerDevice); //"Color yellow high quality printed 1-sided";
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.4", _printerDevice); //"Monochrome yellow high quality printed 1-sided";
            // Each per-toner total is the plain sum of its colour and mono one-sided reads, for
            // example 1200 colour plus 300 mono gives 1500.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Magenta
            counter = new Counter(CounterType.Full2);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.3", _printerDevice); //"Color magenta high quality printed 1-sided";
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.3", _printerDevice); //"Monochrome magenta high quality printed 1-sided";
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //CIANO
            counter = new Counter(CounterType.Full3);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.2", _printerDevice); //"Color cyan high quality printed 1-sided";
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.2", _printerDevice); //"Monochrome cyan high quality printed 1-sided";
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //BLACK
            counter = new Counter(CounterType.Full4);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.5", _printerDevice); //"Color black high quality printed 1-sided";
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.5", _printerDevice); //"Monochrome black high quality printed 1-sided";
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Repetição Parece Zerada
            counter = new Counter(CounterType.FullRepeat);
            // The repeat counters are read and recorded even when they report zero, so every
            // counter type is present for each reading.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.9", _printerDevice); //"Color POWERFUL high quality printed 1-sided";
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.9", _printerDevice); //"Monochrome POWERFUL high quality printed 1sided";
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Impressão Preto Branco
            counter = new Counter(CounterType.MonoFull);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.14", _printerDevice); //"Color Monochrome high quality printed 1-sided";
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.14", _printerDevice); //"Monochrome Monochrome high quality printed 1-sided";
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //Paginas Totais - impressões de O1C+O1M+E1C+E1M+COPIAC+COPIAM
            counter = new Counter(CounterType.Full);
            // The colour total sums the six colour entries of the same table: cyan, magenta,
            // yellow, black, the repeat entry and the mono-quality entry.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.2", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.3", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.4", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.5", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.9", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.14", _printerDevice);
            // The mono total sums the same six entries from the mono column, so adding or dropping
            // a toner here must match the colour list above.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.2", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.3", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.4", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.5", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.9", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.14", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            //DUPLEX
            int colorDuplex = 0, monoDuplex = 0;
            counter = new Counter(CounterType.Duplex);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", _printerDevice);
            // Each duplex sheet is counted as two pages, for example 150 colour duplex sheets
            // become 300 pages.
            colorDuplex = counter.Color * 2; //2colorDuplex
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", _printerDevice);
            monoDuplex = counter.Mono * 2; //2monoDuplex
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DuplexRepeat);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", _printerDevice);
            // Repeat entries are added once, not doubled, so 150 sheets and 20 repeats give 320
            // colour pages.
            colorDuplex += (counter.Color);  //2colorDuplex
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", _printerDevice);
            monoDuplex += (counter.Mono); //2monoDuplex
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // DuplexTotal holds the page count derived above, not a device reading, so it depends
            // on both earlier duplex reads in this method.
            counter = new Counter(CounterType.DuplexTotal);
            counter.Color = colorDuplex;   //2colorDuplex
            counter.Mono = monoDuplex; //2monoDuplex essa é a que conta duas vezes os que faz duplex
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

        }

        /// <summary>
        /// Supplies use the shared family logic with no model-specific change.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }


    }
}
