/*
 * Maps PolicyFilterRule to the PolicyFilterRules table. Each rule holds an operator and a
 * comparison value and may point to a next rule, so rules can form a chain.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PolicyFilterRuleConfiguration : EntityTypeConfiguration<PolicyFilterRule>
    {
        public PolicyFilterRuleConfiguration()
        {
            ToTable("PolicyFilterRules");
            HasKey(p => p.PolicyFilterRuleID).Property(p => p.PolicyFilterRuleID).HasColumnName("PolicyFilterRuleID");
            Property(p => p.Operator).HasColumnName("Operator");
            // ComparisonValue is capped at 4000 characters.
            Property(p => p.ComparisonValue).HasColumnName("ComparisonValue").HasMaxLength(4000);
            Property(p => p.NextFilterRuleOperator).HasColumnName("NextFilterRuleOperator");
            // A null NextFilterRuleID ends the chain. WithMany() lets several rules point to the
            // same next rule.
            HasOptional(p => p.NextFilterRule).WithMany().HasForeignKey(p => p.NextFilterRuleID);
            Property(p => p.NextFilterRuleID).HasColumnName("NextFilterRuleID");
        }
    }
}
