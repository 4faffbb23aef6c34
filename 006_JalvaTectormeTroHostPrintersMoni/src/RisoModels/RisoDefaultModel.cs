using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RisoModels
{
    /// <summary>
    /// Fallback for Riso models without their own class. Both overrides only call the base, so
    /// behaviour is exactly RisoStatistics'.
    /// </summary>
    public class RisoDefaultModel : RisoStatistics
    {

        public RisoDefaultModel(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
            : base()
        {
            base._printerDevice = printerDevice;
        }

        /// <summary>
        /// Método que retorna a lista de contadores da impressora
        /// </summary>
        /// <returns>Retorna a lista de contadores da impressora</returns>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        /// <summary>
        /// Método que retorna a lista de consumíveis da impressora
        /// </summary>
        /// <returns>Retorna a lista de consumíveis da impressora</returns>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
