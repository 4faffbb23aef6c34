/*
 * Maps UserSelectableAccount to the UserSelectableAccounts table, where each row links one User to
 * one Account through required foreign keys.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Entities;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserSelectableAccountsConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<UserSelectableAccount>
    {
        public UserSelectableAccountsConfiguration()
        {
            this.ToTable("UserSelectableAccounts");
            this.HasKey(a => a.UserSelectableAccountID).Property(g => g.UserSelectableAccountID).HasColumnName("UserSelectableAccountID");
            this.Property(a => a.UserID).HasColumnName("UserID");
            this.Property(a => a.AccountID).HasColumnName("AccountID");
            // Deleting a user also removes that user's rows in this table.
            this.HasRequired(a => a.User).WithMany().HasForeignKey(g=>g.UserID).WillCascadeOnDelete(true);
            // Deleting an account does not cascade, so rows pointing at it are not removed along
            // with it.
            this.HasRequired(a => a.Account).WithMany().HasForeignKey(a => a.AccountID).WillCascadeOnDelete(false);

        }
    }
}
