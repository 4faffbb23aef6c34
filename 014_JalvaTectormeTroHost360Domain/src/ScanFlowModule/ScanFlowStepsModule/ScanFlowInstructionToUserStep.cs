/*
 * Step holding an instruction text. It is equal to another step when the base checks pass and the
 * Instruction strings match case-sensitively; the cast is safe after the base type check.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule
{
    public class ScanFlowInstructionToUserStep : ScanFlowStep
    {
        public string Instruction { get; set; }

        public override bool IsEqual(ScanFlowStep stepToCompare)
        {
            return base.IsEqual(stepToCompare)
                   && string.Equals(Instruction, ((ScanFlowInstructionToUserStep) stepToCompare).Instruction);
        }
    }
}
