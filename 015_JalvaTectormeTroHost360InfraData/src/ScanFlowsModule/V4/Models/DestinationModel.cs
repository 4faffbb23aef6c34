/*
 * V4 destination model: on top of the V1 fields it carries an FTP folder path, an FTP connection
 * ID that may be null, and SharePoint destination properties.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
{
    public class DestinationModel : IDestination
	{
		public DestinationType Destination { get; set; }
		public string DefaultFolderPath { get; set; }
		public IIntegrationBehavior IntegrationBehavior { get; set; }
		public string FtpFolderPath { get; set; }
        public int? FtpConnectionID { get; set; }
        public ISharePointDestinationProperties SharePointDestinationProperties { get; set; }
    }
}
