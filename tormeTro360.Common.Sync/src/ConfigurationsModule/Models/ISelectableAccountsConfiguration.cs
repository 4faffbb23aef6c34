namespace tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface ISelectableAccountsConfiguration
    {
        bool Enabled { get; set; }
        bool ForceAccountSelection { get; set; }
    }
}
