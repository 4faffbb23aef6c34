/*
 * Overrides nothing, so all behaviour comes from BrotherStatistics; the constructor only stores
 * the device in the inherited _printerDevice field.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Models;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class BrotherDefaultModel : BrotherStatistics
    {
        public BrotherDefaultModel(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
    }
}
