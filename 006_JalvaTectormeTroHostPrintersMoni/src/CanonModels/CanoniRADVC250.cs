/*
 * A color copier model with all five capability flags set to true. Counters and supplies both come
 * from one CanonDefaultEngine2 created in the constructor.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanoniRADVC250 : CanonStatistics
    {
        CanonDefaultEngine2 defaultEngine;

        public CanoniRADVC250(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // Created after _printerDevice is assigned, so the engine works on the same device,
            // and one instance serves every later load.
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

        public override void LoadCountersList()
        {
            defaultEngine.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // Supplies come from the engine instead of the base class, so base.LoadSuppliesList is
            // never run here.
            defaultEngine.LoadSuppliesList();
        }

    }
}
