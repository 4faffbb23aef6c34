/*
 * Maps PolicyMember to the PolicyMembers table, with a required policy link on PolicyID and a
 * PrimaryKeyDC column.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PolicyMemberConfiguration : EntityTypeConfiguration<PolicyMember>
    {
        public PolicyMemberConfiguration()
        {
            ToTable("PolicyMembers");
            HasKey(p => p.PolicyMemberID).Property(p => p.PolicyMemberID).HasColumnName("PolicyMemberID");
            // Deleting a policy deletes its members.
            HasRequired(p => p.Policy).WithMany().HasForeignKey(p => p.PolicyID).WillCascadeOnDelete();
            Property(p => p.PolicyID).HasColumnName("PolicyID");

            Property(p => p.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");

            // PolicyPrimaryKeyDC is not stored. Only the member's own PrimaryKeyDC gets a column.
            Ignore(p => p.PolicyPrimaryKeyDC);
        }
    }
}
