/*
 * Reports fixed capabilities (copier, fax, duplex and scan, but not colour) and keeps the
 * inherited counters. Supplies are loaded through the base class and then have their descriptions
 * renamed.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Models;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class DCP8065DN : BrotherStatistics
    {
        public DCP8065DN(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region Methods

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
            // This runs after base.LoadSuppliesList has filled SuppliesList. Only Description
            // changes, so no entries are added or removed.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The test is case-sensitive and checks "TN" first, so a description containing
                // both becomes "Toner"; one containing neither stays unchanged.
                if (supply.Description.Contains("TN"))
                {
                    supply.Description = "Toner";
                }
                else if (supply.Description.Contains("DR"))
                {
                    supply.Description = "Drum";
                }
            }
        }
        #endregion Methods
    }
}
