/*
 * API versions as combinable bit flags; for example, v1 | v3 is 5. None is 0.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.VersionsModule
{
    [Flags]
    public enum ApiVersion
    {
        None = 0,
        v1 = 1,
        v2 = 2,
        v3 = 4,
        v4 = 8,
        v5 = 16
    }
}
