/*
 * Statistics collector for another HP color model, with fixed capability flags. Counters come
 * unchanged from the FutureSmart defaults, and supplies come from the same defaults followed by a
 * type remapping. Every result is written into the PrinterDevice given to the constructor.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Discovery;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetM653 : HPStatistics
    {
        public HPColorLaserJetM653(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// After the default supply load, three types are remapped; no target type is also a
        /// source, so each supply changes at most once.
        /// </summary>
        public override void LoadSuppliesList()
        {
            (new HPFutureSmartDefault(_printerDevice)).LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                if (item.Type == SupplyType.Stapler)
                    item.Type = SupplyType.MaintenanceKit;

                if (item.Type == SupplyType.Toner)
                    item.Type = SupplyType.PrintCartridges;

                if (item.Type == SupplyType.TonnerCleaner)
                    item.Type = SupplyType.BlackPrintCartridge;
            }
        }

        public override void LoadCountersList()
        {
            (new HPFutureSmartDefault(_printerDevice)).LoadCountersList();
        }
    }
}
