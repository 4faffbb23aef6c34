/*
 * Sets this model's capability flags so that only duplex is true, and retypes the supplies that
 * the base class loads. Counters come unchanged from the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
	public class LexmarkM5155 : LexmarkStatistics
	{
		public LexmarkM5155(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}

		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = false;
		}

		public override void GetIsFax()
		{
			_printerDevice.IsFax = false;
		}

		public override void GetIsColor()
		{
			_printerDevice.IsColor = false;
		}

		public override void GetIsDuplex()
		{
			_printerDevice.IsDuplex = true;
		}

		public override void GetIsScan()
		{
			_printerDevice.IsScan = false;
		}

		public override string GetFirmwareVersion()
		{
			const string firmware = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
			const string fwrDt = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";

			string s;
			try
			{
				// Reads entries 1 to 10, pairing the reading under each prefix with a space and
				// joining the pairs with '¬'. Null responses become empty text through ?. and
				// concatenation, while any exception discards all the text and returns an empty
				// string.
				s = SnmpHelper.GetResponse(firmware + 1, _printerDevice)?.ToString() + " " +
				    SnmpHelper.GetResponse(fwrDt + 1, _printerDevice)?.ToString();

				for (int j = 2; j <= 10; ++j)
				{
					s += "¬" + SnmpHelper.GetResponse(firmware + j, _printerDevice)?.ToString() + " " +
					     SnmpHelper.GetResponse(fwrDt + j, _printerDevice)?.ToString();
				}
				return s;
			}
			catch
			{
				return "";
			}
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();

			// Retypes supplies by Portuguese description fragments. The roller check runs last, so
			// a description matching both fragments ends as TransferRoller. Every ink cartridge is
			// labelled Black.
			foreach (Supply s in _printerDevice.SuppliesList)
			{
				if (s.Type == SupplyType.InkCartridge)
					s.ColorantValue = "Black";

				if (s.Description.ToLower().Contains("kit manute"))
					s.Type = SupplyType.MaintenanceKit;

				if (s.Description.ToLower().Contains("kit do rolo"))
					s.Type = SupplyType.TransferRoller;
			}
		}

		public override void LoadCountersList()
		{
			base.LoadCountersList();
		}
	}
}
