/*
 * Reads counters through a KonicaMono on the same device and loads supplies through the base
 * class. It then turns around the remaining level of every supply whose description lacks "toner".
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class Bizhub283 : KonicaStatistics
    {
        public Bizhub283(Host.Business.PrinterDevice printerDevice)
        {

            _printerDevice = printerDevice;
        }
        public override void LoadCountersList()
        {
            (new KonicaMono(_printerDevice)).LoadCountersList();
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {

                if (!s.Description.ToLower().Contains("toner"))
                {
                    // For example, 30 becomes 70; toner entries keep the value the base class
                    // loaded.
                    s.StatusRemain = 100 - s.StatusRemain;
                }
            }
        }
    }
}
