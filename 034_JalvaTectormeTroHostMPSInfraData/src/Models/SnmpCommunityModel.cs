/*
 * One SNMP community for a print host, in a single flat shape that holds both the version 1/2 and
 * the version 3 fields.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class SnmpCommunityModel
    {
        public int PrintHostID { get; set; }
        public string SnmpName { get; set; }
        public int TimeoutValue { get; set; }
        public int RetriesNumber { get; set; }
        /// <summary>
        /// The version flag decides which group of fields the entry belongs to: the community
        /// strings or the version 3 user, context and encryption fields. The command types split
        /// these groups into separate classes.
        /// </summary>
        public bool IsSNMPVersion3 { get; set; }
        public string ReadingCommunity { get; set; }
        public string WritingCommunity { get; set; }
        public string SnmpUser { get; set; }
        public string SnmpPass { get; set; }
        public string SnmpContext { get; set; }
        public string Encryption { get; set; }
        public string Authentication { get; set; }
        public string SnmpEncryptionPass { get; set; }
   }
}
