namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface ISharePointDestinationProperties
    {
        int? SharePointConnectionID { get; set; }
        string Site { get; set; }
        string Library { get; set; }
        string ClientFolder { get; set; }
        bool Overwrite { get; set; }
    }
}
