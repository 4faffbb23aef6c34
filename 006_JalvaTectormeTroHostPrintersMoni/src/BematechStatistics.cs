/*
 * Builds the Bematech statistics object for a device: LoadModelName fills printerDevice.Model, the
 * model is trimmed, and a BematechDefaultModel is returned.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    public abstract class BematechStatistics : Statistic
    {
        internal static BematechStatistics GetBematechtInstance(PrinterDevice printerDevice)
        {
            LoadModelName(ref printerDevice);

            // Trim needs LoadModelName to have left Model non-null.
            printerDevice.Model = printerDevice.Model.Trim();
            printerDevice.Model.ToLower();

            return new BematechModels.BematechDefaultModel(printerDevice);
        }
    }
}
