/*
 * Holds the root V3 scan flow returned by GetScanFlows: ID, name, group name, scan properties,
 * steps, destination and an ApplicableToAll flag. Its nested members are interface-typed, so it
 * cannot be deserialized without the concrete-type converters that GetScanFlows passes.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models
{
    public class ScanFlowModel : IScanFlow
    {
        #region IScanFlow

        public int ID { get; set; }

        public string Name { get; set; }

        public string ScanFlowGroupName { get; set; }

        public IScanProperties ScanProperties { get; set; }

        public IEnumerable<IStep> Steps { get; set; }

        public IDestination Destination { get; set; }

        public bool ApplicableToAll { get; set; }

        #endregion
    }
}
