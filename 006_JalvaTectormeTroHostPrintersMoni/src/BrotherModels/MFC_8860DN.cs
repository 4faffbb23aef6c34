/*
 * Reports fixed capabilities for a mono model and tidies the base class's supply list.
 * Descriptions containing "tn" or "dr" become the generic names "Toner" and "Drum".
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class MFC_8860DN : BrotherStatistics
    {
        public MFC_8860DN(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// The base class fills SuppliesList first, and this loop then rewrites descriptions in
        /// place. PartNumber is assigned and then set to "", so each matched supply ends with an
        /// empty PartNumber.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                if (supply.Description.ToString().ToLower().Contains("tn"))
                {
                    supply.PartNumber = supply.Description;
                    supply.Description = "Toner";
                    supply.PartNumber = "";
                }

                // Runs after the toner rename, so a description containing both "tn" and "dr"
                // becomes "Toner" first and no longer matches here.
                if (supply.Description.ToLower().Contains("dr"))
                {
                    supply.PartNumber = supply.Description;
                    supply.Description = "Drum";
                    supply.PartNumber = "";
                }
            }
        }
    }
}
