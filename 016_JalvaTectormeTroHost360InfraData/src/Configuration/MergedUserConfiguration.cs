/*
 * Maps MergedUser to the MergedUsers table, tying each row to two required users: a main user
 * through MainUserID and a bound user through BoundUserID.
 */
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class MergedUserConfiguration : EntityTypeConfiguration<MergedUser>
    {
        public MergedUserConfiguration()
        {
            ToTable("MergedUsers");
            HasKey(m => m.MergedUserID).Property(m => m.MergedUserID).HasColumnName("MergedUserID");

            // Only this link cascades. Deleting the main user removes its merged rows, while
            // deleting the bound user does not.
            HasRequired(m => m.MainUser).WithMany().HasForeignKey(m => m.MainUserID).WillCascadeOnDelete(true);
            Property(m => m.MainUserID).HasColumnName("MainUserID");

            HasRequired(m => m.BoundUser).WithMany().HasForeignKey(m => m.BoundUserID).WillCascadeOnDelete(false);
            Property(b => b.BoundUserID).HasColumnName("BoundUserID");

            // Both PrimaryKeyDC properties stay out of the model, so they get no column and are
            // never saved.
            Ignore(m => m.MainUserPrimaryKeyDC);
            Ignore(b => b.BoundUserPrimaryKeyDC);
            
        }
    }
}
