/*
 * Maps Quota onto the Quotas table and ties each quota one-to-one to a required balance row that
 * shares its key and is deleted with it.
 */
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class QuotaConfiguration : EntityTypeConfiguration<Quota>
    {
        public QuotaConfiguration()
        {
            ToTable("Quotas");

            this.Property(q => q.Unlimited)
                .HasColumnName("Unlimited");

            // With DatabaseGeneratedOption.None the database assigns nothing, so QuotaID must be
            // set before saving, and a repeated ID fails the insert.
            HasKey(q => q.QuotaID)
                .Property(q => q.QuotaID)
                .HasColumnName("QuotaID")
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Quota is the principal side, so deleting a quota also deletes the QuotaBalances row
            // that has the same QuotaID.
            HasRequired(q => q.Balance)
                .WithRequiredPrincipal()
                .WillCascadeOnDelete(true);
        }
    }
}
