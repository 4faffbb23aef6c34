/*
 * Maps quota balances counted in pages as a subtype chosen when QuotaBalanceUnitType equals
 * TotalPages, and stores the count in its own column.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class TotalPagesQuotaBalanceConfiguration : EntityTypeConfiguration<TotalPagesQuotaBalance>
    {
        public TotalPagesQuotaBalanceConfiguration()
        {
            this.Map<TotalPagesQuotaBalance>(m =>
            {
                m.Requires("QuotaBalanceUnitType").HasValue("TotalPages");
            });

            // The column name differs from the property name: the property is TotalPages and the
            // column is TotalPagesBalance.
            this.Property(b => b.TotalPages).HasColumnName("TotalPagesBalance");
        }
    }
}
