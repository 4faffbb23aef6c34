/*
 * Maps PaperSizePolicyFilterRule as an inherited rule type stored alongside its base rules.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class PaperSizePolicyFilterRuleConfiguration : EntityTypeConfiguration<PaperSizePolicyFilterRule>
    {
        public PaperSizePolicyFilterRuleConfiguration()
        {
            Map(m =>
            {
                // Rows whose PolicyFilterRuleType column holds exactly this string load as this
                // type.
                m.Requires("PolicyFilterRuleType").HasValue("PaperSizePolicyFilterRule");
            });
        }
    }
}
