/*
 * Describes one Konica press model that uses the default engine's counters plus a derived
 * color-sent counter, e.g. total sent 3000 and black-and-white 1800 give 1200 as both Total and
 * Color.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class KonicaMinoltaBizhubPressC70hc : KonicaStatistics
    {
        public KonicaMinoltaBizhubPressC70hc(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var engine = new KonicaDefaultEngine(_printerDevice);
            engine.LoadCountersList();

            // The try block swallows any exception, so a missing TotalSent or BlackAndWhite
            // counter skips the color-sent step while the engine's counters stay loaded.
            try
            {
                var total = _printerDevice.CountersList
                .Find(x => x.Type == CounterType.TotalSent).Total;

                var totalPaginas = _printerDevice.CountersList
                    .Find(x => x.Type == CounterType.BlackAndWhite).Total;

                var impressoesTotal = total - totalPaginas;

                var c1 = new Counter(CounterType.ColorSent)
                {
                    Total = impressoesTotal,
                    Color = impressoesTotal
                };
                Statistic.AddCounter(_printerDevice, c1);

            }catch(System.Exception){
                
            }

             
        }
    }
}
