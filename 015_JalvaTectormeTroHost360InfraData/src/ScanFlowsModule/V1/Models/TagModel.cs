/*
 * Key and value string pair used as the concrete type for integration behavior tags.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1.Models
{
    public class TagModel : ITag
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
