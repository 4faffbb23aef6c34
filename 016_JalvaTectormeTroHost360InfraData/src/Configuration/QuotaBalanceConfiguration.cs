/*
 * Maps QuotaBalance onto the QuotaBalances table, keyed by QuotaID.
 */
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class QuotaBalanceConfiguration : EntityTypeConfiguration<QuotaBalance>
    {
        public QuotaBalanceConfiguration()
        {
            ToTable("QuotaBalances");
            // QuotaConfiguration makes Quota the required principal of Balance, so this key also
            // serves as the foreign key: a balance's QuotaID equals its quota's QuotaID.
            HasKey(q => q.QuotaID).Property(q => q.QuotaID).HasColumnName("QuotaID");
        }
    }
}
