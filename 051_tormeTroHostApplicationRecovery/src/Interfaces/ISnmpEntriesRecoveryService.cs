using JalvaTec.tormeTro.Host.Business;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery.Interfaces
{
    /// <summary>
    /// SNMP entries section of the backup.
    /// </summary>
    public interface ISnmpEntriesRecoveryService : IRecoveryActions<List<SnmpEntry>>
    {
    }
}
