using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    /// <summary>
    /// Configuração do mapeamento de entidade DayOfWeekPolicyFilterRule com o Modelo Relacional
    /// </summary>
    public class DayOfWeekPolicyFilterRuleConfiguration : EntityTypeConfiguration<DayOfWeekPolicyFilterRule>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public DayOfWeekPolicyFilterRuleConfiguration()
        {
            // This kind is told apart by PolicyFilterRuleType "DayOfWeekPolicyFilterRule". MinDay
            // and MaxDay are ignored, so the database never stores them and they come back at
            // their default values.
            Map(m => m.Requires("PolicyFilterRuleType").HasValue("DayOfWeekPolicyFilterRule"));
            Ignore(p => p.MaxDay);
            Ignore(p => p.MinDay);
        }
    }
}
