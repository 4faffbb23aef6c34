namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3
{
    /// <summary>
    /// Kind of step of a version 3 scan flow.
    /// </summary>
    public enum StepTypes
    {
        Instruction = 1,
        Text = 2,
        Numeric = 3,
        Digitalization = 4
    }
}
