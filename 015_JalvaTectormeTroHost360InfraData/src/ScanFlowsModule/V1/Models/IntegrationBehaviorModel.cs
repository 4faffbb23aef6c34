/*
 * V1 integration settings of a destination: an enabled flag, a batch destination path and tags,
 * which deserialize as TagModel instances.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1.Models
{
    public class IntegrationBehaviorModel : IIntegrationBehavior
	{
		public bool Enabled { get; set; }
		public string BatchDestinationPath { get; set; }
		public IEnumerable<ITag> Tags { get; set; }
	}
}
