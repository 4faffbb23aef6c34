/*
 * Hands supply and counter loading to LexmarkDefaultModel on the same device, with no scan pass.
 * Afterwards, any supply whose lowercased description contains imaging unit is retyped as
 * ImagingUnit.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    public class LexmarkXM1246 : LexmarkStatistics
    {
        public LexmarkXM1246(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            new LexmarkDefaultModel(_printerDevice).LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("imaging unit"))
                {
                    s.Type = SupplyType.ImagingUnit;
                }
            }
        }

        public override void LoadCountersList()
        {
            new LexmarkDefaultModel(_printerDevice).LoadCountersList();
        }
    }
}
