/*
 * Sets this model's capabilities to fixed values instead of querying them: each Get override sets
 * one flag on the stored device to true. Counter loading is delegated to a new SharpDefaultEngine
 * built on the same device, and supplies loading uses the base class.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    public class MX2610 : SharpStatistics
    {
        public MX2610(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void GetIsCopier()
        {
            // Sets the flag directly, without any SNMP query.
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void LoadCountersList()
        {
            // A fresh engine is created on each call and shares only the device object with this
            // class.
            new SharpDefaultEngine(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
