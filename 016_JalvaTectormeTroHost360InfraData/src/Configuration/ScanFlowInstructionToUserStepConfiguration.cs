/*
 * Registers the instruction-to-user step in the table-per-hierarchy step mapping. Rows with
 * StepType "ScanFlowInstructionToUserStep" load as this type. Its only own column, Instruction, is
 * optional because other step rows leave it null.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using System.Data.Entity.ModelConfiguration;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration
{
    public class ScanFlowInstructionToUserStepConfiguration : EntityTypeConfiguration<ScanFlowInstructionToUserStep>
    {
        public ScanFlowInstructionToUserStepConfiguration() : base()
        {
            Map<ScanFlowInstructionToUserStep>(ss =>
            {
                ss.Requires("StepType").HasValue("ScanFlowInstructionToUserStep");
            });

            this.Property(ss => ss.Instruction)
                .HasColumnName("Instruction")
                .HasMaxLength(4000)
                .IsOptional();
        }
    }
}
