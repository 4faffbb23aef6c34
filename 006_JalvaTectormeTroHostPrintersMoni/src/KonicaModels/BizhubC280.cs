/*
 * Adjusts the inherited supply and counter loading for one device. LoadSuppliesList lets the base
 * class run first and then flips the percentage of the wear-type supplies. LoadCountersList hands
 * the same device to a KonicaColor loader.
 */
using System;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    using Business = JalvaTec.tormeTro.Host.Business;

    public class BizhubC280 : KonicaStatistics
    {
        public BizhubC280(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // This call must come before the loop, because the inversion below works on the values
            // the base call leaves in SuppliesList.
            base.LoadSuppliesList();
            foreach (Business.Supplies.Supply a in _printerDevice.SuppliesList)
            {

                if (a.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.suppliesTypeTonerCollectorUsed |
                    a.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.suppliesTypeOpticalPhotoConductor
                    | a.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.suppliesTypeDeveloperUnit | a.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.suppliesTypeFuserOilWick
                    | a.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.suppliesTypeFuser)
                {
                    // For these five supply types the value becomes 100 minus itself, so 30
                    // becomes 70. A result outside 0..100 is replaced by -2: 150 gives -50 and -5
                    // gives 105, and both become -2.
                    a.StatusRemain = 100 - a.StatusRemain;
                    if (a.StatusRemain > 100 || a.StatusRemain < 0)
                        a.StatusRemain = -2;
                }
            }
        }

        public override void LoadCountersList()
        {
            var cloader = new KonicaColor(_printerDevice);
            cloader.LoadCountersList();
        }
    }
}
