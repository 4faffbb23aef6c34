/*
 * Fixed capability profile for the Sharp MX 3070N: it is marked copier, colour, duplex and scan
 * capable but not fax. Counter reading is handed to the shared Sharp engine.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Classe de tratamento dos dados do Sharp MX 3070N
    /// </summary>
    public class MX3070N : SharpStatistics
    {
        public MX3070N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        #region "Counters"
        public override void LoadCountersList()
        {
            new SharpDefaultEngine(_printerDevice).LoadCountersList();
        }
        #endregion

        #region "get VisCaracteristicas"
        public override void GetIsCopier()
        {
            // These setters write constants and never query the device, so they report the same
            // flags for every unit of this model.
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        #endregion
    }
}
