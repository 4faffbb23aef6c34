using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Joins the supplies decoded from the Brother maintenance string with the Printer MIB
    /// supplies, for models whose Printer MIB levels are incomplete.
    /// </summary>
    public interface IBrotherSupplyTransform
    {
        List<Supply> Transform(List<Supply> hexSupplies, List<Supply> supplies);
    }
}
