using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh SP 4100N: read as any Ricoh model, with the toner levels taken from the Ricoh toner
    /// table.
    /// </summary>
    public class RicohSP4100N : RicohDefaultModel, IRicohSupplySetter
    {
        public RicohSP4100N(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }

        public void SetSupply(PrinterDevice printerDevice, List<Supply> supplies, List<RicohToner> toners)
        {
            new RicohTonerLevelEvent().SetSupply(printerDevice, supplies, toners);
        }
    }
}
