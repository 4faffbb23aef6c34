/*
 * V4 membership row with the same shape as V1: scan flow, user and user group IDs plus a Removed
 * flag.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
{
    public class ScanFlowMemberModel : IMember
	{
		public int ID { get; set; }
		public int ScanFlowID { get; set; }
		public int UserID { get; set; }
		public int UserGroupID { get; set; }
		public bool Removed { get; set; }
	}
}
