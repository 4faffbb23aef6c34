using System.Collections.Generic;

namespace tormeTro360.Common.Sync.Domain.PrintersModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPrinterGroup
    {
        int ID { get; set; }
        string Name { get; set; }
        bool IsDefault { get; set; }
        IMultifunctionalDeviceCost DefaultCost { get; set; }
        IEnumerable<IPaperSizeCost> PaperSizeCosts { get; set; }
    }
}
