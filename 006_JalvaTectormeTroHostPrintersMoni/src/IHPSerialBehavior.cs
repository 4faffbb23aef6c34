namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// HP models that read their serial number in their own way.
    /// </summary>
    public interface IHPSerialBehavior
    {
        string GetSerialNumber();
    }
}
