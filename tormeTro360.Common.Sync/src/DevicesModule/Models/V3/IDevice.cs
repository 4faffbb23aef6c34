using System;

namespace tormeTro360.Common.Sync.Domain.DevicesModule.Models.V3
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IDevice
    {
        string SerialNumber { get; set; }
        string AddressName { get; set; }
        string ModelName { get; set; }
        string ManufacturerName { get; set; }
        DeviceType DeviceType { get; set; }
        DateTime EntryDate { get; set; }
        int DeviceUseCount { get; set; }
        IUserDevice UserDevice { get; set; }
    }
}
