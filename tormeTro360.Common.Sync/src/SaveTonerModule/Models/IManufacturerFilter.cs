namespace tormeTro360.Common.Sync.Domain.SaveTonerModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IManufacturerFilter
    {
        string Manufacturer { get; set; }
        bool ApplicableToAll { get; set; }
        string Model { get; set; }
    }
}
