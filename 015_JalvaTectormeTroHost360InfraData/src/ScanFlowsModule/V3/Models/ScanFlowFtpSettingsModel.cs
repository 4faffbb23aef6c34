/*
 * Holds one FTP server record returned by GetScanFlowFtpSettings: ID, address, port, encryption
 * mode, domain and credentials, plus an anonymous-user flag. Every property is a plain value or an
 * enum, so it is deserialized without converters.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models
{
    public class ScanFlowFtpSettingsModel : IScanFlowFtpSettingsModel
    {
        #region IScanFlowFtpSettingsModel

        public int ID { get; set; }

        public string Address { get; set; }

        public int Port { get; set; }

        public ScanFlowFtpEncryptionMode EncryptionMode { get; set; }

        public bool UseAnonymousUser { get; set; }

        public string Domain { get; set; }

        public string User { get; set; }

        public string Password { get; set; }
        #endregion
    }
}
