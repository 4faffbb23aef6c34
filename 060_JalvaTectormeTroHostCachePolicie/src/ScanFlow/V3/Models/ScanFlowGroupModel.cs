/*
 * Holds one named group of scan flows. The constructor gives every group an empty flow list that
 * callers can append to.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models
{
    public class ScanFlowGroupModel
    {
        public string GroupName { get; set; }
        public List<ScanFlowModel> ScanFlows { get; set; }

        public ScanFlowGroupModel()
        {
            ScanFlows = new List<ScanFlowModel>();
        }
    }
}
