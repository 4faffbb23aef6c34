/*
 * Adjusts base-class counters and supplies for a family of multifunction devices. The base Copies
 * and Scans counters are removed and replaced with counters that each sum one column over three
 * table rows. For supplies, each gets a colorant name from its description. Toner supplies then
 * re-read capacity by colour, non-fuser supplies get a part number parsed from the description,
 * and two description phrases retype a supply.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkcentreEngine : XeroxStatistics
	{
		#region Constructor

		public XeroxWorkcentreEngine(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}

		#endregion Constructor

		#region Methods

		public override void LoadCountersList()
		{
			base.LoadCountersList();
			// ToList iterates over a copy, so removing from CountersList inside the loop does not
			// invalidate the enumeration.
			foreach (Counter counter in _printerDevice.CountersList.ToList())
			{
				if (counter.Type.Equals(CounterType.Copies) || counter.Type.Equals(CounterType.Scans))
				{
					_printerDevice.CountersList.Remove(counter);
				}
			}

			// Copies sums the entries ending .13 for rows 10, 11 and 12; for example, 100 + 20 + 5
			// gives 125. Scans sums the .14 entries the same way.
			var copier = new Counter(CounterType.Copies);
			copier.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.13", _printerDevice);
			copier.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.11.20.13", _printerDevice);
			copier.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.13", _printerDevice);
			Statistic.AddCounter(_printerDevice, copier);

			var scanned = new Counter(CounterType.Scans);
			scanned.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.14", _printerDevice);
			scanned.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.11.20.14", _printerDevice);
			scanned.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.14", _printerDevice);
			Statistic.AddCounter(_printerDevice, scanned);
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();

			foreach (Supply supply in _printerDevice.SuppliesList)
			{
				// This must run first, because GetMaxCapacity picks its SNMP row from
				// ColorantValue.
				GetColorantValue(supply);

				if (supply.Type != SupplyType.CartridgePrinthead)
				{
					if (supply.Type.Equals(SupplyType.Ink))
					{
						GetMaxCapacity(supply);
					}
					if (supply.Type != SupplyType.Fuser)
					{
						GetPartNumber(supply);
					}
				}

				// Retyping comes after the capacity and part-number steps, so the new type does
				// not change which of those steps ran.
				if(supply.Description.ToLower().Contains("transfer belt"))
                {
					supply.Type = SupplyType.BeltCleanerAssembly;
                }
				if(supply.Description.ToLower().Contains("second bias"))
                {
					supply.Type = SupplyType.ImagingUnit;
				}

				if (supply.SerialNumber.ToLower().Contains("unknown"))
				{
					supply.SerialNumber = "";
				}
			}
		}

		private void GetMaxCapacity(Supply supply)
		{
			try
			{
				// ColorantValue holds at most one colour name, so at most one read happens.
				// 'NoApply' matches none and keeps the base capacity. Any exception sets -2.
				if (supply.ColorantValue.ToLower().IndexOf("black") > -1)
				{
					supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
				}
				if (supply.ColorantValue.ToLower().IndexOf("cyan") > -1)
				{
					supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
				}
				if (supply.ColorantValue.ToLower().IndexOf("magenta") > -1)
				{
					supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", _printerDevice);
				}
				if (supply.ColorantValue.ToLower().IndexOf("yellow") > -1)
				{
					supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", _printerDevice);
				}
			}
			catch
			{
				supply.MaxCapacity = -2;
			}
		}

		private static void GetColorantValue(Supply supply)
		{
			// Checks stop at the first match, in the order black, cyan, magenta, yellow. The 'r1'
			// alternative requires a printhead, but 'r2' to 'r4' match any supply whose
			// description contains them.
			if (supply.Description.ToLower().IndexOf("black") > -1 || (supply.Description.ToLower().Contains("r1") && supply.Type == SupplyType.CartridgePrinthead))
			{
				supply.ColorantValue = "Black";
				return;
			}
			if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("r2"))
			{
				supply.ColorantValue = "Cyan";
				return;
			}
			if (supply.Description.ToLower().IndexOf("magenta") > -1 || supply.Description.ToLower().Contains("r3"))
			{
				supply.ColorantValue = "Magenta";
				return;
			}
			if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("r4"))
			{
				supply.ColorantValue = "Yellow";
				return;
			}

			supply.ColorantValue = "NoApply";
		}

		private static void GetPartNumber(Supply supply)
		{
			try
			{
				// Takes the text from the first 'pn ' to the end, then drops three characters
				// while 'pn' remains in it; for example, 'Toner, PN 106R01294' gives '106R01294'.
				// With no 'pn ', the index is -1, Substring throws and the catch blanks the part
				// number.
				var index = supply.Description.ToLower().IndexOf("pn ");
				var lenght = supply.Description.Length - index;
				supply.PartNumber = supply.Description.Substring(index, lenght).TrimEnd();
				if (supply.PartNumber.ToLower().Contains("pn"))
				{
					supply.PartNumber = supply.PartNumber.Remove(0, 3);
				}
			}
			catch
			{
				supply.PartNumber = "";
			}
		}

		#endregion Methods
	}
}
