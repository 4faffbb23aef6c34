/*
 * Sets constant flags for a duplex color model and reads firmware as a fixed-length slice of the
 * system description. Counters come from XeroxVersaLinkEngine. At most one supply in the base list
 * is re-typed as a maintenance kit.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	public class XeroxVersaLinkC400 : XeroxStatistics
	{
		#region [Constructor]
		public XeroxVersaLinkC400(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}
		#endregion

		#region [Method]
		public override void GetIsColor()
		{
			_printerDevice.IsColor = true;
		}

		public override void GetIsDuplex()
		{
			_printerDevice.IsDuplex = true;
		}

		public override void GetIsFax()
		{
			_printerDevice.IsFax = false;
		}

		public override void GetIsScan()
		{
			_printerDevice.IsScan = false;
		}

		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = false;
		}

		public override string GetFirmwareVersion()
		{
			try
			{
				string deviceDescription = (SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice)).ToString();

				int start = deviceDescription.IndexOf(",");
				int length = 19;
				// Firmware is the 19 characters starting at the first comma, with commas removed.
				// With no comma, or fewer than 19 characters left, Substring throws and an empty
				// string is returned.
				return deviceDescription.Substring(start, length).Replace(",", "");

			}
			catch
			{
				return "";
			}

		}

		public override void LoadCountersList()
		{
			new XeroxVersaLinkEngine(_printerDevice).LoadCountersList();
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();

			foreach (Supply s in _printerDevice.SuppliesList)
			{
				// An ADF kit, or a description with this Spanish text, becomes a maintenance kit.
				// The return then ends the whole method, so at most one supply is re-typed per
				// call.
				if (s.Type == SupplyType.ADF_MAINTENANCE_KIT || s.Description.ToLower().Contains("kit de mantenimiento"))
				{
					s.Type = SupplyType.KIT_MAINTENANCE;
					return;
				}
			}
		}
		#endregion
	}
}
