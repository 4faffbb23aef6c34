namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5
{
    /// <summary>
    /// Kind of step of a version 5 scan flow.
    /// </summary>
    public enum StepTypes
    {
        InstructionToUserStep = 1,
        TextStep = 2,
        NumericStep = 3,
        DigitalizationStep = 4
    }
}
