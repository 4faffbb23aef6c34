/*
 * Loads the default engine's counters for the device, then re-types every ScannedMonochromeLarge
 * counter as Scans in place.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class KonicaMinoltaBizhubC227 : KonicaStatistics
    {
        #region Public Constructors

        public KonicaMinoltaBizhubC227(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion Public Constructors

        #region Public Methods

        public override void LoadCountersList()
        {
            new KonicaDefaultEngine(_printerDevice).LoadCountersList();

            // Only the Type property changes, so enumerating the live list directly is allowed
            // here; no counter is added or removed.
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.ScannedMonochromeLarge)
                {
                    counter.Type = CounterType.Scans;
                }
            }
        }

        #endregion Public Methods
    }
}
