using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    /// <summary>
    /// Color model reader with fixed capabilities. It sets MaxCapacity to -2.
    /// </summary>
    public class IRADVC350 : CanonStatistics
    {
        public IRADVC350(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }


        /// <summary>
        /// These overrides return constants, so a unit with optional features turned off is still
        /// reported as having them.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Every supply gets MaxCapacity -2 after the base lookup, so the level the base reported is
            // kept.
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
            }
        }
        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }
    }
}
