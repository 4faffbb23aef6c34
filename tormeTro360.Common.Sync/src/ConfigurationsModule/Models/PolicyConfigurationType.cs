namespace tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models
{
    /// <summary>
    /// Whether print policies are on for the enterprise.
    /// </summary>
    public enum PolicyConfigurationType
    {
        Disabled = 0,
        Enabled = 1
    }
}
