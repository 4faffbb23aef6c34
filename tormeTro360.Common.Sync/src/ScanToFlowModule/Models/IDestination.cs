namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IDestination
    {
        DestinationTypes Destination { get; set; }
        string DefaultFolderPath { get; set; }
        IIntegrationBehavior IntegrationBehavior { get; set; }
    }
}
