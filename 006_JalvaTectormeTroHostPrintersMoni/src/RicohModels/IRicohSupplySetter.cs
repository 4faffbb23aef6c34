using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Models whose supply levels are corrected from the Ricoh toner table after the standard
    /// reading.
    /// </summary>
    public interface IRicohSupplySetter
    {
        void SetSupply(PrinterDevice printerDevice, List<Supply> supplies, List<RicohToner> toners);
    }
}
