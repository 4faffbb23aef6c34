/*
 * One SNMP version 3 entry. It has the same name, timeout and retry fields as the version 1/2
 * command, but replaces the community strings with user, password, context, encryption,
 * authentication and encryption-password fields.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class SnmpCommunitiesV3Command
    {
        public string SnmpName { get; set; }
        public int TimeoutValue { get; set; }
        public int RetriesNumber { get; set; }
        public string SnmpUser { get; set; }
        public string SnmpPass { get; set; }
        public string SnmpContext { get; set; }
        public string Encryption { get; set; }
        public string Authentication { get; set; }
        public string SnmpEncryptionPass { get; set; }
    }
}
