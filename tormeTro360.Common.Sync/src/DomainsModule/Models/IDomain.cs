namespace tormeTro360.Common.Sync.Domain.DomainsModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IDomain
    {
        int ID { get; set; }
        string Name { get; set; }
        DomainType Type { get; set; }
        bool IsDefault { get; set; }
    }
}
