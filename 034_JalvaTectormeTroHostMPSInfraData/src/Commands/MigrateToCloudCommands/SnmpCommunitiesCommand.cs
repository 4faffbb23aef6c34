/*
 * Splits SNMP communities into two lists: one for version 1/2 entries and one for version 3
 * entries, each with its own field set.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class SnmpCommunitiesCommand
    {
        public List<SnmpCommunitiesV1AndV2Command> SnmpCommunitiesV1AndV2 { get; set; }
        public List<SnmpCommunitiesV3Command> SnmpCommunitiesV3 { get; set; }
    }
}
