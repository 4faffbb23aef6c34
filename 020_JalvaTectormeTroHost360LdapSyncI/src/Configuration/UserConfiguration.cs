/*
 * Maps the User entity to the Users table, including column names, 512-character limits on the
 * text columns, and optional links to a domain and an account.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Configuration
{
    public class UserConfiguration : EntityTypeConfiguration<User>
    {
        public UserConfiguration()
        {
            // Table & Column Mappings
            this.ToTable("Users");

            this.HasKey(u => u.UserID);

            // DatabaseGeneratedOption.None means the database does not generate UserID. The value
            // set in code is stored on insert, so each new User must already carry its own unique
            // ID.
            this.Property(u => u.UserID)
                .HasColumnName("UserID")
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            this.Property(u => u.Logon).HasColumnName("Logon").HasMaxLength(512);
            this.Property(u => u.FullName).HasColumnName("FullName").HasMaxLength(512);
            this.Property(u => u.Email).HasColumnName("Email").HasMaxLength(512);
            this.Property(u => u.Pin).HasColumnName("Pin").HasMaxLength(512);
            this.Property(u => u.SecurePin).HasColumnName("SecurePin").HasMaxLength(512);
            this.Property(u => u.PhysicalIdentifier).HasColumnName("PhysicalIdentifier").HasMaxLength(512);
            this.Property(u => u.DomainID).HasColumnName("DomainID");
            this.Property(u => u.AccountID).HasColumnName("AccountID");

            //Relationships
            this.HasOptional(u => u.Domain).WithMany().HasForeignKey(u => u.DomainID);
            this.HasOptional(u => u.Account).WithMany().HasForeignKey(u => u.AccountID);

            // Ignore list<T> properties
            this.Ignore(u => u.GroupUserMemberships);
        }

    }
}
