/*
 * Links a policy to a user, a printer, a user group or a printer group by ID, and carries a
 * Removed flag. GetPolicyMembers returns only the rows updated after the given sync time.
 */
using tormeTro360.Common.Sync.Domain.PoliciesModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PoliciesModule.Models
{
    public class PolicyMemberModel : IPolicyMember
    {
        public int ID { get; set; }

        public int PolicyID { get; set; }

        public int UserID { get; set; }

        public int PrinterID { get; set; }

        public int UserGroupID { get; set; }

        public int PrinterGroupID { get; set; }

        public bool Removed { get; set; }
        
    }
}
