/*
 * Maps named server parameters to the ServerParameters table, one row per parameter keyed by
 * ServerParameterID.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ServerParameterConfiguration : EntityTypeConfiguration<ServerParameter>
    {
        public ServerParameterConfiguration()
        {
            this.ToTable("ServerParameters");

            this.HasKey(p => p.ServerParameterID)
                .Property(m => m.ServerParameterID)
                .HasColumnName("ServerParameterID");

            this.Property(p => p.Name)
                .HasColumnName("Name")
                .HasMaxLength(4000);
            // Value uses the SQL Server ntext type, so it holds Unicode text without the
            // 4000-character cap placed on Name.
            this.Property(p => p.Value)
                 .HasColumnName("Value")
                .HasColumnType("ntext");
        }
    }
}
