namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IDestination
    {
        DestinationType Destination { get; set; }
        string DefaultFolderPath { get; set; }
        IIntegrationBehavior IntegrationBehavior { get; set; }
        string FtpFolderPath { get; set; }
        int? FtpConnectionID { get; set; }
        ISharePointDestinationProperties SharePointDestinationProperties { get; set; }
    }
}
