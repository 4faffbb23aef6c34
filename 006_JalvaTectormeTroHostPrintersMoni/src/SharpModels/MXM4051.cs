/*
 * Profile for the Sharp MX M4051, marked fax capable and not colour. Capability flags are
 * constants, firmware is read over SNMP with failures turned into an empty string, and counters go
 * to the shared Sharp engine. Supplies start from the base list and then append nine fixed
 * entries. Each entry is read from a description OID and a level OID that end in the same index.
 */
using System;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
	using Supplies = JalvaTec.tormeTro.Host.Business.Supplies;
	/// <summary>
	/// Classe de tratamento dos dados do Sharp MX M4051
	/// </summary>
	internal class MXM4051 : SharpStatistics
	{
		public MXM4051(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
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

		public override string GetFirmwareVersion()
		{
			// Any exception from the read or from ToString is swallowed. The method then returns
			// an empty string and leaves FirmwareVersion as it was.
			try
			{
				_printerDevice.FirmwareVersion = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.15.1.1.6.1.1", _printerDevice).ToString();
				return _printerDevice.FirmwareVersion;
			}
			catch
			{
				return string.Empty;
			}
			
		}

		#region Supplies

		public override void LoadSuppliesList()
		{
			// Base entries come first; every block below is appended after them and none replaces
			// an existing entry.
			base.LoadSuppliesList();

			// Each block follows the same recipe: description from the .6 column and remaining
			// level from the .9 column at one index, MaxCapacity fixed at -2, Level copied from
			// StatusRemain, then a fixed colorant and supply type. For index 4 the reads are
			// .6.1.4 and .9.1.4, and the entry becomes black Toner.
			var supply = new Supplies.Supply();
			// No try block surrounds these reads, so a failing read stops the method and the
			// entries after it are not added.
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", PrinterDevice);
			supply.MaxCapacity = -2;
			// Level mirrors StatusRemain directly, since no capacity is read to scale it against.
			supply.Level = supply.StatusRemain;
			supply.ColorantValue = "Black";
			supply.Type = Supplies.SupplyType.Toner;
			_printerDevice.SuppliesList.Add(supply);

			supply = new Supplies.Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.6", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = supply.StatusRemain;
			// Non-toner parts use the colorant string NoApply, while the drum, developing unit and
			// fuser entries still carry Black.
			supply.ColorantValue = "NoApply";
			supply.Type = Supplies.SupplyType.FuserKit;
			_printerDevice.SuppliesList.Add(supply);

			supply = new Supplies.Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.10", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = supply.StatusRemain;
			supply.ColorantValue = "Black";
			supply.Type = Supplies.SupplyType.DrumUnit;
			_printerDevice.SuppliesList.Add(supply);

			supply = new Supplies.Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.14", _printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.14", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = supply.StatusRemain;
			supply.ColorantValue = "Black";
			supply.Type = Supplies.SupplyType.DevelopingUnit;
			_printerDevice.SuppliesList.Add(supply);

			supply = new Supplies.Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.16", _printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.16", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = supply.StatusRemain;
			supply.ColorantValue = "NoApply";
			supply.Type = Supplies.SupplyType.TransferUnit;
			_printerDevice.SuppliesList.Add(supply);

			supply = new Supplies.Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.18", _printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.18", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = supply.StatusRemain;
			supply.ColorantValue = "NoApply";
			supply.Type = Supplies.SupplyType.TonerCartridge;
			_printerDevice.SuppliesList.Add(supply);

			supply = new Supplies.Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.19", _printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.19", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = supply.StatusRemain;
			supply.ColorantValue = "NoApply";
			supply.Type = Supplies.SupplyType.StapleCartridge;
			_printerDevice.SuppliesList.Add(supply);

			supply = new Supplies.Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.21", _printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.21", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = supply.StatusRemain;
			supply.ColorantValue = "NoApply";
			supply.Type = Supplies.SupplyType.WasteBox;
			_printerDevice.SuppliesList.Add(supply);

			// The indexes are not contiguous (4, 6, 10, 14, 16, 18, 19, 21, 28). Adding a part
			// means setting both its .6 and .9 OIDs to the same index.
			supply = new Supplies.Supply();
			supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.28", _printerDevice).ToString();
			supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.28", PrinterDevice);
			supply.MaxCapacity = -2;
			supply.Level = supply.StatusRemain;
			supply.ColorantValue = "Black";
			// Index 28 is stored as Fuser, a separate type from the FuserKit entry at index 6.
			supply.Type = Supplies.SupplyType.Fuser;
			_printerDevice.SuppliesList.Add(supply);
		}

		#endregion

		#region " Counters"
		public override void LoadCountersList()
		{
			// Counter reading is delegated entirely; no model-specific OIDs are read here.
			new SharpDefaultEngine(_printerDevice).LoadCountersList();
		}
		#endregion
	}
}
