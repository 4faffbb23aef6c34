/*
 * Describes a mono Ricoh model whose copier, duplex, fax and scan capabilities are fixed flags.
 * Firmware text is read over SNMP, counter loading is delegated to RicohDefaultEngine, and
 * supplies are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohMP2553 : RicohStatistics
	{
		public RicohMP2553(PrinterDevice pd)
		{
			this._printerDevice = pd;
		}

		public override void GetIsColor()
		{
			this._printerDevice.IsColor = false;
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

		public override void GetIsCopier()
		{
			this._printerDevice.IsCopier = true;
		}

		public override string GetFirmwareVersion()
		{
			// Two SNMP readings are joined by "¬" with no labels. There is no catch, so a failed
			// read reaches the caller.
			return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", this._printerDevice).ToString();
		}

		public override void LoadCountersList()
		{
			// A new RicohDefaultEngine is built on each call with the bound PrinterDevice, and
			// this method adds no counters of its own.
			RicohDefaultEngine converter = new RicohDefaultEngine(this._printerDevice);
			converter.LoadCountersList();
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
		}
	}
}
