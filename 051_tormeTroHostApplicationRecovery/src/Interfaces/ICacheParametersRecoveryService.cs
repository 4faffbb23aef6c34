using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery.Interfaces
{
    /// <summary>
    /// Cache e-mail parameters section of the backup.
    /// </summary>
    public interface ICacheParametersRecoveryService : IRecoveryActions<List<Parameter>>
    {
    }
}
