/*
 * Uses the shared supply load for this model, then retypes InkCartridge supplies as Other and
 * blanks serials reported as "0". All other behaviour comes from LexmarkStatistics.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    internal class LexmarkMX910de : LexmarkStatistics
    {
        #region constructors
        public LexmarkMX910de(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }        
        #endregion

        #region methods
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var item in _printerDevice.SuppliesList)
            {
                if (item.Type == SupplyType.InkCartridge)
                {
                    item.Type = SupplyType.Other;
                }
                // A serial of "0" becomes empty, so such supplies show no serial.
                if (item.SerialNumber == "0")
                {
                    item.SerialNumber = string.Empty;
                }
            }
        }
        #endregion
    }
}
