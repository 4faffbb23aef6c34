/*
 * Maps UserPolicyMember as the policy-member subtype that refers to a single required User.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserPolicyMemberConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<UserPolicyMember>
    {
        public UserPolicyMemberConfiguration()
        {               

            this.Map(m =>
            {
                // Rows with PolicyMemberType equal to this value load as UserPolicyMember.
                m.Requires("PolicyMemberType").HasValue("UserPolicyMember");                
            });

            this.HasRequired(p => p.User).WithMany().HasForeignKey(p => p.UserID);
            // This column is separate from UserOnPrinter_UserID, which the user-on-printer member
            // type uses for its user.
            this.Property(p=>p.UserID).HasColumnName("UserID");
        }
    }
}
