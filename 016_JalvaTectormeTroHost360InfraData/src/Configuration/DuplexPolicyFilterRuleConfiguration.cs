namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    using System.Data.Entity.ModelConfiguration;
    using Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

    /// <summary>
    /// Configuração para o mapeamento de entidade DuplexPolicyFilterRule com o Modelo Relacional
    /// </summary>
    public class DuplexPolicyFilterRuleConfiguration : EntityTypeConfiguration<DuplexPolicyFilterRule>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public DuplexPolicyFilterRuleConfiguration()
        {
            // Rows with PolicyFilterRuleType "DuplexPolicyFilterRule" load as this type. The
            // string must stay unchanged for existing rows to be read back.
            Map(m => m.Requires("PolicyFilterRuleType").HasValue("DuplexPolicyFilterRule"));
        }
    }
}
