/*
 * Describes another monochrome HP multifunction model, with fixed capability flags, a two-part
 * firmware string, the default HP counters and Spanish-language supply retyping. LoadSuppliesList
 * needs the base class to fill SuppliesList first, then adjusts colorant, type and part number for
 * each entry in a single pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetMFPE72535 : HPStatistics
    {
        public HPLaserJetMFPE72535(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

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

        public override string GetFirmwareVersion()
        {
            try
            {
                // ToString is applied to each SNMP response before hexToString here. Each part
                // still loses its first two characters, and any failure returns an empty string.
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2)
                       + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Only entries marked 'NoApply' are re-examined. Those whose description mentions
                // black in English, Spanish or Portuguese become 'black'; the rest keep 'NoApply'.
                if (supply.ColorantValue.Equals("NoApply"))
                {
                    if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                    {
                        supply.ColorantValue = "black";
                    }
                    else
                    {
                        supply.ColorantValue = "NoApply";
                    }
                }
                if (supply.Description.ToLower().Contains("rodillos de trans"))
                {
                    supply.Type = SupplyType.InkAcquisitionUnit;
                }
                if (supply.Description.ToLower().Contains("kit de fusor"))
                {
                    supply.Type = SupplyType.FuserKit;
                }
                if (supply.Description.ToLower().Contains("unidad de recogida"))
                {
                    supply.Type = SupplyType.WASTE_TONER_BOTTLE;
                }
                // 'rodillos de trans' also contains 'rodillo', so the InkAcquisitionUnit check
                // stops transfer rollers from being turned into Maintenance here.
                if (supply.Description.ToLower().Contains("rodillo") && supply.Type != SupplyType.InkAcquisitionUnit)
                {
                    supply.Type = SupplyType.Maintenance;
                }
                // Every supply except the fuser kit gets its part number from
                // GetPartNumberFromDescription applied to its description.
                if (!supply.Description.ToLower().Contains("kit de fusor"))
                {
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }
            }
        }

        public override void LoadCountersList()
        {
            new HPDefaultModel(_printerDevice).LoadCountersList();
        }
    }
}
