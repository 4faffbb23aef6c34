/*
 * Maps the UserGroupMembership link entity to the UserGroupMemberships table, where each row joins
 * one User to one UserGroup through required foreign keys.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Entities;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserGroupMembershipConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<UserGroupMembership>
    {
        public UserGroupMembershipConfiguration()
        {            
            this.ToTable("UserGroupMemberships");
            this.HasKey(g => g.UserGroupMembershipID).Property(g=>g.UserGroupMembershipID).HasColumnName("UserGroupMembershipID");
            this.Property(g => g.UserID).HasColumnName("UserID");
            this.Property(g => g.UserGroupID).HasColumnName("UserGroupID");
            // Deleting a user also deletes that user's membership rows.
            this.HasRequired(g => g.User).WithMany().HasForeignKey(g  => g.UserID).WillCascadeOnDelete(true);
            // Deleting a group does not cascade, so its membership rows are not removed along with
            // it.
            this.HasRequired(g => g.Group).WithMany().HasForeignKey(u  => u.UserGroupID).WillCascadeOnDelete(false);
            
        }
    }
}
