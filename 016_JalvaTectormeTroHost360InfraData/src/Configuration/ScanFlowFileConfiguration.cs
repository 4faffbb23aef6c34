/*
 * Maps ScanFlowFile onto the ScanFlowFiles table. It gives each file its key, its output file
 * naming and its OCR settings, and ties it to the batch it belongs to.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowFileConfiguration : EntityTypeConfiguration<ScanFlowFile>
    {
        public ScanFlowFileConfiguration()
            : base()
        {
            this.ToTable("ScanFlowFiles");

            this.HasKey(sff => sff.ScanFlowFileID)
                .Property(sff => sff.ScanFlowFileID)
                .HasColumnName("ScanFlowFileID");

            this.Property(sff => sff.FileName)
                .HasColumnName("FileName")
                .HasMaxLength(4000);

            this.Property(sff => sff.Type)
                .HasColumnName("Type");

            this.Property(sff => sff.DestinationFolder)
                .HasColumnName("DestinationFolder");

            this.Property(sff => sff.ScanFlowBatchID)
                .HasColumnName("ScanFlowBatchID");

            this.Property(sff => sff.DestinationFileName)
                .HasColumnName("DestinationFileName")
                .HasMaxLength(4000);

            // The OCR settings use SQL Server column types: bit for the flag and tinyint for the
            // language. A tinyint holds only 0 to 255, so the language value must fit that range.
            // Both columns accept null.
            this.Property(sfb => sfb.OCRIsRequired)
                .HasColumnName("DigitalizationOcrIsRequired")
                .HasColumnType("bit")
                .IsOptional();

            this.Property(sfb => sfb.OCRLanguage)
                .HasColumnName("DigitalizationOcrLanguage")
                .HasColumnType("tinyint")
                .IsOptional();

            // Every file must reference a batch through ScanFlowBatchID. WithMany() takes no
            // argument, so the batch side has no collection of files.
            this.HasRequired(sff => sff.ScanFlowBatch)
                .WithMany()
                .HasForeignKey(sff => sff.ScanFlowBatchID);
        }
    }
}
