namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IStep
    {
        int ID { get; set; }
        StepTypes Type { get; set; }
        string Title { get; set; }
        string Instruction { get; set; }
        string Identification { get; set; }
        IDigitalizationFileSettings DigitalizationFileSettings { get; set; }
        int Order { get; set; }
    }
}
