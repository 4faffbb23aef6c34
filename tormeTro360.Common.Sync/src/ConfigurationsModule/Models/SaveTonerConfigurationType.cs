namespace tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models
{
    /// <summary>
    /// Whether toner saving is on for the enterprise.
    /// </summary>
    public enum SaveTonerConfigurationType
    {
        Disabled = 0,
        Enabled = 1
    }
}
