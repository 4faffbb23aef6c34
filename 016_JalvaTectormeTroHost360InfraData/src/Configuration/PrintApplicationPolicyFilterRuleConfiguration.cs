/*
 * Registers PrintApplicationPolicyFilterRule as a subtype that shares its base rule type's table
 * and is told apart by a discriminator column.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PrintApplicationPolicyFilterRuleConfiguration : EntityTypeConfiguration<PrintApplicationPolicyFilterRule>
    {
        public PrintApplicationPolicyFilterRuleConfiguration()
        {
            Map(m =>
            {
                // Only rows whose PolicyFilterRuleType holds exactly this string load as this
                // type. Renaming the string orphans existing rows.
                m.Requires("PolicyFilterRuleType").HasValue("PrintApplicationPolicyFilterRule");
            });
        }
    }
}
