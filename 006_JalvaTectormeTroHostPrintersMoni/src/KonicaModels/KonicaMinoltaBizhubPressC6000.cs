/*
 * Describes one Konica press model whose counters come from the KonicaColor engine instead of the
 * default engine, followed by a color-sent counter equal to total sent minus black-and-white.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class KonicaMinoltaBizhubPressC6000 : KonicaStatistics
    {
        public KonicaMinoltaBizhubPressC6000(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var kColor = new KonicaColor(_printerDevice);
            kColor.LoadCountersList();

            // Any exception while looking up the two counters or adding the new one is swallowed,
            // so on failure the counters already loaded by KonicaColor stay in place.
            try
            {
                var totalSent =
                    _printerDevice.CountersList
                        .Find(x => x.Type == CounterType.TotalSent).Total;

                var blackAndWhite =
                    _printerDevice.CountersList
                        .Find(x => x.Type == CounterType.BlackAndWhite).Total;

                var projectsPrintedTotal = totalSent - blackAndWhite;

                var c1 = new Counter(CounterType.ColorSent)
                {
                    Total = projectsPrintedTotal,
                    Color = projectsPrintedTotal
                };
                Statistic.AddCounter(_printerDevice, c1);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
