namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface ITag
    {
        string Key { get; set; }
        string Value { get; set; }
    }
}
