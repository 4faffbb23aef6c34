/*
 * Fallback for devices without a dedicated handler. The factory loads the model name through the
 * shared lookup and always returns the default model, while counters and supplies both come
 * straight from the base class.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.UnknownModels;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    public abstract class UnknownStatistics : Statistic
    {
        internal static UnknownStatistics GetUnknownInstance(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            Statistic.LoadModelName(ref printerDevice);

            return new UnknownDefaultModel(printerDevice);
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
