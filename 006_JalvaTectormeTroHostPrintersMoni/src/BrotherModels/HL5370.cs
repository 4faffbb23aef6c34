using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Supply transform of the HL-5250DN, 5280DW, 5350DN and 5370DW: their Printer MIB gives no
    /// level for some parts, so a supply with an unknown level (below 0) takes the level and
    /// status of the maintenance-string supply of the same type.
    /// </summary>
    public class HL5370 : IBrotherSupplyTransform
    {
        public List<Supply> Transform(List<Supply> hexSupplies, List<Supply> supplies)
        {
            foreach (Supply supply in supplies)
            {
                if (supply.Level >= 0)
                    continue;

                Supply hex = hexSupplies.Find(s => s.Type == supply.Type);
                if (hex != null)
                {
                    supply.Level = hex.Level;
                    supply.StatusRemain = hex.StatusRemain;
                }
            }

            return supplies;
        }
    }
}
