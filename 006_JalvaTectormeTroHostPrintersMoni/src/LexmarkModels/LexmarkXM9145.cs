/*
 * Reports this model as not color, with copier, duplex, fax and scan set, and post-processes the
 * supplies produced by the inherited loader. Counter loading only passes through to the inherited
 * loader.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;

    public class LexmarkXM9145 : LexmarkStatistics
    {
        public LexmarkXM9145(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var item in _printerDevice.SuppliesList)
            {
                // A serial of "0" is treated as absent and blanked.
                if (item.SerialNumber == "0")
                    item.SerialNumber = "";

                // Every supply still Unclassified gets a type: MaintanceKit when its lowercased
                // description contains kit, otherwise AdfKit. No supply leaves this loop
                // Unclassified.
                if (item.Type == SupplyType.Unclassified)
                {
                    if (item.Description.ToLower().Contains("kit"))
                    {
                        item.Type = SupplyType.MaintanceKit;
                    }

                    else item.Type = SupplyType.AdfKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
    }
}
