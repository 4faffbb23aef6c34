using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery.Interfaces
{
    /// <summary>
    /// Host database parameters section of the backup.
    /// </summary>
    public interface IHostParametersRecoveryService : IRecoveryActions<List<Parameter>>
    {
    }
}
