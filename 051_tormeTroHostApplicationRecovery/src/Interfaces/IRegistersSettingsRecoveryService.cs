/*
 * Adds the installed product version, which RecoveryManager writes out alongside the exported
 * register settings.
 */
using JalvaTec.tormeTro.Host.Domain.RecoveryModule;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery.Interfaces
{
    public interface IRegistersSettingsRecoveryService : IRecoveryActions<List<RegisterSettingsRecovery>>
    {
        string ProductVersion { get; }
    }
}
