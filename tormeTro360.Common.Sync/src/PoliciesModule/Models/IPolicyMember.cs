namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPolicyMember
    {
        int ID { get; set; }
        int PolicyID { get; set; }
        int UserID { get; set; }
        int PrinterID { get; set; }
        int UserGroupID { get; set; }
        int PrinterGroupID { get; set; }
        bool Removed { get; set; }
    }
}
