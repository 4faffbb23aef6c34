/*
 * Holds one key/value pair of strings used as an XML tag.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models
{
    public class ScanFlowTagModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
