using System.Collections.Generic;

namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IScanFlow
    {
        int ID { get; set; }
        string Name { get; set; }
        string ScanFlowGroupName { get; set; }
        IScanProperties ScanProperties { get; set; }
        IEnumerable<IStep> Steps { get; set; }
        IDestination Destination { get; set; }
        bool ApplicableToAll { get; set; }
    }
}
