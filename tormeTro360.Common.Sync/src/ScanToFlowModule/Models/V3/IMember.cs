namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IMember
    {
        int ID { get; set; }
        int ScanFlowID { get; set; }
        int UserID { get; set; }
        int UserGroupID { get; set; }
        bool Removed { get; set; }
    }
}
