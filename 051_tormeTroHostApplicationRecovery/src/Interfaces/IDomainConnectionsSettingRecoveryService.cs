using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery.Interfaces
{
    /// <summary>
    /// Domain connections section of the backup.
    /// </summary>
    public interface IDomainConnectionsSettingRecoveryService : IRecoveryActions<List<DomainConnectionSettings>>
    {
    }
}
