/*
 * Maps the rows that join users to groups onto the GroupUserMemberships table, each with its own
 * key and two required foreign keys, so a membership cannot be saved without both a user and a
 * group.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Configuration
{
    public class GroupUserMembershipConfiguration : EntityTypeConfiguration<GroupUserMembership>
    {
        public GroupUserMembershipConfiguration()
        {
            ToTable("GroupUserMemberships");

            HasKey(gm => gm.GroupUserMembershipID);

            Property(gm => gm.GroupUserMembershipID).HasColumnName("GroupUserMembershipID");
            Property(gm => gm.UserID).HasColumnName("UserID");
            Property(gm => gm.GroupID).HasColumnName("GroupID");

            // WithMany() with no argument adds no collection to User or Group, so memberships are
            // reached only from this entity.
            HasRequired(gm => gm.User).WithMany().HasForeignKey(gm => gm.UserID);
            HasRequired(gm => gm.Group).WithMany().HasForeignKey(u => u.GroupID);
        }
    }
}
