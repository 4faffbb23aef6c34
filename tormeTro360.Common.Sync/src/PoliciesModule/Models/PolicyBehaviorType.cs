namespace tormeTro360.Common.Sync.Domain.PoliciesModule.Models
{
    /// <summary>
    /// One behaviour of a policy; the first behaviour decides the kind of policy (permission, security or conversion).
    /// </summary>
    public enum PolicyBehaviorType
    {
        Deny = 1,
        Retain = 2,
        Release = 3,
        Query = 4,
        Notify = 5,
        PrintStampLogon = 6,
        ConvertToGrayscale = 7,
        NotifyConvertToGrayscale = 8,
        ConvertToTransparency = 9,
        NotifyConvertToTransparency = 10
    }
}
