/*
 * Adjusts the default counters and supplies of the PrinterDevice given to the constructor.
 * LoadCountersList starts from the default engine's counters, removes three counter types and adds
 * a full-colour count derived from two of the counters that remain. LoadSuppliesList re-labels
 * drum cartridges after the base supply load.
 */
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class KonicaMinoltaAccurioPrintC2060L : KonicaStatistics
    {
        #region Public Constructors

        public KonicaMinoltaAccurioPrintC2060L(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        #endregion Public Constructors

        #region Public Methods

        public override void LoadCountersList()
        {
            new KonicaDefaultEngine(this._printerDevice).LoadCountersList();

            // The loop walks a copy so matching counters can be removed from the live
            // CountersList; removing from a List while enumerating that same List throws.
            foreach (JalvaTec.tormeTro.Host.Business.Counters.Counter counter in new List<Counter>(_printerDevice.CountersList))
            {
                if (counter.Type == CounterType.Scans || counter.Type == CounterType.Copies ||
                    counter.Type == CounterType.FaxReceived)
                {
                    _printerDevice.CountersList.Remove(counter);
                }
            }

            var totalCounter = _printerDevice.CountersList.Find(x => x.Type == CounterType.TotalCount);
            var printedCounter = _printerDevice.CountersList.Find(x => x.Type == CounterType.Printed);

            // Full-colour pages are total minus printed: 10000 − 7000 gives 3000, which is stored
            // as both Total and Color.
            int total = totalCounter.Total - printedCounter.Total; 
            var counterTotal = new Counter(CounterType.PrintedFullColor) { Total = total, Color = total };
            Statistic.AddCounter(_printerDevice, counterTotal);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The check ignores case. A drum whose ColorantValue is cyan and whose description
                // lacks "detail" becomes Unspecified with the description "Primary Unit cyan".
                if (supply.Type == SupplyType.DrumCartridge && !supply.Description.ToLower().Contains("detail"))
                {
                    supply.Description = "Primary Unit " + supply.ColorantValue;
                    supply.Type = SupplyType.Unspecified;
                }
            }
        }
        #endregion Public Methods
    }
}
