/*
 * Holds the root scan flow for the V5 contract. It has the same members as the V3 model, but its
 * nested properties are typed against the V5 interfaces, so their values must be V5
 * implementations.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models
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
