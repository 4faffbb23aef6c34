/*
 * Maps the Account entity to the Accounts table for Entity Framework, with length limits on the
 * text columns and two optional links: one to a parent account in the same table and one to a
 * domain.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Configuration
{
    public class AccountConfiguration : EntityTypeConfiguration<Account>
    {
        public AccountConfiguration()
        {
            ToTable("Accounts");
            HasKey(a => a.AccountID);

            // DatabaseGeneratedOption.None means the database does not create AccountID, so every
            // new account must already carry its ID when it is inserted.
            Property(a => a.AccountID).HasColumnName("AccountID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(a => a.Code).HasColumnName("Code").HasMaxLength(512);
            Property(a => a.Name).HasColumnName("Name").HasMaxLength(512);
            Property(a => a.DistinguishedName).HasColumnName("DistinguishedName").HasMaxLength(4000);
            Property(a => a.ParentAccountID).HasColumnName("ParentAccountID");
            Property(a => a.DomainID).HasColumnName("DomainID");

            HasOptional(a => a.ParentAccount).WithMany().HasForeignKey(a => a.ParentAccountID);
            HasOptional(a => a.Domain).WithMany().HasForeignKey(a => a.DomainID);
        }
    }
}
