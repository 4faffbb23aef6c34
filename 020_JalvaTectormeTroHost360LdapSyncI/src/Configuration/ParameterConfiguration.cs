/*
 * Maps Parameter as a name and value pair, keyed by its name, with a value of up to 4000
 * characters; no table name is given, so EF's conventions choose it.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Configuration
{
    public class ParameterConfiguration : EntityTypeConfiguration<Parameter>
    {
        public ParameterConfiguration()
        {
            HasKey(p => p.ParameterName);

            Property(p => p.ParameterName).HasColumnName("ParameterName");
            Property(p => p.ParameterValue).HasColumnName("ParameterValue").HasMaxLength(4000);
        }
    }
}
