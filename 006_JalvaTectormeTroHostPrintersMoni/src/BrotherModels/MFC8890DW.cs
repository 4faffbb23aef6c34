/*
 * Sets this model's capability flags to fixed values instead of querying the device. Its supply
 * list is the HL5340D loader's list minus every entry whose description contains unit.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class MFC8890DW : BrotherStatistics
    {
        public MFC8890DW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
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

        public override void LoadSuppliesList()
        {
            new HL5340D(_printerDevice).LoadSuppliesList();
                        
            // Removals go to a copy, so the original list can be enumerated without changing under
            // foreach, and every match is dropped rather than just the first. The copy then
            // replaces the device's list.
            List<Supply> supplyList = new List<Supply>(_printerDevice.SuppliesList);

            foreach (Supply sup in _printerDevice.SuppliesList)
            {                
                if (sup.Description.ToLower().IndexOf("unit") > -1)
                {
                    supplyList.Remove(sup);
                }
            }

            _printerDevice.SuppliesList = supplyList;
            
        }
    }
}
