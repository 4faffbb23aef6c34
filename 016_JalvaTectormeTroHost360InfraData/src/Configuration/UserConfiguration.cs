/*
 * Maps users to the Users table, flattening the quota and credential values into columns of the
 * same row and linking each user to a required domain and an optional account. SelectableAccounts
 * stays out of the database.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserConfiguration : EntityTypeConfiguration<User>
    {
        public UserConfiguration()
        {
            this.ToTable("Users");

            this.HasKey(u => u.UserID)
                .Property(u => u.UserID)
                .HasColumnName("UserID");

            this.Property(u => u.LogonName)
                .HasColumnName("LogonName")
                .HasMaxLength(4000);

            this.Property(u => u.FullName)
                .HasColumnName("FullName")
                .HasMaxLength(4000);

            this.Property(u => u.PrimaryKeyDC)
                .HasColumnName("PrimaryKeyDC");

            this.Property(u => u.Email)
                .HasColumnName("Email")
                .HasMaxLength(4000);

            // Configuring a nested member makes ReleaserStorageQuota a complex type, so its fields
            // are stored as columns in Users rather than in a separate table.
            this.Property(u => u.ReleaserStorageQuota.Enabled)
                .HasColumnName("ReleaserStorageQuotaEnabled");

            this.Property(u => u.ReleaserStorageQuota.Value)
                .HasColumnName("ReleaserStorageQuotaValue");

            // Credential is flattened the same way, so Password, PinCode and SecurePinCode are
            // ordinary columns of the user row.
            this.Property(u => u.Credential.Password)
               .HasColumnName("Password")
               .HasMaxLength(4000);
            this.Property(u => u.Credential.PinCode)
               .HasColumnName("PinCode")
               .HasMaxLength(4000);
            this.Property(u => u.Credential.SecurePinCode)
               .HasColumnName("SecurePinCode")
               .HasMaxLength(4000);

            this.HasRequired(u => u.Domain)
                .WithMany()
                .HasForeignKey(u => u.DomainID);
            this.Property(u => u.DomainID)
                .HasColumnName("DomainID");

            // HasOptional lets AccountID be null, so a user can exist with no account, whereas
            // Domain must always be set.
            this.HasOptional(u => u.Account)
                .WithMany()
                .HasForeignKey(u => u.AccountID);
            this.Property(u => u.AccountID)
                .HasColumnName("AccountID");

            this.Ignore(u => u.SelectableAccounts);
        }
    }
}
