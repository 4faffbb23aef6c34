/*
 * Reads six page counters from one printer over SNMP and files each one with Statistic.AddCounter
 * against the device given to the constructor; supply loading is left entirely to the base class.
 * Most counters are filled from direct reads, while two of them combine two reads each.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser6180MFP_D : XeroxStatistics
    {
        public XeroxPhaser6180MFP_D(PrinterDevice pd)
            : base()
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            // --- Total de páginas ---
            Counter totalCounter = new Counter(CounterType.PagesPrinted);
            // OIDGeneral is inherited, and the value read goes straight into Total.
            totalCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            // --- Contador impressões brancas ---
            totalCounter = new Counter(CounterType.BlackPrinted);
            // Mono and Color come from two separate reads, and Total is their sum: 800 and 200
            // give 1000.
            totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);
            totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.29", _printerDevice);
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;
            Statistic.AddCounter(_printerDevice, totalCounter);

            // Copied pages follow the same Mono + Color = Total pattern using a different OID
            // branch.
            totalCounter = new Counter(CounterType.CopiedPages);
            totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);
            totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.25", _printerDevice);
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;
            Statistic.AddCounter(_printerDevice, totalCounter);

            // --- Contador Transparências Brancas---
            totalCounter = new Counter(CounterType.BlackTransparencies);
            // The transparency counters fill only Total, leaving Mono and Color as the new Counter
            // holds them.
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            // --- Contador Transparências Coloridas---
            totalCounter = new Counter(CounterType.ColorTransparencies);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            // --- Contador páginas digitalizadas ---
            totalCounter = new Counter(CounterType.ScannedPages);
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.11", _printerDevice);
            // Scanned pages add two reads into a single Total, so 50 and 30 give 80.
            totalCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);
        }



        public override void LoadSuppliesList()
        {
            // There is no model-specific supply handling; the base implementation does all the
            // work.
            base.LoadSuppliesList();
        }
    }
}
