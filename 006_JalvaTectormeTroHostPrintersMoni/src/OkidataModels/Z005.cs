/*
 * Collects counters for a printer model over SNMP. First comes an overall Total whose mono value
 * is replaced only when colour pages are reported. Then come seven categories whose colour and
 * mono parts are read from parallel columns of one private-enterprise table. Each category gets a
 * new Counter, passed to Statistic.AddCounter in turn, all against the _printerDevice set by the
 * constructor. Supplies are left to OkidataStatistics.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;

    public class Z005 : OkidataStatistics
    {
        public Z005(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter c = null;

            // General
            c = new Counter(CounterType.Total);
            // Total keeps the OIDGeneral value; unlike the categories below, it is not recomputed
            // as Mono + Color.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            c.Mono = c.Total;



            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", _printerDevice);

            // Mono stays equal to the whole count unless colour pages are reported. For example,
            // Total 500 with Color 0 keeps Mono at 500, while Color 120 makes Mono whatever .130.0
            // returns.
            if (c.Color > 0)
            {
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", _printerDevice);
            }

            Statistic.AddCounter(this._printerDevice, c);


            // Totais, Mono, Color


            c = new Counter(CounterType.PRINTED_COPIES);
            // In the next six categories, Color reads column .3 and Mono reads column .4 of the
            // .150.1 table at the same row suffix, and Total is their sum.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.4", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.4", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Impressões em um lado, Mono, Color 
            c = new Counter(CounterType.PRINTED_PAGES);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.3", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.3", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Impressões em frente e verso, Mono, Color
            c = new Counter(CounterType.DUPLEX_PAGES);
            // Row suffix 2 is used here; rows 2, 3, 4, 5, 9 and 14 from these categories are the
            // same suffixes that COPIED_PAGES sums below.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.2", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.2", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Números de copiados, Mono, Color
            c = new Counter(CounterType.SIMPLEX_COPIES);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.5", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.5", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // 2 Imprimiu, Mono, Color
            c = new Counter(CounterType.PRINTED_2_PAGES_PER_SHEET);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.9", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.9", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // 4 Imprimiu, Mono, Color
            c = new Counter(CounterType.PRINTED_4_UP);
            // Row 14 is the last suffix used by the per-category reads; it is also the last row
            // added into each COPIED_PAGES half.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.14", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.14", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Copias
            c = new Counter(CounterType.COPIED_PAGES);
            // COPIED_PAGES sums six rows for each half, over suffixes 2, 3, 4, 5, 9 and 14. Color
            // reads column .8; for example, six rows of 10 each give Color 60.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.2", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.3", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.4", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.5", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.9", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.14", _printerDevice);

            // Mono reads column .10 over the same six suffixes in the same order, so keep the two
            // lists in step when changing either.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.2", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.3", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.4", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.5", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.9", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.14", _printerDevice);
            // Total is the sum of the two twelve-read halves, not a separate device value.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
