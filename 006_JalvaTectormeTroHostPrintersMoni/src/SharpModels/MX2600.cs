/*
 * Fixed capability profile for the Sharp MX 2600N: copier, colour, duplex and scan are set true
 * and fax false. Counters are delegated to the shared Sharp engine, and supplies are left to the
 * base class.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Classe de tratamento dos dados do Sharp MX 2600N
    /// </summary>
    internal class MX2600 : SharpStatistics
    {
        public MX2600(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

		public override void LoadCountersList()
		{
            new SharpDefaultEngine(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // This override adds nothing, so the base supply reading is the whole result.
            base.LoadSuppliesList();
        }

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
