/*
 * Maps CurrencyQuotaBalance as a table-per-hierarchy subtype whose rows carry the value "Currency"
 * in the QuotaBalanceUnitType discriminator column.
 */
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;


namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class CurrencyQuotaBalanceConfiguration : EntityTypeConfiguration<CurrencyQuotaBalance>
    {
        public CurrencyQuotaBalanceConfiguration()
        {            
            Map(m =>
            {
                // EF reads and writes this discriminator itself, so rows holding any other value
                // are not materialized as CurrencyQuotaBalance.
                m.Requires("QuotaBalanceUnitType").HasValue("Currency");
            });

            Property(b => b.CurrencyBalance).HasColumnName("CurrencyBalance");
        }
    }
}
