namespace tormeTro360.Common.Sync.Domain.JobsModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPrintApplicationIdentificationCriteria
    {
        PrintApplicationIdentificationCriteriaTypes Type { get; set; }
        bool RemoveTextFromJobTitle { get; set; }
        string Text { get; set; }
    }
}
