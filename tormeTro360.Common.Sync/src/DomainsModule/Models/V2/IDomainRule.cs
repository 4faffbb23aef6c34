namespace tormeTro360.Common.Sync.Domain.DomainsModule.Models.V2
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IDomainRule
    {
        int ID { get; set; }
        string Rule { get; set; }
        int Priority { get; set; }
        int DomainID { get; set; }
        string DomainName { get; set; }
    }
}
