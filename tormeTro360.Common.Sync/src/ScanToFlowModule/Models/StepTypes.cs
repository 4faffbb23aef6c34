namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models
{
    /// <summary>
    /// Kind of step of a version 1 scan flow.
    /// </summary>
    public enum StepTypes
    {
        InstructionToUser = 1,
        Text = 2,
        Numeric = 3,
        Digitalization = 4
    }
}
