/*
 * Maps Policy to the Policies table. Each policy carries its name, message, flags and targets, a
 * required job filter, and a collection of members that each require a policy.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PolicyConfiguration : EntityTypeConfiguration<Policy>
    {
        public PolicyConfiguration()
        {
            ToTable("Policies");
            HasKey(p => p.PolicyID).Property(p => p.PolicyID).HasColumnName("PolicyID");
            
            Property(p => p.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
            
            // Name and Message are each capped at 4000 characters.
            Property(p => p.Name).HasColumnName("Name").HasMaxLength(4000);
            Property(p => p.Message).HasColumnName("Message").HasMaxLength(4000);
            Property(p => p.ApplicableToAllUsers).HasColumnName("ApplicableToAllUsers");
            Property(p => p.TargetJobType).HasColumnName("TargetJobType");
            Property(p => p.Enabled).HasColumnName("Enabled");
            Property(p => p.BillingTarget).HasColumnName("BillingTarget");
            
            // Every policy must point to a job filter through JobFilterID. The filter has no
            // collection back to its policies.
            HasRequired(p => p.JobFilter).WithMany().HasForeignKey(p => p.JobFilterID);
            Property(p => p.JobFilterID).HasColumnName("JobFilterID");

            // PolicyMemberConfiguration maps the same link from the member side, using PolicyID as
            // the foreign key and cascading deletes.
            HasMany(p => p.Members).WithRequired(p => p.Policy);
        }
    }
}
