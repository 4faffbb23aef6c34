/*
 * Reports a fixed capability profile, firmware, counters and adjusted supplies for one
 * multifunction model. Counters come only from three other loaders run in turn on the same device;
 * the base counter loader is not called. Supplies start from the base list, and then each entry's
 * remaining value, part number or type is overwritten by fixed SNMP row indexes, chosen by supply
 * type or by description wording.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
	internal class HPLaserJetflowMFPM830 : HPStatistics
	{
		public HPLaserJetflowMFPM830(PrinterDevice printerDevice)
		{
			base._printerDevice = printerDevice;
		}

		public override string GetFirmwareVersion()
		{
			string str;
			try
			{
				// Unlike the two-part firmware readers, this one reads a single SNMP value; the
				// first two characters are dropped, and any failure returns "".
				str = this.hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", base._printerDevice)).ToString().Remove(0, 2);
			}
			catch
			{
				str = "";
			}
			return str;
		}

		/// <summary>
		/// Capability flags are constants for this model: all are true except colour.
		/// </summary>
		public override void GetIsCopier()
		{
			base._printerDevice.IsCopier = true;
		}

		public override void GetIsFax()
		{
			base._printerDevice.IsFax = true;
		}

		public override void GetIsColor()
		{
			base._printerDevice.IsColor = false;
		}

		public override void GetIsDuplex()
		{
			base._printerDevice.IsDuplex = true;
		}

		public override void GetIsScan()
		{
			base._printerDevice.IsScan = true;
		}

		/// <summary>
		/// HPFutureSmartDefault, HPScan and HPDuplexEngine each load into the same device's
		/// CountersList, in that order.
		/// </summary>
		public override void LoadCountersList()
		{
			(new HPFutureSmartDefault(base._printerDevice)).LoadCountersList();
			(new HPScan(base._printerDevice)).LoadCountersList();
			(new HPDuplexEngine(base._printerDevice)).LoadCountersList();
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
			foreach (Supply supply in base._printerDevice.SuppliesList)
			{
				// Toner cartridges are retyped as DEVELOPER_UNIT and re-read from row 1. Because
				// this runs first, the checks below see the new type.
				if (supply.Type == SupplyType.TONER_CARTRIDGE)
				{
					supply.Type = SupplyType.DEVELOPER_UNIT;
					supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", base._printerDevice);
					// The part number is the last space-separated token of the row-1 description,
					// so "Developer AB12" gives "AB12".
					string[] strArrays = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", base._printerDevice).ToString().Split(new char[] { ' ' });
					supply.PartNumber = strArrays[strArrays.Length - 1];
				}
				// HEAD supplies take their remaining value from row 2.
				if (supply.Type == SupplyType.HEAD)
				{
					supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", base._printerDevice);
				}
				// The "kit aliment" wording counts only while the Type is still Other; such a
				// supply reads row 3 and becomes MAINTENANCE_KIT.
				if (supply.Description.ToLower().Contains("kit aliment") && supply.Type == SupplyType.Other)
				{
					supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", base._printerDevice);
					string[] strArrays1 = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", base._printerDevice).ToString().Split(new char[] { ' ' });
					supply.PartNumber = strArrays1[strArrays1.Length - 1];
					supply.Type = SupplyType.MAINTENANCE_KIT;
				}
				// "limpiar" wording updates only the remaining value, from row 4, and keeps the
				// type.
				if (supply.Description.ToLower().Contains("limpiar"))
				{
					supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", base._printerDevice);
				}
				// IMAGING_UNIT supplies read their remaining value and part number from row 5.
				if (supply.Type == SupplyType.IMAGING_UNIT)
				{
					supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", base._printerDevice);
					string[] strArrays2 = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", base._printerDevice).ToString().Split(new char[] { ' ' });
					supply.PartNumber = strArrays2[strArrays2.Length - 1];
				}
				if (supply.Description.ToLower().Contains("kit de manute"))
				{
					supply.Type = SupplyType.SERVICE_KIT;
				}
				// Inverted test: only a description with "limpar cilindros" reaches the final
				// retype to MAINTENANCE_KIT; all other supplies skip to the next.
				if (!supply.Description.ToLower().Contains("limpar cilindros"))
				{
					continue;
				}
				supply.Type = SupplyType.MAINTENANCE_KIT;
			}
		}
	}
}
