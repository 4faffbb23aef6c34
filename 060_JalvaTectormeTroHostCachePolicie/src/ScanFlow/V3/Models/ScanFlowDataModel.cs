/*
 * Holds the whole scan-flow response: global settings plus the list of flow groups. The
 * constructor starts the group list empty rather than null.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models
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
