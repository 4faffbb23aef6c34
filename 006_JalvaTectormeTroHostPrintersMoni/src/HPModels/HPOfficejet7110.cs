using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// HP Officejet 7110: no reading of its own, so it is read as any HP model (HPDefaultModel).
    /// </summary>
    class HPOfficejet7110 : HPDefaultModel
    {
        public HPOfficejet7110(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
