/*
 * Registers PrintQualityPolicyFilterRule as a subtype that shares its base rule type's table and
 * is told apart by a discriminator column.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PrintQualityPolicyFilterRuleConfiguration : EntityTypeConfiguration<PrintQualityPolicyFilterRule>
    {
        public PrintQualityPolicyFilterRuleConfiguration()
        {
            Map(m =>
            {
                // Each sibling rule type needs a distinct string here. Rows written with this
                // value load back as PrintQualityPolicyFilterRule.
                m.Requires("PolicyFilterRuleType").HasValue("PrintQualityPolicyFilterRule");
            });
        }
    }
}
