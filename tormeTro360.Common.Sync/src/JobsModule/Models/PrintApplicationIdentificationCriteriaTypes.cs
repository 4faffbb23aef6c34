namespace tormeTro360.Common.Sync.Domain.JobsModule.Models
{
    /// <summary>
    /// How a print application is recognised in a job title; the numbers are those of the host's PrintApplicationIdentificationCriteriaTypes (prefix, suffix, wildcard pattern), which the host casts to.
    /// </summary>
    [System.Flags]
    public enum PrintApplicationIdentificationCriteriaTypes
    {
        CHECK_BEGINNING_OF_TEXT = 1,
        CHECK_ENDING_OF_TEXT = 2,
        BY_TEXT = 4
    }
}
