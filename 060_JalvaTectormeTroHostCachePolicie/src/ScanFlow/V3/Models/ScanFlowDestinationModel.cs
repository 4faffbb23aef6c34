/*
 * Describes where a scanned flow's output goes: a destination type code, folder paths for default,
 * FTP and SharePoint targets, and integration settings.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models
{
    public class ScanFlowDestinationModel
    {
        public int DestinationType { get; set; }
        public string DefaultFolderPath { get; set; }
        public string FtpFolderPath { get; set; }
        public string SharePointFolderPath { get; set; }
        public ScanFlowIntegrationBehaviorModel IntegrationBehavior { get; set; }
    }
}
