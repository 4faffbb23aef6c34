/*
 * Holds one key/value pair in the Tags list of a V3 integration behaviour.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models
{
    public class TagModel : ITag
    {
        #region ITag

        public string Key { get; set; }

        public string Value { get; set; }
        #endregion
    }
}
