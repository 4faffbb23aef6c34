namespace tormeTro360.Common.Sync.Domain.SaveTonerModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface ISaveTonerRuleManufacturerFilterMember
    {
        IManufacturerFilter Filter { get; set; }
        int ID { get; set; }
        int SaveTonerRuleID { get; set; }
        bool Removed { get; set; }
    }
}
