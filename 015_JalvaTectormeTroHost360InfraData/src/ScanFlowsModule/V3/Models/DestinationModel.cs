/*
 * Holds where a V3 scan flow sends its output: destination kind, a default folder, an FTP folder
 * and connection, and a nested integration behaviour, which is deserialized through the
 * IntegrationBehaviorModel converter.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models
{
    public class DestinationModel : IDestination
    {
        #region IDestination

        public DestinationType Destination { get; set; }

        public string DefaultFolderPath { get; set; }

        public IIntegrationBehavior IntegrationBehavior { get; set; }

        public string FtpFolderPath { get; set; }

        public int? FtpConnectionID { get; set; }

        #endregion
    }
}
