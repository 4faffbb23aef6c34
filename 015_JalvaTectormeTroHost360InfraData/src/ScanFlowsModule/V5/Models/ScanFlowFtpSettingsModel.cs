/*
 * FTP connection fields implementing IScanFlowFtpSettingsModel, returned as the items of
 * GetScanFlowFtpSettings. That call passes no converters when it deserializes these records.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models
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
