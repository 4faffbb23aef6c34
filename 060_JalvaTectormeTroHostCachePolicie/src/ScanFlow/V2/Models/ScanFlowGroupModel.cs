/*
 * Named group of scan flows; the constructor creates an empty flow list so flows can be added
 * right away.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models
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
