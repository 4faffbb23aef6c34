using JalvaTec.tormeTro.Host.Business;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery.Interfaces
{
    /// <summary>
    /// HTTP credentials section of the backup.
    /// </summary>
    public interface IHttpCredentialsRecoveryService : IRecoveryActions<List<HttpCredential>>
    {
    }
}
