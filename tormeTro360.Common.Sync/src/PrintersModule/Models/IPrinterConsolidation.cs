using System.Collections.Generic;

namespace tormeTro360.Common.Sync.Domain.PrintersModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPrinterConsolidation
    {
        int MainPrinterID { get; set; }
        IEnumerable<int> ConsolidatedPrinterIDs { get; set; }
    }
}
