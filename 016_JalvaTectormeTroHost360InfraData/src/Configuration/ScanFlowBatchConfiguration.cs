/*
 * Maps ScanFlowBatch onto ScanFlowBatches, giving its string columns fixed widths and linking each
 * batch to the ScanFlow it belongs to through a required ScanFlowID.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Data.Entity.ModelConfiguration.Configuration;


namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowBatchConfiguration : EntityTypeConfiguration<ScanFlowBatch>
    {
        public ScanFlowBatchConfiguration()
        {
            ToTable("ScanFlowBatches");

            // Key values come from the application rather than the database, so each new batch
            // needs its ScanFlowBatchID assigned before it is saved.
            HasKey(sfb => sfb.ScanFlowBatchID).Property(sfb => sfb.ScanFlowBatchID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None).HasColumnName("ScanFlowBatchID");
            // These lengths size the columns, for example 512 characters for UserLogon and 4000
            // for DestinationPath.
            Property(sfb => sfb.UserLogon).HasColumnName("UserLogon").HasMaxLength(512);
            Property(sfb => sfb.DomainName).HasColumnName("DomainName").HasMaxLength(512);
            Property(sfb => sfb.PrinterSerialNumber).HasColumnName("PrinterSerialNumber").HasMaxLength(256);
            Property(sfb => sfb.Status).HasColumnName("Status");
            Property(sfb => sfb.DestinationType).HasColumnName("DestinationType");
            Property(sfb => sfb.DestinationPath).HasColumnName("DestinationPath").HasMaxLength(4000);
            Property(sfb => sfb.EmailToSend).HasColumnName("EmailToSend").HasMaxLength(512);
            // Unlike the sized columns above, ntext sets no length here, so long failure text can
            // be stored.
            Property(sfb => sfb.FailureDescription).HasColumnName("FailureDescription").HasColumnType("ntext");
            Property(sfb => sfb.ScanFlowID).HasColumnName("ScanFlowID");
            // Required with WithMany(): every batch must reference an existing ScanFlow, and
            // ScanFlow exposes no collection of its batches.
            HasRequired(sfb => sfb.ScanFlow).WithMany().HasForeignKey(sfb => sfb.ScanFlowID);
        }
    }
}
