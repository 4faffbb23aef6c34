/*
 * Gives where a flow's output goes: a destination type as an int, a default folder path, and the
 * XML integration settings.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models
{
    public class ScanFlowDestinationModel
    {
        public int DestinationType { get; set; }
        public string DefaultFolderPath { get; set; }
        public ScanFlowIntegrationBehaviorModel IntegrationBehavior { get; set; }
    }
}
