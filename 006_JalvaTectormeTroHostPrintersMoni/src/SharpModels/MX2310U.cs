/*
 * Describes the Sharp MX 2310U for the Sharp statistics pipeline. The capability flags are fixed
 * constants written straight onto the device record, not queried, and counter loading is handed to
 * the shared Sharp engine.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
	/// <summary>
	/// Classe de tratamento dos dados do Sharp MX 2310U
	/// </summary>
	internal class MX2310U : SharpStatistics
	{
		public MX2310U(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}

		#region "Counters"
		public override void LoadCountersList()
		{
			// A fresh engine is built on each call around the same stored device, so it works on
			// the record this instance holds.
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
