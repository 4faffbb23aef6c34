/*
 * FTP connection record returned by GetScanFlowFtpSettings, with address, port, encryption mode,
 * anonymous-user flag, domain and credentials; having no interface-typed members, it deserializes
 * without a type list.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
{
    public class ScanFlowFtpSettingsModel : IScanFlowFtpSettingsModel
    {
        public int ID { get; set; }
        public string Address { get; set; }
        public int Port { get; set; }
        public ScanFlowFtpEncryptionMode EncryptionMode { get; set; }
        public bool UseAnonymousUser { get; set; }
        public string Domain { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }
}
