namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    using System.Data.Entity.ModelConfiguration;
    using Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

    /// <summary>
    /// Configuração do mapeamento de entidade CostPolicyFilterRule com o modelo relacional
    /// </summary>
    public class CostPolicyFilterRuleConfiguration : EntityTypeConfiguration<CostPolicyFilterRule>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public CostPolicyFilterRuleConfiguration()
        {
            // This kind is told apart by PolicyFilterRuleType "CostPolicyFilterRule". MinValue and
            // MaxValue are not persisted, so they are lost after a reload.
            Map(m => m.Requires("PolicyFilterRuleType").HasValue("CostPolicyFilterRule"));
            Ignore(p => p.MinValue);
            Ignore(p => p.MaxValue);
        }
    }
}
