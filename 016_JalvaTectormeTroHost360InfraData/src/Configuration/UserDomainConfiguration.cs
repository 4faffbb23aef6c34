/*
 * Maps user domains to the UserDomains table with their name and their system and default flags,
 * keyed by UserDomainID.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class UserDomainConfiguration : EntityTypeConfiguration<UserDomain>
    {
        public UserDomainConfiguration()
        {
            this.ToTable("UserDomains");

            this.HasKey(d => d.UserDomainID)
                .Property(d => d.UserDomainID)
                .HasColumnName("UserDomainID");

            // PrimaryKeyDC is mapped as a plain column separate from the UserDomainID key.
            this.Property(d => d.PrimaryKeyDC)
                .HasColumnName("PrimaryKeyDC");

            this.Property(d => d.Name)
                .HasColumnName("Name")
                .HasMaxLength(4000);

            this.Property(d => d.IsSystemDomain)
                .HasColumnName("IsSystemDomain");

            this.Property(d => d.IsDefault)
                .HasColumnName("IsDefault");
        }
    }
}
