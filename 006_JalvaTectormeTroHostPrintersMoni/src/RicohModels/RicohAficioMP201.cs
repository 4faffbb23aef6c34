/*
 * Loads the inherited Ricoh counters and supplies unchanged, except that the Image and PrintFax
 * counters get their Total recomputed from their own Mono and Color parts.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    internal class RicohAficioMP201 : RicohStatistics
    {
        public RicohAficioMP201(tormeTro.Host.Business.PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (tormeTro.Host.Business.Counters.Counter c in _printerDevice.CountersList)
            {
                if (c.Type == tormeTro.Host.Business.Counters.CounterType.Image)
                {
                    // This replaces any device-reported Total. For example, Mono 40 and Color 10
                    // give 50.
                    c.Total = c.Mono + c.Color;
                }
                if (c.Type == tormeTro.Host.Business.Counters.CounterType.PrintFax)
                {
                    c.Total = c.Mono + c.Color;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
