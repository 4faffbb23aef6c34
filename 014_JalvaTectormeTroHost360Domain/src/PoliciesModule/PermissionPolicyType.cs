/*
 * Permission outcomes from Allow to Deny, numbered 1 to 4.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    public enum PermissionPolicyType
    {
        Allow = 1,
        Notify = 2,
        Alert = 3,
        Deny = 4
    }
}
