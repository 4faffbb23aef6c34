/*
 * Maps Parameter as a name-value store keyed by ParameterName, so each name appears at most once.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ParametersConfiguration : EntityTypeConfiguration<Parameter>
    {
        public ParametersConfiguration()
        {
            HasKey(p => p.ParameterName).Property(p => p.ParameterName).HasColumnName("ParameterName");
            // The value goes in an ntext column of unbounded length, so long text is not cut off.
            Property(p => p.ParameterValue).HasColumnName("ParameterValue").HasColumnType("ntext").IsMaxLength();
        }
    }
}
