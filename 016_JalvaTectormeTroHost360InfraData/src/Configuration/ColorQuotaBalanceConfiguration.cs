namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    using System.Data.Entity.ModelConfiguration;
    using Domain.QuotasModule.QuotaBalanceModule;

    /// <summary>
    /// Configuração do Mapeamento de ColorQuotaBalance com entidades do Modelo Relacional
    /// </summary>
    public class ColorQuotaBalanceConfiguration : EntityTypeConfiguration<ColorQuotaBalance>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ColorQuotaBalanceConfiguration()
        {
            // This type shares its table with the other quota balances. It is told apart by
            // QuotaBalanceUnitType "Color", which must stay unique among sibling kinds.
            Map<ColorQuotaBalance>(m => m.Requires("QuotaBalanceUnitType").HasValue("Color"));
            Property(b => b.ColorPages).HasColumnName("ColorPages");
            Property(b => b.MonoPages).HasColumnName("MonoPages");
        }
    }
}
