using System.Collections.Generic;

namespace tormeTro360.Common.Sync.Domain.JobsModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPrintApplication
    {
        int ID { get; set; }
        string Name { get; set; }
        IEnumerable<IPrintApplicationIdentificationCriteria> IdentificationCriterias { get; set; }
    }
}
