/*
 * Fixed capability profile for the Sharp MX 2615N: copier, colour, duplex and scan are set true
 * and fax false without asking the device. Counters come from the shared Sharp engine.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Classe de tratamento dos dados do Sharp MX 2615N
    /// </summary>
    internal class MX2615N : SharpStatistics
    {
        public MX2615N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        #region "Counters"
        public override void LoadCountersList()
		{
			// The engine is created per call with the device stored by the constructor, so it
			// reads whichever device this instance was built with.
			new SharpDefaultEngine(_printerDevice).LoadCountersList();
		}
        #endregion

        public override void GetIsCopier()
        {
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
    }
}
