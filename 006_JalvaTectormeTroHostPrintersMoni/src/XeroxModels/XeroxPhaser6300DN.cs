/*
 * Reads three page counters from one printer over SNMP and records each one through
 * Statistic.AddCounter for the device given to the constructor; supply loading is left to the base
 * class.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser6300DN : XeroxStatistics //Xerox Phaser 6300DN
    {
        public XeroxPhaser6300DN(PrinterDevice pd)
            : base()
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            // --- Total de Páginas ---
            Counter totalCounter = new Counter(CounterType.PagesPrinted);
            // The page total uses an explicit OID here rather than the inherited OIDGeneral.
            totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", _printerDevice);//Xerox Phaser 6300
            Statistic.AddCounter(_printerDevice, totalCounter);

            // --- Total de Impressões ---
            totalCounter = new Counter(CounterType.BlackPrinted);
            totalCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", _printerDevice);
            totalCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.33", _printerDevice);
            // Total is the sum of the two reads: Mono 400 and Color 100 give 500.
            totalCounter.Total = totalCounter.Mono + totalCounter.Color;
            Statistic.AddCounter(_printerDevice, totalCounter);

            // --- Total de Impressões no sistema CMYK ---
            totalCounter = new Counter(CounterType.ColorPrinted);
            // One read is stored in both Mono and Total, and Color stays as the new Counter holds
            // it.
            totalCounter.Mono = totalCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.16", _printerDevice);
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
