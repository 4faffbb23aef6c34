/*
 * Kinds of conversion policy, Mono = 1 and Duplex = 2. The value 0 names neither.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    public enum ConversionPolicyType
    {
        Mono = 1,
        Duplex = 2
    }
}
