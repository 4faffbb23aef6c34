/*
 * Fills the shared PrinterDevice held by the base class with one model's fixed capability flags,
 * firmware text, usage counters and supplies. The capability methods assign constants and never
 * query the device. Firmware and the extra counters and supplies come from SNMP reads through
 * SnmpHelper. LoadCountersList stacks three other loaders onto the same device list before it
 * replaces one counter and appends eight more. LoadSuppliesList lets the base build the list,
 * reclassifies entries by matching description wording in several languages, and then appends
 * three supplies read by row index, so the keyword pass never sees those three.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
	internal class HPLaserJetFlowMFPE82540 : HPStatistics
	{
		private PrinterDevice printerDevice;

		/// <summary>
		/// Only stores the device in the base field; no SNMP traffic happens until a loader or
		/// getter is called.
		/// </summary>
		public HPLaserJetFlowMFPE82540(PrinterDevice printerDevice)
		{
			base._printerDevice = printerDevice;
		}

		/// <summary>
		/// This capability flag and the four that follow are fixed for this model and set without
		/// contacting the device.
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
		/// Builds the firmware text from two SNMP values, each converted by hexToString and then
		/// stripped of its first two characters.
		/// </summary>
		public override string GetFirmwareVersion()
		{
			string str;
			try
			{
				// Remove(0, 2) throws on a converted string shorter than two characters; that
				// case, like a failed SNMP read or conversion, lands in the catch below.
				string str1 = this.hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", base._printerDevice).ToString()).Remove(0, 2);
				string str2 = this.hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", base._printerDevice).ToString()).Remove(0, 2);
				// Joins the two parts with "¬". For example, converted values "ab123" and "cd456"
				// give "123¬456".
				str = string.Concat(str1, "¬", str2);
			}
			catch
			{
				// Any failure in either read returns an empty string rather than half a version.
				str = string.Empty;
			}
			return str;
		}

		/// <summary>
		/// The order matters: the base loader runs first, then HPDefaultModel and HPDuplexEngine
		/// add to the same device's CountersList, and only then is the scan-group entry replaced.
		/// </summary>
		public override void LoadCountersList()
		{
			base.LoadCountersList();
			(new HPDefaultModel(base._printerDevice)).LoadCountersList();
			(new HPDuplexEngine(base._printerDevice)).LoadCountersList();
			// Enumerates a ToList copy because the loop removes from CountersList, and removing
			// from a List while enumerating it directly throws InvalidOperationException.
			foreach (Counter counter in (
				from c in base._printerDevice.CountersList
				select c).ToList<Counter>())
			{
				if (counter.Type != CounterType.HRDEVICEPRINTEROPTIONS_SCANGROUP)
				{
					continue;
				}
				// Only the first scan-group counter is removed; the break stops the search, so any
				// later duplicates stay in the list.
				base._printerDevice.CountersList.Remove(counter);
				break;
			}
			// The scan-group value is re-read directly by SNMP and re-added through
			// Statistic.AddCounter in place of the removed entry.
			Counter counter1 = new Counter(CounterType.HRDEVICEPRINTEROPTIONS_SCANGROUP)
			{
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.2.0", base._printerDevice)
			};
			// Every counter added here is mono only, so Total copies Mono. For example, a reading
			// of 1500 gives Mono 1500 and Total 1500.
			counter1.Total = counter1.Mono;
			Statistic.AddCounter(base._printerDevice, counter1);
			// The remaining seven counters follow the same pattern; they differ only in counter
			// type and in the arc just before the final ".0" of the OID.
			Counter counter2 = new Counter(CounterType.Fax_Sent)
			{
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.258.0", base._printerDevice)
			};
			counter2.Total = counter2.Mono;
			Statistic.AddCounter(base._printerDevice, counter2);
			Counter counter3 = new Counter(CounterType.Adf)
			{
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", base._printerDevice)
			};
			counter3.Total = counter3.Mono;
			Statistic.AddCounter(base._printerDevice, counter3);
			Counter counter4 = new Counter(CounterType.SE)
			{
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.10.0", base._printerDevice)
			};
			counter4.Total = counter4.Mono;
			Statistic.AddCounter(base._printerDevice, counter4);
			Counter counter5 = new Counter(CounterType.JBIG)
			{
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.25.0", base._printerDevice)
			};
			counter5.Total = counter5.Mono;
			Statistic.AddCounter(base._printerDevice, counter5);
			Counter counter6 = new Counter(CounterType.EMAIL)
			{
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.26.0", base._printerDevice)
			};
			counter6.Total = counter6.Mono;
			Statistic.AddCounter(base._printerDevice, counter6);
			Counter counter7 = new Counter(CounterType.FTP)
			{
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.27.0", base._printerDevice)
			};
			counter7.Total = counter7.Mono;
			Statistic.AddCounter(base._printerDevice, counter7);
			Counter counter8 = new Counter(CounterType.WEBSCAN)
			{
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.101.0", base._printerDevice)
			};
			counter8.Total = counter8.Mono;
			Statistic.AddCounter(base._printerDevice, counter8);
		}

		/// <summary>
		/// Runs the base supply loader first, then adjusts each entry it produced, and finally
		/// appends three supplies of its own.
		/// </summary>
		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
			foreach (Supply supply in base._printerDevice.SuppliesList)
			{
				// Every test lowercases the description and checks Contains against one phrase per
				// language. The tests are independent ifs, so one supply can match several of them
				// and a later Type assignment overrides an earlier one.
				if (supply.Description.ToLower().Contains("preto") || supply.Description.ToLower().Contains("black") || supply.Description.ToLower().Contains("zwart") || supply.Description.ToLower().Contains("czarny") || supply.Description.ToLower().Contains("negre") || supply.Description.ToLower().Contains("nero") || supply.Description.ToLower().Contains("noir") || supply.Description.ToLower().Contains("dubh"))
				{
					// Only ColorantValue changes here; Type and PartNumber are left to the checks
					// below.
					supply.ColorantValue = "black";
				}
				// Cartridge wording only fills PartNumber, parsed from the description by the base
				// helper, and keeps the Type the base loader gave.
				if (supply.Description.ToLower().Contains("cartucho preto") || supply.Description.ToLower().Contains("black cartridge") || supply.Description.ToLower().Contains("cartucho negro") || supply.Description.ToLower().Contains("zwarte cartridge") || supply.Description.ToLower().Contains("czarny nabój") || supply.Description.ToLower().Contains("cartutx negre") || supply.Description.ToLower().Contains("cartuccia nera") || supply.Description.ToLower().Contains("cartouche noire") || supply.Description.ToLower().Contains("datha dubh"))
				{
					supply.PartNumber = HPStatistics.GetPartNumberFromDescription(supply.Description);
				}
				// This drum and developer wording, and the list that follows, also only fill
				// PartNumber, with no change of Type.
				if (supply.Description.ToLower().Contains("tambor preto") || supply.Description.ToLower().Contains("black drum") || supply.Description.ToLower().Contains("tambor negro") || supply.Description.ToLower().Contains("zwarte ontwikkelaar") || supply.Description.ToLower().Contains("czarny deweloper") || supply.Description.ToLower().Contains("desenvolupador negre") || supply.Description.ToLower().Contains("sviluppatore nero") || supply.Description.ToLower().Contains("développeur noir") || supply.Description.ToLower().Contains("forbróir dubh"))
				{
					supply.PartNumber = HPStatistics.GetPartNumberFromDescription(supply.Description);
				}
				if (supply.Description.ToLower().Contains("revelador preto") || supply.Description.ToLower().Contains("black developer") || supply.Description.ToLower().Contains("revelador negro") || supply.Description.ToLower().Contains("zwarte trommel") || supply.Description.ToLower().Contains("czarny beben") || supply.Description.ToLower().Contains("tambor negre") || supply.Description.ToLower().Contains("tamburo nero") || supply.Description.ToLower().Contains("tambour noir") || supply.Description.ToLower().Contains("druma dubh"))
				{
					supply.PartNumber = HPStatistics.GetPartNumberFromDescription(supply.Description);
				}
				// Transfer belt wording likewise keeps its Type and only gets a PartNumber.
				if (supply.Description.ToLower().Contains("transferir correia") || supply.Description.ToLower().Contains("transfer belt") || supply.Description.ToLower().Contains("cinta de transferencia") || supply.Description.ToLower().Contains("overdrachtband") || supply.Description.ToLower().Contains("pasek transferu") || supply.Description.ToLower().Contains("cinturó de transferència") || supply.Description.ToLower().Contains("cinghia di trasferimento") || supply.Description.ToLower().Contains("courroie de transfert") || supply.Description.ToLower().Contains("aistriú creasa"))
				{
					supply.PartNumber = HPStatistics.GetPartNumberFromDescription(supply.Description);
				}
				// Toner collection unit wording is reclassified as WASTE_TONER_BOTTLE.
				if (supply.Description.ToLower().Contains("unid col toner") || supply.Description.ToLower().Contains("toner collection unit") || supply.Description.ToLower().Contains("unidad de recogida de tóner") || supply.Description.ToLower().Contains("tonerafvaleenheid") || supply.Description.ToLower().Contains("modu zbiorczy tonera") || supply.Description.ToLower().Contains("unitat de recollida de tòner") || supply.Description.ToLower().Contains("unità di raccolta del toner") || supply.Description.ToLower().Contains("unité de collecte de toner") || supply.Description.ToLower().Contains("aonad bailiúcháin tonóra"))
				{
					supply.Type = SupplyType.WASTE_TONER_BOTTLE;
					supply.PartNumber = HPStatistics.GetPartNumberFromDescription(supply.Description);
				}
				// ADF pickup rollers, and the separator rollers checked next, both become
				// MAINTENANCE_KIT.
				if (supply.Description.ToLower().Contains("rolete coletor adf") || supply.Description.ToLower().Contains("adf pickup roller") || supply.Description.ToLower().Contains("rodillo de recogida adf") || supply.Description.ToLower().Contains("adf-oppakrol") || supply.Description.ToLower().Contains("rolka pobierająca adf") || supply.Description.ToLower().Contains("rodet de recollida adf") || supply.Description.ToLower().Contains("rullo di prelievo adf") || supply.Description.ToLower().Contains("rouleau d'entraînement adf") || supply.Description.ToLower().Contains("sorcóir pickup adf"))
				{
					supply.Type = SupplyType.MAINTENANCE_KIT;
					supply.PartNumber = HPStatistics.GetPartNumberFromDescription(supply.Description);
				}
				if (supply.Description.ToLower().Contains("rolete separador adf") || supply.Description.ToLower().Contains("adf separator roller") || supply.Description.ToLower().Contains("rodillo separador adf") || supply.Description.ToLower().Contains("adf-scheidingsrol") || supply.Description.ToLower().Contains("rolka separatora adf") || supply.Description.ToLower().Contains("corró separador adf") || supply.Description.ToLower().Contains("rullo separatore adf") || supply.Description.ToLower().Contains("rouleau séparateur adf") || supply.Description.ToLower().Contains("sorcóir deighilteora adf "))
				{
					supply.Type = SupplyType.MAINTENANCE_KIT;
					supply.PartNumber = HPStatistics.GetPartNumberFromDescription(supply.Description);
				}
				// The condition is inverted: a supply without any fuser-kit phrase skips to the
				// next one, and a match becomes FUSER_KIT as the final step for that supply.
				if (!supply.Description.ToLower().Contains("kit do fusor") && !supply.Description.ToLower().Contains("fuser kit") && !supply.Description.ToLower().Contains("kit de fusor ") && !supply.Description.ToLower().Contains("fuserkit") && !supply.Description.ToLower().Contains("zestaw utrwalacza") && !supply.Description.ToLower().Contains("kit de fusió") && !supply.Description.ToLower().Contains("kit fusore") && !supply.Description.ToLower().Contains("kit de fusion") && !supply.Description.ToLower().Contains("trealamh fuser"))
				{
					continue;
				}
				supply.Type = SupplyType.FUSER_KIT;
			}
			// Each of the three appended supplies reads its description and remaining value from
			// the same row index, 12, 13 and 14 in turn. The description and remaining-value OIDs
			// differ only in the column arc, 6 or 9.
			Supply supply1 = new Supply();
			supply1.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.12", base._printerDevice).ToString();
			supply1.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.12", base.PrinterDevice);
			// MaxCapacity and Level are fixed negative values here, not device readings.
			supply1.MaxCapacity = -2;
			supply1.Level = -3;
			// Only this first appended supply gets a PartNumber; the other two leave it unset.
			supply1.PartNumber = HPStatistics.GetPartNumberFromDescription(supply1.Description);
			supply1.Type = SupplyType.MAINTENANCE_KIT;
			// Added straight to SuppliesList rather than through Statistic.AddSupply, and after
			// the keyword loop, so the reclassification above never applies to it.
			base._printerDevice.SuppliesList.Add(supply1);
			Supply supply2 = new Supply();
			supply2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.13", base._printerDevice).ToString();
			supply2.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.13", base.PrinterDevice);
			supply2.MaxCapacity = -2;
			supply2.Level = -3;
			supply2.Type = SupplyType.MAINTENANCE_KIT;
			base._printerDevice.SuppliesList.Add(supply2);
			Supply supply3 = new Supply();
			supply3.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.14", base._printerDevice).ToString();
			supply3.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.14", base.PrinterDevice);
			supply3.MaxCapacity = -2;
			supply3.Level = -3;
			supply3.Type = SupplyType.MAINTENANCE_KIT;
			base._printerDevice.SuppliesList.Add(supply3);
		}
	}
}
