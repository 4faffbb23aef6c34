/*
 * Maps the parameter entity with its name string as the key, so the table holds at most one row
 * per parameter name; there is no ToTable call, so EF's default table naming applies.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Configuration
{
    public class ParameterConfiguration : EntityTypeConfiguration<Parameter>
    {
        public ParameterConfiguration()
        {
            base.HasKey(p => p.ParameterName)
                .Property(p => p.ParameterName)
                .HasColumnName("ParameterName");

            base.Property(p => p.ParameterValue)
                .HasColumnName("ParameterValue")
                .HasMaxLength(4000);
        }
    }
}
