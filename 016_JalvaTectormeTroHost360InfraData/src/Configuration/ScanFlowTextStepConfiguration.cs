/*
 * Configures text steps as a subtype stored together with the other step types and identified by
 * the StepType discriminator column holding ScanFlowTextStep. All of its own columns are optional
 * because rows of other step types share the table and leave these columns empty.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowTextStepConfiguration : EntityTypeConfiguration<ScanFlowTextStep>
    {
        public ScanFlowTextStepConfiguration()
        {
            this.Map<ScanFlowTextStep>(ss =>
            {
                ss.Requires("StepType").HasValue("ScanFlowTextStep");
            });

            // Title is written to the column spelled Tittle; this string must match the database
            // column exactly, so change it only together with the schema.
            this.Property(ss => ss.Title)
                .HasColumnName("Tittle")
                .HasMaxLength(4000).IsOptional();

            this.Property(ss => ss.Identification)
                .HasColumnName("Identification")
                .HasMaxLength(4000).IsOptional();

            this.Property(ss => ss.HasDigitalization)
                .HasColumnName("HasDigitalization")
                .IsOptional();

            this.Property(ss => ss.AutomaticFileName)
                .HasColumnName("AutomaticFileName")
                .IsOptional();

            this.Property(ss => ss.CustomFileName)
                .HasColumnName("CustomFileName")
                .HasMaxLength(4000).IsOptional();

            this.Property(ss => ss.DigitalizationStepOcrType)
                .HasColumnName("DigitalizationStepOcrType")
                .IsOptional();
        }
    }
}
