/*
 * Plain settable model that the scan-flow deserializer builds wherever an IDestination is expected
 * in a V1 scan flow.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1.Models
{
    public class DestinationModel : IDestination
	{
		public DestinationTypes Destination { get; set; }
		public string DefaultFolderPath { get; set; }
		public IIntegrationBehavior IntegrationBehavior { get; set; }
	}
}
