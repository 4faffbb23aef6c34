/*
 * Maps time-of-day filter rules as a subtype in the policy filter rule hierarchy, selected by the
 * PolicyFilterRuleType discriminator.
 */
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class TimeOfDayPolicyFilterRuleConfiguration : EntityTypeConfiguration<TimeOfDayPolicyFilterRule>
    {
        public TimeOfDayPolicyFilterRuleConfiguration()
        {
            this.Map<TimeOfDayPolicyFilterRule>(m =>
            {
                m.Requires("PolicyFilterRuleType").HasValue("TimeOfDayPolicyFilterRule");
            });
            // MinTime and MaxTime get no columns, so EF never saves or loads them and the entity
            // itself must produce their values.
            this.Ignore(p => p.MinTime);
            this.Ignore(p => p.MaxTime);
        }
    }
}
