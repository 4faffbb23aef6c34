using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// On these models the standard level of a toner only tells whether it is low, while the
    /// Ricoh toner table gives its percentage. Each supply takes the level of the toner read for
    /// the same row; values below 0 (the "unknown" and "some left" codes) are left alone.
    /// </summary>
    public class RicohTonerLevelEvent : IRicohSupplySetter
    {
        public void SetSupply(PrinterDevice printerDevice, List<Supply> supplies, List<RicohToner> toners)
        {
            for (int i = 0; i < supplies.Count && i < toners.Count; i++)
            {
                if (toners[i].Level < 0)
                    continue;

                supplies[i].Level = toners[i].Level;
                supplies[i].StatusRemain = toners[i].Level;
            }
        }
    }
}
