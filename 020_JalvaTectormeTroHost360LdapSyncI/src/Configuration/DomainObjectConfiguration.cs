/*
 * Maps DomainObject to the Domains table, storing its DomainObjectID property in a column named
 * DomainID, the name the account and group tables use for their foreign keys.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Configuration
{
    public class DomainObjectConfiguration : EntityTypeConfiguration<DomainObject>
    {
        public DomainObjectConfiguration()
        {
            ToTable("Domains");

            HasKey(d => d.DomainObjectID);
            Property(d => d.DomainObjectID).HasColumnName("DomainID");
            Property(d => d.Name).HasColumnName("Name").HasMaxLength(512);
        }
    }
}
