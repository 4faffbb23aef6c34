namespace tormeTro360.Common.Sync.Domain.JobsModule.Models
{
    /// <summary>
    /// Whom a job is charged to; same names and numbers as the host's PurposeType.
    /// </summary>
    public enum PurposeType
    {
        Corporative = 1,
        Private = 2
    }
}
