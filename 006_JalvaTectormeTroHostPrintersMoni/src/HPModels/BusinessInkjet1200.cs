/*
 * Supplies a model handler whose serial number is an empty string, whether it is read through the
 * GetSerialNumber override or through IHPSerialBehavior. Counter and supply loading are passed to
 * HPStatistics unchanged. The constructor only stores the device that the inherited members read.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Enums;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class BusinessInkjet1200 : HPStatistics, IHPSerialBehavior
    {
        public BusinessInkjet1200(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetSerialNumber()
        {
            return "";
        }
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        #region IHPSerialBehavior

        /// <summary>
        /// Callers that hold this object as IHPSerialBehavior reach this method and not the
        /// override above, so the two must be changed together.
        /// </summary>
        string IHPSerialBehavior.GetSerialNumber()
        {
            return "";
        }

        #endregion
    }
}
