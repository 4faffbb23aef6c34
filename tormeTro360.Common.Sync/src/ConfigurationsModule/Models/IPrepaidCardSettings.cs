using tormeTro360.Common.Sync.Domain.JobsModule.Models;

namespace tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPrepaidCardSettings
    {
        bool Enabled { get; set; }
        PurposeType Purpose { get; set; }
    }
}
