/*
 * Maps Group to the Groups table, with a name of up to 512 characters and an optional link to a
 * domain through DomainID.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Configuration
{
    public class GroupConfiguration : EntityTypeConfiguration<Group>
    {
        public GroupConfiguration()
        {
            ToTable("Groups");

            HasKey(g => g.GroupID);

            // As with accounts, the database does not generate this key, so the caller must set
            // GroupID before inserting.
            Property(g => g.GroupID).HasColumnName("GroupID").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(g => g.Name).HasColumnName("Name").HasMaxLength(512);
            Property(g => g.DomainID).HasColumnName("DomainID");

            HasOptional(g => g.Domain).WithMany().HasForeignKey(g => g.DomainID);
        }
    }
}
