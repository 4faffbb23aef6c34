/*
 * V4 integration settings: the V1 enabled flag, batch path and tags plus an integration type, an
 * FTP folder path and an FTP setting ID that may be null.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
{
    public class IntegrationBehaviorModel : IIntegrationBehavior
	{
		public bool Enabled { get; set; }
		public string BatchDestinationPath { get; set; }
		public IEnumerable<ITag> Tags { get; set; }
		public IntegrationType IntegrationType { get; set; }
		public string FtpFolderPath { get; set; }
        public int? FtpSettingID { get; set; }
    }
}
