/*
 * Registers the digitalization step as one subtype in a table-per-hierarchy mapping. Rows whose
 * StepType column holds "ScanFlowDigitalizationStep" load as this type, and saving one writes that
 * value.
 */
using System.Data.Entity.ModelConfiguration;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowDigitalizationStepConfiguration : EntityTypeConfiguration<ScanFlowDigitalizationStep>
    {
        public ScanFlowDigitalizationStepConfiguration()
            : base()
        {
            Map<ScanFlowDigitalizationStep>(ss =>
            {
                ss.Requires("StepType").HasValue("ScanFlowDigitalizationStep");
            });

            // Title goes to the "Tittle" column, the same name the numeric step uses, so both step
            // types share that column. Every column here is optional because rows of other step
            // types leave it null.
            this.Property(ss => ss.Title)
                .HasColumnName("Tittle")
                .HasMaxLength(4000)
                .IsOptional();

            this.Property(ss => ss.Identification)
                .HasColumnName("Identification")
                .HasMaxLength(4000)
                .IsOptional();

            this.Property(ss => ss.AutomaticFileName)
                .HasColumnName("AutomaticFileName")
                .IsOptional();

            this.Property(ss => ss.CustomFileName)
                .HasColumnName("CustomFileName")
                .HasMaxLength(4000)
                .IsOptional();

            this.Property(ss => ss.DigitalizationStepOcrType)
                .HasColumnName("DigitalizationStepOcrType")
                .IsOptional();
        }
    }
}
