/*
 * Binds a device to SamsungStatistics without changes: the constructor only stores the device, and
 * both supply and counter loading defer to the base versions.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    public class SamsungDefaultModel : SamsungStatistics
    {
        public SamsungDefaultModel(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

    }
}
