/*
 * Records monochrome-only counters for a WorkCentre model. Every counter puts the same value in
 * Mono and Total and never assigns Color. The general, printed, copied, simplex, duplex and
 * scanned counts come from Xerox private SNMP OIDs across sub-units 1, 6 and 9, and supplies load
 * unchanged from the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre4150:XeroxStatistics
    {

        public XeroxWorkCentre4150(PrinterDevice pd)
        {
            _printerDevice = pd;

        }

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.TotalSides);
            // The chained assignment stores one SNMP read in both Total and Mono.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice); //09/08/18 inclusão de OIDGeneral para evitar atualização
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintedFaces);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopiedFaces);
                c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.6.20.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.SideSimplexCopy);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.9.20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.DuplexCopy);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.9.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScannedFaces);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);
            // Scanned faces add a sub-unit 1 counter and a sub-unit 6 counter, and Mono then
            // copies the sum. For example, 400 and 250 give 650 in both.
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.6.20.5", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);


        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

    }
}
