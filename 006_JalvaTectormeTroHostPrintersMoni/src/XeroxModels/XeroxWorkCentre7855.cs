/*
 * Reports the device as colour, copier, duplex, fax and scan capable by setting fixed flags
 * without querying it. It hands counter and supply loading to one XeroxWorkcentreEngine created
 * over the same device.
 */
using JalvaTec.tormeTro.Host.Business;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	public class XeroxWorkCentre7855 : XeroxStatistics
	{
		private XeroxWorkcentreEngine xeroxWorkcentreEngine;
		public XeroxWorkCentre7855(PrinterDevice printerDevice)
		{
			this._printerDevice = printerDevice;
			// The engine is built after the device field is set and is shared by both load
			// methods, so it reads and fills the same PrinterDevice.
			this.xeroxWorkcentreEngine = new XeroxWorkcentreEngine(this._printerDevice);
		}
		public override void GetIsColor()
		{
			this._printerDevice.IsColor = true;
		}
		public override void GetIsCopier()
		{
			this._printerDevice.IsCopier = true;
		}
		public override void GetIsDuplex()
		{
			this._printerDevice.IsDuplex = true;
		}
		public override void GetIsFax()
		{
			this._printerDevice.IsFax = true;
		}
		public override void GetIsScan()
		{
			this._printerDevice.IsScan = true;
		}
		public override void LoadCountersList()
		{
			this.xeroxWorkcentreEngine.LoadCountersList();
		}
		public override void LoadSuppliesList()
		{
			this.xeroxWorkcentreEngine.LoadSuppliesList();
		}
	}
}
