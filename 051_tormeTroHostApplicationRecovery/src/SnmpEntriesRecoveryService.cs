/*
 * Exports all SNMP entries through SnmpEntry's static lookup. Import calls SafeSave on each entry
 * in the order received, with no shared transaction.
 */
using JalvaTec.tormeTro.Host.Business;
using tormeTro.Host.Application.Recovery.Interfaces;
using System.Collections.Generic;

namespace tormeTro.Host.Application.Recovery
{
    public class SnmpEntriesRecoveryService : ISnmpEntriesRecoveryService
    {
        public List<SnmpEntry> Export() => SnmpEntry.GetAllEntries();

        public void Import(List<SnmpEntry> snmpEntries)
        {
            foreach (var snmpEntry in snmpEntries)
            {
                snmpEntry.SafeSave();
            }
        }
    }
}
