namespace tormeTro360.Common.Sync.Domain.DevicesModule.Models.V3
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IUserDevice
    {
        string LogonName { get; set; }
        string DomainName { get; set; }
    }
}
