/*
 * Holds one string key and one string value for a scan flow tag.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
{
    public class TagModel : ITag
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
