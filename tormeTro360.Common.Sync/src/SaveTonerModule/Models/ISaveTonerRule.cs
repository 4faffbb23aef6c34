namespace tormeTro360.Common.Sync.Domain.SaveTonerModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface ISaveTonerRule
    {
        int ID { get; set; }
        string Name { get; set; }
        bool UseSavingPercentage { get; set; }
        int SavingPercentage { get; set; }
        SaveTonerRuleMemberTypes MemberType { get; set; }
    }
}
