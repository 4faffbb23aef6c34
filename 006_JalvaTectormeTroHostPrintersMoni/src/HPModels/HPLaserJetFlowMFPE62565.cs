/*
 * Sets fixed flags for one HP monochrome model with copy, fax, scan and duplex, and takes its
 * counters from HPFutureSmartDefault. Supplies are then post-processed. Maintenance kits become
 * fuser kits, Other becomes Cleaner, and part numbers come from the last word of each description.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetFlowMFPE62565 : HPStatistics
    {
        public HPLaserJetFlowMFPE62565(PrinterDevice pd) { this._printerDevice = pd; }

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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply sup in this._printerDevice.SuppliesList)
            {
                if (sup.Type == SupplyType.MaintenanceKit)
                {
                    sup.Type = SupplyType.FuserKit;
                }

                if (sup.Type == SupplyType.Other)
                {
                    sup.Type = SupplyType.Cleaner;
                }
                // The part number is the text after the last space. A token of up to nine
                // characters is stored unless it contains "none", in which case the existing
                // PartNumber is left as it is. Longer tokens clear it. "Toner Cartridge 12AB"
                // gives "12AB".
                try
                {
                    int indexHP = sup.Description.LastIndexOf(" ");
                    int lengthHP = sup.Description.Length - indexHP;

                    string PartNumber = sup.Description.Substring(indexHP, lengthHP).Trim();

                    if (PartNumber.Length <= 9)
                    {
                        if (!PartNumber.ToLower().Contains("none"))
                        {
                            sup.PartNumber = PartNumber;
                        }
                    }
                    else
                    {
                        sup.PartNumber = "";
                    }
                }
                catch
                {
                    // A description with no space makes Substring start at -1 and throw, and a
                    // null description also throws. Both cases end here with an empty part number.
                    sup.PartNumber = "";
                }

            }
        }

        public override void LoadCountersList()
        {
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
        }

    }
}
