/*
 * Describes a mono model with copier, fax, duplex and scan flags set. Supplies come from a
 * separate private-supplies loader rather than the base class. Serial numbers from an NPAP query
 * are then merged in by position, and descriptions are retyped. Counters come from the base class,
 * and then a second counter loader runs on the same device.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
	public class LexmarkXM9165 : LexmarkStatistics
	{
		public LexmarkXM9165(PrinterDevice pd)
		{
			_printerDevice = pd;
		}

		public override string GetFirmwareVersion()
		{
			const string firmware = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
			const string fwrDt = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";
			string s = string.Empty;

			// Builds thirteen entries with separators only between them, so there are 12 '¬' in
			// all. There is no try/catch here, so any lookup exception reaches the caller.
			for (int i = 13, j = 1; j <= i; ++j)
			{
				s += SnmpHelper.GetResponse(firmware + j, _printerDevice).ToString() + " " + SnmpHelper.GetResponse(fwrDt + j, _printerDevice).ToString();
				if (j != i)
					s += "¬";
			}

			return s;
		}

		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = true;
		}

		public override void GetIsFax()
		{
			_printerDevice.IsFax = true;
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
			_printerDevice.IsScan = true;
		}

		public override void LoadSuppliesList()
		{
			new LexmarkGetPrivateSupplies(_printerDevice).LoadSuppliesList();

			GetNpapSerialSupplies(_printerDevice);

			// Runs after the NPAP merge, so a serial shorter than three characters from the
			// private loader is cleared. Supplies are retyped by English description fragments.
			foreach (Supply s in _printerDevice.SuppliesList)
			{
				if (s.SerialNumber.Length < 3)
					s.SerialNumber = string.Empty;

				if (s.Description.ToLower().Contains("maintenance"))
					s.Type = SupplyType.MaintenanceKit;

				if (s.Description.ToLower().Contains("separator roll"))
					s.Type = SupplyType.TransferRoller;

				if (s.Description.ToLower().Contains("hole punch box"))
					s.Type = SupplyType.HolePunchDevice;
			}
		}

		public override void LoadCountersList()
		{
			base.LoadCountersList();

			new LexmarkScan(_printerDevice).LoadCountersList();
		}

		private static void GetNpapSerialSupplies(PrinterDevice printerDevice)
		{
			List<string> psnList = new List<string>();
			try
			{
				NpapHelper npHelper = new NpapHelper(printerDevice.IpAddressResolved);
				npHelper.LoadSuppliesSerialNumber();
				psnList = npHelper.SuppliesSerialNumbers;
			}
			catch { }

			// Serials are applied by index only when both lists have the same count. A failed
			// query leaves psnList empty, so nothing changes. Entries equal to "0" or of three
			// characters or fewer are skipped.
			if (psnList.Count == printerDevice.SuppliesList.Count)
			{
				for (int i = 0; i < psnList.Count; i++)
				{
					if (!psnList[i].Equals("0")
					    && psnList[i].Length > 3)
						printerDevice.SuppliesList[i].SerialNumber = psnList[i];
				}
			}
		}
	}
}
