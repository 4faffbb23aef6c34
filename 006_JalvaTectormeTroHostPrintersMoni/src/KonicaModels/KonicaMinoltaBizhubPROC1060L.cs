/*
 * Describes one Konica production model whose counters come from the shared default engine, minus
 * its large-format counter, plus a color-sent counter derived from total sent and black-and-white.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class KonicaMinoltaBizhubProC1060l : KonicaStatistics
    {
        public KonicaMinoltaBizhubProC1060l(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var kDef = new KonicaDefaultEngine(_printerDevice);
            kDef.LoadCountersList();

            // Only the first LargeFormat counter is removed; the break leaves the foreach right
            // after Remove, so enumeration never resumes over the changed list.
            foreach (var item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.LargeFormat)
                {
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }
            var total = _printerDevice.CountersList
               .Find(x => x.Type == CounterType.TotalSent).Total;

            var totalPaginas = _printerDevice.CountersList
                .Find(x => x.Type == CounterType.BlackAndWhite).Total;

            // For example, a total of 9000 and black-and-white of 6500 give 2500 for both Total
            // and Color of the new counter; both counters must already exist after the engine
            // runs.
            var impressoesTotal = total - totalPaginas;

            var c1 = new Counter(CounterType.ColorSent)
            {
                Total = impressoesTotal,
                Color = impressoesTotal
            };
            Statistic.AddCounter(_printerDevice, c1);
        }
    }
}
