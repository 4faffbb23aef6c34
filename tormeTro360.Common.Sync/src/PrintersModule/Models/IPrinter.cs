namespace tormeTro360.Common.Sync.Domain.PrintersModule.Models
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IPrinter
    {
        int ID { get; set; }
        int CostGroupID { get; set; }
        string AddressName { get; set; }
        string AddressPort { get; set; }
        string MacAddress { get; set; }
        string SerialNumber { get; set; }
        string Name { get; set; }
        string Manufacturer { get; set; }
        string Model { get; set; }
        ForceColorType ForceColorConfiguration { get; set; }
        bool Consolidated { get; set; }
        bool AccountingEnabled { get; set; }
        bool Removed { get; set; }
    }
}
