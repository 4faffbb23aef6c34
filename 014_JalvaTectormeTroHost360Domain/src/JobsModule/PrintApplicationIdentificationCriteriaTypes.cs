/*
 * Criterion kinds as bit flags, so 3 means Prefix together with Sufix.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.JobsModule
{
    [Flags]
    public enum PrintApplicationIdentificationCriteriaTypes
    {
        Prefix = 1,
        Sufix = 2,
        WildcardPattern = 4
    }
}
