namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// What a Samsung model read through its JSON counters is: it decides the capability flags.
    /// </summary>
    public enum SamsumgModelType
    {
        ColorMultifunctional
    }
}
