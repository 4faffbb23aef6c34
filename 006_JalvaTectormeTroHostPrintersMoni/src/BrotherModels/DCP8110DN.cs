/*
 * Keeps the inherited capabilities and zeroes Mono on Total counters after the base counter load.
 * Supplies come from the HL5340D loader, minus unit and toner/ink entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Models;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class DCP8110DN : BrotherStatistics
    {
        #region Methods

        public DCP8110DN(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Total)
                {
                    counter.Mono = 0;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            HL5340D l5340D = new HL5340D(_printerDevice);
            l5340D.LoadSuppliesList();

            // Both filters remove from a copy while enumerating the original. An item matched by
            // both is removed once, and the second Remove just returns false.
            List<Supply> supplies = new List<Supply>(_printerDevice.SuppliesList);

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // " unit" needs its leading space to match, so a description beginning with "unit"
                // is kept.
                if (supply.Description.ToLower().Contains(" unit"))
                {
                    supplies.Remove(supply);
                }
            }

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // IndexOf > -1 is a substring test on the lower-cased description, so "Toner/Ink"
                // in any letter case is dropped.
                if (supply.Description.ToLower().IndexOf("toner/ink") > -1)
                {
                    supplies.Remove(supply);
                }
            }

            _printerDevice.SuppliesList = supplies;
        }

        #endregion Methods
    }
}
