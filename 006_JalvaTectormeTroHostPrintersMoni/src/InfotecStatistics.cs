using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.Infotec;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Base for Infotec devices (built on Ricoh engines); the factory picks the model class from
    /// the model name.
    /// </summary>
    public abstract class InfotecStatistics : Statistic
    {
        internal static InfotecStatistics GetInfotectInstance(PrinterDevice printerDevice)
        {
            LoadModelName(ref printerDevice);

            // "IS 2215" and "IS2215" name the same model.
            switch (printerDevice.Model.ToLower().Replace(" ", string.Empty))
            {
                case "is2215": return new InfotecIS2215(printerDevice);
                case "is2316": return new InfotecIs2316(printerDevice);
                default: return new InfotecDefaultModel(printerDevice);
            }
        }

        protected InfotecStatistics()
        {
        }
    }
}
