namespace tormeTro360.Common.Sync.Domain.ReleaserStorageQuotasModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IReleaserStorageQuota
    {
        bool Enabled { get; set; }
        long Value { get; set; }
    }
}
