/*
 * A plain pair of key and value strings, with no validation or serialization settings.
 */
using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models
{
    public class ScanFlowTagModel
    {
        public string Key { get; set; }
        public string Value { get; set; }

    }
}
