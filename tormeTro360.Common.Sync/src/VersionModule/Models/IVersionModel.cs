using System.Collections.Generic;

namespace tormeTro360.Common.Sync.Domain.VersionModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IVersionModel
    {
        IList<string> Versions { get; set; }
    }
}
