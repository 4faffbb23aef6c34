/*
 * Tunes the base Xerox results for one model. It runs the base supply and counter loaders, then
 * derives colorant names on the loaded supplies and clears the mono/color split of the Total6
 * counter.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxWorkCentre7525 : XeroxStatistics
    {
        public XeroxWorkCentre7525(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }
        #region Methods For WorkCentre 7525

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.TonerCartridge)
                {
                    // Toner colorant is the description without "Toner"; for example, "Cyan Toner"
                    // becomes "Cyan".
                    supply.ColorantValue = supply.Description.Replace("Toner", "").Trim();
                }
                if (supply.Type == SupplyType.Opc)
                {
                    // These checks are not chained, so a later match overwrites an earlier one; a
                    // text with both "r1" and "r4" ends as Yellow.
                    String reg = supply.Description.ToLower();
                    if (reg.Contains("r1"))
                        supply.ColorantValue = "Black";

                    if (reg.Contains("r2"))
                        supply.ColorantValue = "Cyan";

                    if (reg.Contains("r3"))
                        supply.ColorantValue = "Magenta";

                    if (reg.Contains("r4"))
                        supply.ColorantValue = "Yellow";
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            foreach (Counter counter in _printerDevice.CountersList)
            {
                // Only the first Total6 counter is changed, and its Total keeps the base value.
                if (counter.Type == CounterType.Total6)
                {
                    counter.Mono = counter.Color = 0;
                    return;
                }
            }
        }
        #endregion

    }
}
