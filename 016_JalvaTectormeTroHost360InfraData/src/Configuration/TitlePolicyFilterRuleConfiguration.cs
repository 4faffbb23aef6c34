/*
 * Maps title filter rules into the policy filter rule hierarchy with no columns of their own, so
 * only the discriminator sets them apart.
 */
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class TitlePolicyFilterRuleConfiguration : EntityTypeConfiguration<TitlePolicyFilterRule>
    {
        public TitlePolicyFilterRuleConfiguration()
        {
            // EF materializes a row as this type when its PolicyFilterRuleType is
            // TitlePolicyFilterRule.
            this.Map<TitlePolicyFilterRule>(m =>
            {
                m.Requires("PolicyFilterRuleType").HasValue("TitlePolicyFilterRule");
            });
        }
    }
}
