/*
 * Bit flags, so 3 means both Private and Corporative.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    [Flags]
    public enum PolicyBillingTargets
    {
        Private = 1, 
        Corporative = 2
    }
}
