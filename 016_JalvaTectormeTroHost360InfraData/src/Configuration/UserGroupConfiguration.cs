/*
 * Maps UserGroup to the UserGroups table, naming its columns, capping Name at 4000 characters and
 * requiring a Domain for every group.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserGroupConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<UserGroup>
    {
        public UserGroupConfiguration()
        {            
            this.ToTable("UserGroups");
            this.HasKey(g => g.UserGroupID).Property(g=>g.UserGroupID).HasColumnName("UserGroupID");
            this.Property(g => g.Name).HasColumnName("Name").HasMaxLength(4000);  
            this.Property(g => g.PrimaryKeyDC).HasColumnName("PrimaryKeyDC");
            // Deleting a Domain does not cascade to its groups, and WithMany() without an argument
            // gives Domain no collection leading back to them.
            this.HasRequired(g => g.Domain).WithMany().HasForeignKey(g  => g.DomainID).WillCascadeOnDelete(false);
            this.Property(g => g.DomainID).HasColumnName("DomainID");
            // Members is excluded from the model, so this mapping neither stores nor loads it.
            this.Ignore(g => g.Members);     
        }
    }
}
