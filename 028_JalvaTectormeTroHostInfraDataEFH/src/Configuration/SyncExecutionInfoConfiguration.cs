/*
 * Maps sync execution records onto the SyncExecutionsInfo table and names every column explicitly.
 * The description, error message and stack trace go to ntext columns with no length cap, while the
 * domain name is capped at 4000 characters.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host.Domain.SyncModule;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Configuration
{
    public class SyncExecutionInfoConfiguration : EntityTypeConfiguration<SyncExecutionInfo>
    {
        public SyncExecutionInfoConfiguration()
        {
            this.ToTable("SyncExecutionsInfo");

            this.HasKey(s => s.SyncExecutionInfoID)
             .Property(s => s.SyncExecutionInfoID)
             .HasColumnName("SyncExecutionInfoID");

            this.Property(s => s.Description)
                .HasColumnName("Description")
                .HasColumnType("ntext")
                .IsMaxLength();

            // Precision 0 keeps no fractional-second digits for the start and end times.
            this.Property(s => s.InitialDate)
                .HasColumnName("InitialDate")
                .HasPrecision(0);

            this.Property(s => s.FinalDate)
                .HasColumnName("FinalDate")
                .HasPrecision(0);

            this.Property(s => s.Status)
                .HasColumnName("Status");

            // This is also the column DeleteAllFromDomain filters on when it removes a domain's
            // records.
            this.Property(s => s.DomainName)
                .HasColumnName("DomainName")
                .HasMaxLength(4000);

            this.Property(s => s.ErrorMessage)
                .HasColumnName("ErrorMessage")
                .HasColumnType("ntext")
                .IsMaxLength();

            this.Property(s => s.ErrorStackTrace)
                .HasColumnName("ErrorStackTrace")
                .HasColumnType("ntext")
                .IsMaxLength();
        }
    }
}
