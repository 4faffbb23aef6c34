/*
 * Bit-flag destinations that combine, so DefaultFolder | Email equals 5.
 */
using System;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Commands.Enums
{
    [Flags]
    public enum DestinationType
    {
        DefaultFolder = 1,
        UserFolder = 2,
        Email = 4
    }
}
