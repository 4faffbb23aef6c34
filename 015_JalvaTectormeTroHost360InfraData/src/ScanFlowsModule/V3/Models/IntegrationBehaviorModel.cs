/*
 * Holds the integration settings inside a V3 destination: an enabled flag, integration type, batch
 * path, tags and an optional FTP folder and setting ID. GetScanFlows turns it and its tags into
 * concrete models through registered converters.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models
{
    public class IntegrationBehaviorModel : IIntegrationBehavior
    {
        #region IIntegrationBehavior

        public bool Enabled { get; set; }

        public string BatchDestinationPath { get; set; }

        public IEnumerable<ITag> Tags { get; set; }

        public IntegrationType IntegrationType { get; set; }

        public string FtpFolderPath { get; set; }

        public int? FtpSettingID { get; set; }

        #endregion
    }
}
