/*
 * Top-level V4 scan flow with the same fields as V1, but its interface-typed members resolve to
 * the V4 model classes registered in GetScanFlows.
 */
using System.Collections.Generic;
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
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
