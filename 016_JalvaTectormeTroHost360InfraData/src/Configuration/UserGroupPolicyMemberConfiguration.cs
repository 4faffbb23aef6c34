/*
 * Maps UserGroupPolicyMember as one subtype of a policy-member hierarchy told apart by a
 * discriminator column, holding a required link to a UserGroup.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserGroupPolicyMemberConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<UserGroupPolicyMember>
    {
        public UserGroupPolicyMemberConfiguration()
        {               

            this.Map(m =>
            {
                // Rows whose PolicyMemberType column holds this value load as
                // UserGroupPolicyMember, and EF writes the value when inserting one.
                m.Requires("PolicyMemberType").HasValue("UserGroupPolicyMember");                
            });

            this.HasRequired(p => p.UserGroup).WithMany().HasForeignKey(p => p.UserGroupID);
            this.Property(p=>p.UserGroupID).HasColumnName("UserGroupID");
        }
    }
}
