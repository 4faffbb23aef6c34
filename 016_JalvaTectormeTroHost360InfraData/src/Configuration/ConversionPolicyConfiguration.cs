namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    using System.Data.Entity.ModelConfiguration;
    using Domain.PoliciesModule;

    /// <summary>
    /// Configuração do mapeamento de entidade ConversionPolicy com o modelo relacional
    /// </summary>
    public class ConversionPolicyConfiguration : EntityTypeConfiguration<ConversionPolicy>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ConversionPolicyConfiguration()
        {
            // Conversion policies share the policy table, told apart by PolicyType
            // "ConversionPolicy". Action and Type get prefixed column names to avoid clashing with
            // other policy kinds.
            Map<ConversionPolicy>(p => p.Requires("PolicyType").HasValue("ConversionPolicy"));
            Property(p => p.Action).HasColumnName("ConversionAction");
            Property(p => p.Type).HasColumnName("ConversionType");
            Property(p => p.Notify).HasColumnName("Notify");
        }
    }
}
