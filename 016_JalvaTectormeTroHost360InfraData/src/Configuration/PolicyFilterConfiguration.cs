/*
 * Maps PolicyFilter to the PolicyFilters table, holding an ApplyToAllJobs flag and an optional
 * link to a filter rule.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PolicyFilterConfiguration : EntityTypeConfiguration<PolicyFilter>
    {
        public PolicyFilterConfiguration()
        {
            ToTable("PolicyFilters");
            HasKey(p => p.PolicyFilterID).Property(p => p.PolicyFilterID).HasColumnName("PolicyFilterID");
            Property(p => p.ApplyToAllJobs).HasColumnName("ApplyToAllJobs");
            // A filter may have no rule, in which case PolicyFilterRuleID is null. WithMany() lets
            // many filters share one rule.
            HasOptional(p => p.Rule).WithMany().HasForeignKey(p => p.PolicyFilterRuleID);
            Property(p => p.PolicyFilterRuleID).HasColumnName("PolicyFilterRuleID");
        } 
    }
}
