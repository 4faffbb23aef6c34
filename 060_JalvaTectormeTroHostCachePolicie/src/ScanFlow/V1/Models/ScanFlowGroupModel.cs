/*
 * Collects the scan flows that share one group name.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models
{
    public class ScanFlowGroupModel
    {
        public string GroupName { get; set; }
        public List<ScanFlowModel> ScanFlows { get; set; }

        public ScanFlowGroupModel()
        {
            // The flow list starts empty, so callers can call Add at once, and a group with no
            // flows reports Any() as false.
            this.ScanFlows = new List<ScanFlowModel>();
        }
    }
}
