/*
 * Top-level V1 scan flow returned by GetScanFlows; its interface-typed ScanProperties, Steps and
 * Destination are built from the model classes registered with the deserializer.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1.Models
{
	public class ScanFlowModel : IScanFlow
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public string ScanFlowGroupName { get; set; }
		public IScanProperties ScanProperties { get; set; }
		public IEnumerable<IStep> Steps { get; set; }
		public IDestination Destination { get; set; }
		public bool ApplicableToAll { get; set; }
	}
}
