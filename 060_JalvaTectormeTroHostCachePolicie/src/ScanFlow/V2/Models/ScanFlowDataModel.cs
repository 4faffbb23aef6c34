/*
 * Top-level result of GetScanFlows: shared-folder settings plus scan flow groups, with the group
 * list created empty by the constructor rather than left null.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models
{
    public class ScanFlowDataModel
    {
        public ScanFlowSettingsModel ScanFlowSettings { get; set; }
        public List<ScanFlowGroupModel> ScanFlowGroupModels { get; set; }

        public ScanFlowDataModel()
        {
            ScanFlowGroupModels = new List<ScanFlowGroupModel>();
        }
    }
}
