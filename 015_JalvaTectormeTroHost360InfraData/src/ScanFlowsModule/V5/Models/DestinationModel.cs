/*
 * Plain data holder implementing IDestination. GetScanFlows passes a
 * ConcreteTypeConverter<DestinationModel> to JsonHelper.Deserialize when it reads scan flows,
 * alongside a converter for the nested IntegrationBehaviorModel.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models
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
