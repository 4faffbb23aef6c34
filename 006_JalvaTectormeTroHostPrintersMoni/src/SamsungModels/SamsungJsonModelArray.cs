/*
 * Samsung models read through a counters JSON page whose path is passed to the base constructor.
 * Their color, copier, scan and fax flags come from the model type given at construction rather
 * than from anything read off the device.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung models (CLX-9350, SCX-8030) read through the counters JSON page, with their
    /// capabilities given by their model type instead of probed.
    /// </summary>
    public class SamsungJsonModelArray : SamsungSCX5835FN
    {
        /// <summary>
        /// Set once in the constructor and only read by the four capability overrides.
        /// </summary>
        private readonly SamsumgModelType _modelType;

        public SamsungJsonModelArray(PrinterDevice printerDevice, SamsumgModelType modelType)
            : base(printerDevice, "/sws/app/information/counters/counters.json")
        {
            _modelType = modelType;
        }

        public override void GetIsColor()
        {
            // ColorMultifunctional is the only value of SamsumgModelType, so this override and the
            // three below all set their flag to true. Any other value would set it false.
            _printerDevice.IsColor = _modelType == SamsumgModelType.ColorMultifunctional;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = _modelType == SamsumgModelType.ColorMultifunctional;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = _modelType == SamsumgModelType.ColorMultifunctional;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = _modelType == SamsumgModelType.ColorMultifunctional;
        }
    }
}
