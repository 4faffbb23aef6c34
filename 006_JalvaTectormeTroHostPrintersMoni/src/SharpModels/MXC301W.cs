/*
 * Model class that fixes duplex as true, delegates counters to a new SharpDefaultEngine, and
 * forwards supplies to the base implementation. Fax, colour, copier and scan flags and firmware
 * come from SharpStatistics.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{    
    class MXC301W : SharpStatistics
    {
        public MXC301W(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            SharpDefaultEngine engine = new SharpDefaultEngine(_printerDevice);
            engine.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }
    }
}
