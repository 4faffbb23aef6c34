/*
 * Holds one V3 membership row that links a scan flow to a user ID and a user group ID.
 * GetScanFlowMembers pages these in, with Removed kept as the server sends it.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models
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
