namespace tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models
{
    /// <summary>
    /// Whether scan flows are on for the enterprise.
    /// </summary>
    public enum ScanFlowConfigurationType
    {
        Disabled = 0,
        Enabled = 1
    }
}
