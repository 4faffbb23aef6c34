/*
 * Scan flow step kinds numbered 1 to 4, leaving zero without a name.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Enums
{
    public enum ScanFlowStepType
    {
        ScanFlowInstructionToUserStep = 1,
        ScanFlowTextStep = 2,
        ScanFlowNumericStep = 3,
        ScanFlowDigitalizationStep = 4
    }
}
