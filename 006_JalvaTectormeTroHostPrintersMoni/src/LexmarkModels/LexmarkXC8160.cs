/*
 * Loads supplies through the inherited loader and retypes them by lowercased description:
 * developer becomes PrintHeads and photoconductor becomes ImagingUnit. The later check wins when
 * both words appear.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;

    internal class LexmarkXC8160 : LexmarkStatistics
    {
        /// <summary>
        /// Stores the device that the inherited loaders read and fill.
        /// </summary>
        public LexmarkXC8160(PrinterDevice prinderDevice)
        {
            _printerDevice = prinderDevice;
        }


        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var item in _printerDevice.SuppliesList)
            {

                if (item.Description.ToLower().Contains("developer"))
                {
                    item.Type = SupplyType.PrintHeads;
                }

                if (item.Description.ToLower().Contains("photoconductor"))
                {
                    item.Type = SupplyType.ImagingUnit;
                }
            }
        }
    }
}
