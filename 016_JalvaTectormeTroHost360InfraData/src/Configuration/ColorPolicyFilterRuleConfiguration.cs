using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    /// <summary>
    /// Configuração do mapeamento da Entidade ColorPolicyFilterRule com o Modelo Relacional
    /// </summary>
    public class ColorPolicyFilterRuleConfiguration : EntityTypeConfiguration<ColorPolicyFilterRule>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ColorPolicyFilterRuleConfiguration()
        {
            // Rows whose PolicyFilterRuleType is "ColorPolicyFilterRule" load as this type.
            // Changing the string orphans rows already saved. Color is ignored and not persisted.
            Map(m => m.Requires("PolicyFilterRuleType").HasValue("ColorPolicyFilterRule"));
            Ignore(p => p.Color);
        }
    }
}
