/*
 * One SNMP version 1/2 community: name, timeout, retry count, and read and write community
 * strings.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class SnmpCommunitiesV1AndV2Command
    {
        public string SnmpName { get; set; }
        public int TimeoutValue { get; set; }
        public int RetriesNumber { get; set; }
        public string ReadingCommunity { get; set; }
        public string WritingCommunity { get; set; }
    }
}
