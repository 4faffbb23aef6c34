/*
 * Destination of one flow as sent to the client, with enum destination types carried as integers
 * alongside folder, FTP path and integration options.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models
{
    public class ScanFlowDestinationModel
    {
        public int DestinationType { get; set; }
        public string DefaultFolderPath { get; set; }
        public string FtpFolderPath { get; set; }
        public ScanFlowIntegrationBehaviorModel IntegrationBehavior { get; set; }
    }
}
