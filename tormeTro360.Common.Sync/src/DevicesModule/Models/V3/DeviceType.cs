namespace tormeTro360.Common.Sync.Domain.DevicesModule.Models.V3
{
    /// <summary>
    /// Kind of device that used scan flows; same names and numbers as the host's DeviceType.
    /// </summary>
    public enum DeviceType
    {
        Printer = 0,
        Android = 1,
        iOS = 2
    }
}
