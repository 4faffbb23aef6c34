/*
 * Top-level object that GetScanFlows serializes to JSON: the shared scan settings plus the list of
 * flow groups.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models
{
    public class ScanFlowDataModel
    {
        public ScanFlowSettingsModel ScanFlowSettings { get; set; }
        public List<ScanFlowGroupModel> ScanFlowGroupModels { get; set; }

        public ScanFlowDataModel()
        {
            // The group list starts empty, so ScanFlowsManager can call AddRange on it without a
            // null check.
            this.ScanFlowGroupModels = new List<ScanFlowGroupModel>();
        }
    }
}
