/*
 * Maps total-pages filter rules as a subtype of the policy filter rule hierarchy, selected by the
 * PolicyFilterRuleType value TotalPagesPolicyFilterRule.
 */
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class TotalPagesPolicyFilterRuleConfiguration : EntityTypeConfiguration<TotalPagesPolicyFilterRule>
    {
        public TotalPagesPolicyFilterRuleConfiguration()
        {
            this.Map<TotalPagesPolicyFilterRule>(m =>
            {
                m.Requires("PolicyFilterRuleType").HasValue("TotalPagesPolicyFilterRule");
            });
            // MinValue and MaxValue are left out of the model, so they are never persisted and the
            // entity itself must fill them.
            this.Ignore(p => p.MinValue);
            this.Ignore(p => p.MaxValue);
        }
    }
}
