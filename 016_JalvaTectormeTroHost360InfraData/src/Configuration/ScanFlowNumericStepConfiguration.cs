/*
 * Registers the numeric step in the table-per-hierarchy step mapping. Rows whose StepType is
 * "ScanFlowNumericStep" load as this type, and saving one writes that value.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowNumericStepConfiguration : EntityTypeConfiguration<ScanFlowNumericStep>
    {
        public ScanFlowNumericStepConfiguration() : base()
        {
            Map<ScanFlowNumericStep>(ss =>
            {
                ss.Requires("StepType").HasValue("ScanFlowNumericStep");
            });

            // Title, Identification, AutomaticFileName, CustomFileName and
            // DigitalizationStepOcrType use the same column names as the digitalization step, so
            // both types share those columns.
            this.Property(ss => ss.Title)
                .HasColumnName("Tittle")
                .HasMaxLength(4000)
                .IsOptional();

            this.Property(ss => ss.Identification)
                .HasColumnName("Identification")
                .HasMaxLength(4000)
                .IsOptional();

            // HasDigitalization is a column that only this step type maps. It is optional because
            // rows of other steps leave it null.
            this.Property(ss => ss.HasDigitalization)
                .HasColumnName("HasDigitalization")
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
