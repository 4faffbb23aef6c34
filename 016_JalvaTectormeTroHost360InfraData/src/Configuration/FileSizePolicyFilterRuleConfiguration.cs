namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    using System.Data.Entity.ModelConfiguration;
    using Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;

    /// <summary>
    /// Configuração para o mapeamento de entidade FileSizePolicyFilterRule com o Modelo Relacional
    /// </summary>
    public class FileSizePolicyFilterRuleConfiguration : EntityTypeConfiguration<FileSizePolicyFilterRule>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public FileSizePolicyFilterRuleConfiguration()
        {
            // Rows with PolicyFilterRuleType "FileSizePolicyFilterRule" load as this type. The
            // string must stay unchanged for existing rows to be read back.
            Map(m => m.Requires("PolicyFilterRuleType").HasValue("FileSizePolicyFilterRule"));
        }
    }
}
