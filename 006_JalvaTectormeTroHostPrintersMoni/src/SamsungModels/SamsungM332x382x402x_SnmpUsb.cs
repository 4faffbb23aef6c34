/*
 * Reports the statistics of one printer model. The capability overrides set fixed flags. Supplies
 * come from the base loader and are then retyped item by item. Counters come from a separate
 * SamsungDefaultEngine built on the same PrinterDevice, which every override reads and writes.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    public class SamsungM332x382x402x_SnmpUsb : SamsungStatistics
    {
        public SamsungM332x382x402x_SnmpUsb(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        /// <summary>
        /// These flags are fixed, not queried from the device; of the five overrides, only duplex
        /// is set to true.
        /// </summary>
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
            _printerDevice.IsColor = false;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }
        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Removes the first six characters of the reply, then 21 characters from index 9
                // of what is left. A 40-character reply keeps characters 6–14 and 36–39; a reply
                // shorter than 36 characters makes Remove throw.
                if (item.ColorantValue.ToLower() == "black" && item.Type == SupplyType.Toner)
                    /**Pega a numeração de peça na impressora*/
                    item.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString().Remove(0, 6).Remove(9, 21);
                if (item.Description.ToLower().Contains("fuser"))
                {
                    item.Type = SupplyType.FuserUnit;
                    item.ColorantValue = "NoApply";
                }
                // This check must run before the Other fallback below; otherwise a transfer roller
                // reported as Other would become a Drum.
                if (item.Description.ToLower().Contains("transfer roller") && item.Type == SupplyType.Other)
                {
                    item.Type = SupplyType.TransferKit;
                    item.ColorantValue = "NoApply";
                }
                if (item.Type == SupplyType.Other)
                {
                    item.Type = SupplyType.Drum;
                    item.ColorantValue = "NoApply";
                }
            }
        }
        public override void LoadCountersList()
        {
            SamsungDefaultEngine samsungEngine = new SamsungDefaultEngine(_printerDevice);
            samsungEngine.LoadCountersList();
        }
    }
}
