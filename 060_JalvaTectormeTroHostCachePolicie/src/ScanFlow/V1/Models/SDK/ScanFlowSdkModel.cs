/*
 * Identifies a scan flow by its numeric ID, its name and its group name.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models.SDK
{
    public class ScanFlowSdkModel
    {
        public int ScanFlowID { get; set; }
        public string Name { get; set; }
        public string ScanFlowGroupName { get; set; }
    }
}
