/*
 * Fixed capabilities, inherited counters with Mono zeroed on Total counters, and supplies taken
 * from the HL5340D loader, then filtered on description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    internal class DCP8085DN : BrotherStatistics
    {
        public DCP8085DN(Host.Business.PrinterDevice printerDevice)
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

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            foreach (Counter counter in _printerDevice.CountersList)
            {
                // After the base loader has filled CountersList, every Total-type counter gets
                // Mono 0; other types keep what the base set.
                if (counter.Type == CounterType.Total) counter.Mono = 0;
            }
        }

        public override void LoadSuppliesList()
        {
            // Runs HL5340D's supply loader on this same device object, then filters whatever
            // SuppliesList holds afterwards.
            HL5340D l5340D = new HL5340D(_printerDevice);
            l5340D.LoadSuppliesList();

            // Removals go to a copy, because removing from the collection being enumerated would
            // break the foreach.
            List<Supply> supplies = new List<Supply>(_printerDevice.SuppliesList);

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Matches " unit" with its leading space after lower-casing, so "Drum Unit" is
                // dropped but a description that starts with "Unit" is kept.
                if (supply.Description.ToLower().Contains(" unit"))
                {
                    supplies.Remove(supply);
                }
            }

            _printerDevice.SuppliesList = supplies;
        }

        #endregion Methods
    }
}
