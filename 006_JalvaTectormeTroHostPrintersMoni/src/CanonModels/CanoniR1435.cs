/*
 * A copier model with mono, duplex, fax, scan and copy flags fixed. Both counters and supplies are
 * handed to one CanonDefaultEngine2 created in the constructor for the same device.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanoniR1435 : CanonStatistics
    {
        /// <summary>
        /// Held for the object's lifetime, so repeated loads reuse this one engine instance and
        /// whatever state it keeps.
        /// </summary>
        CanonDefaultEngine2 defaultEngine;

        public CanoniR1435(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // Created after _printerDevice is set, so the engine receives the same device object
            // this class writes to.
            defaultEngine = new CanonDefaultEngine2(_printerDevice);
        }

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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadCountersList()
        {
            defaultEngine.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // Supplies come from the engine instead of base.LoadSuppliesList.
            defaultEngine.LoadSuppliesList();
        }
    }
}
