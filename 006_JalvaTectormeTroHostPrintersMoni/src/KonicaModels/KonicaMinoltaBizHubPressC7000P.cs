/*
 * Collects statistics for one Konica press model by running the shared default engine's counters,
 * then adding a color-sent counter derived from two of them; supplies come from the base class
 * unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class KonicaMinoltaBizHubPressC7000P : KonicaStatistics
    {
        public KonicaMinoltaBizHubPressC7000P(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var engine = new KonicaDefaultEngine(_printerDevice);
            engine.LoadCountersList();

            var totalSent =
                _printerDevice.CountersList.Find(x => x.Type == CounterType.TotalSent)
                    .Total;

            var blackAndWhite =
                _printerDevice.CountersList.Find(x => x.Type == CounterType.BlackAndWhite)
                    .Total;

            // Color-sent is whatever total sent has beyond black-and-white, e.g. 1200 sent and 800
            // black-and-white give 400 for both Total and Color; the engine must already have
            // added both counters.
            var projectsPrintedTotal = totalSent - blackAndWhite;

            var c1 = new Counter(CounterType.ColorSent)
            {
                Total = projectsPrintedTotal,
                Color = projectsPrintedTotal
            };
            Statistic.AddCounter(_printerDevice, c1);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
