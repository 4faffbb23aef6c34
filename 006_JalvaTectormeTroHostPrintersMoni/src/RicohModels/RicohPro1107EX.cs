using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Ricoh Pro 907EX, 1107EX and 1357EX: no reading of their own, so they are read as any Ricoh
    /// model.
    /// </summary>
    class RicohPro1107EX : RicohDefaultModel
    {
        public RicohPro1107EX(PrinterDevice printerDevice)
            : base(printerDevice)
        {
        }
    }
}
