using System.Collections.Generic;

namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPolicy
    {
        int ID { get; set; }
        string Name { get; set; }
        bool Enabled { get; set; }
        string Message { get; set; }
        PolicyJobType TargetJobType { get; set; }
        PolicyPurposeTypes PurposeType { get; set; }
        IEnumerable<IPolicyBehavior> Behaviors { get; set; }
        bool ApplicableToAllJobs { get; set; }
        IEnumerable<IPolicyFilter> Filters { get; set; }
        bool ApplicableToAllUsers { get; set; }
    }
}
