namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPolicyBehavior
    {
        PolicyBehaviorType Type { get; set; }
        string Value { get; set; }
    }
}
