/*
 * Holds one V5 membership row with the same shape as the V3 member model, but it implements the V5
 * IMember: scan flow ID, user ID, group ID and a Removed flag.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models
{
    public class ScanFlowMemberModel : IMember
    {
        #region IMember

        public int ID { get; set; }

        public int ScanFlowID { get; set; }

        public int UserID { get; set; }

        public int UserGroupID { get; set; }

        public bool Removed { get; set; }

        #endregion
    }
}
