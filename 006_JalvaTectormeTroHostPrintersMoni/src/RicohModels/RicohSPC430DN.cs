/*
 * Reads counters and a full supply list for a color printer model over SNMP. LoadCountersList adds
 * life, main, scan and duplex counters. LoadSuppliesList builds the supply list itself instead of
 * calling the base. It walks description entries until one fails or comes back empty, then fills
 * colorant index, colorant value, unit and type by position. Finally ReadLevel matches vendor
 * toner descriptions to those entries by exact text to set their levels. The later passes treat
 * list position i as device entry i + 1.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohSPC430DN : RicohStatistics
	{
		#region [Ctor]
		public RicohSPC430DN(PrinterDevice pd)
		{
			_printerDevice = pd;
		}
		#endregion //Ctor]
		#region [Abstracts]
		public override void LoadCountersList()
		{
			//Total Impresso
			Counter counter = new Counter(CounterType.LifeCount);
			counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
			Statistic.AddCounter(_printerDevice, counter);

			//Total de página impressa
			counter = new Counter(CounterType.Main);
			counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", _printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.3", _printerDevice);
			// Color = Total - Mono. For example, 1200 total and 900 mono give 300 color.
			counter.Color = counter.Total - counter.Mono;
			Statistic.AddCounter(_printerDevice, counter);

			//Total de página digitalizada
			counter = new Counter(CounterType.Scan);
			counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.33", _printerDevice);
			Statistic.AddCounter(_printerDevice, counter);

			//Total duplex
			counter = new Counter(CounterType.Duplex);
			counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.34", _printerDevice);
			Statistic.AddCounter(_printerDevice, counter);
		}

		public override void LoadSuppliesList()
		{
			string oidDescription = oIDDescriptionInitial;
			// Entries are requested at increasing indexes from 1. The loop ends at the first SNMP
			// error or empty description, so a gap in the numbering stops the walk early.
			int index = 1;
			while (true)
			{
				Supply supply = new Supply();
				try
				{
					object value = SnmpHelper.GetResponse(oidDescription + index.ToString(), _printerDevice);
					// A plain string is used as is, and an OctetString goes through hexToString.
					// Either way the same three character replacements are applied.
					if (value is string)
					{
						supply.Description = value.ToString();
						supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
					}
					else if (value is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
					{
						if (value is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
						{
							supply.Description = hexToString((JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)value);
						}
						supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
					}
				}
				catch
				{
					break;
				}
				if (supply.Description.Length == 0)
					break;

				Statistic.AddSupply(_printerDevice, supply);
				index++;
			}


			string oidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

			for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
			{
				Supply supply = _printerDevice.SuppliesList[i];
				try
				{
					// A failed read leaves ColorantIndex at 0 and ClientControlID unset, which
					// sends that entry to the description-based guess below.
					supply.ColorantIndex = SnmpHelper.GetResponseInt32(oidColorantIndex + Convert.ToString(i + 1), _printerDevice);
					supply.ClientControlID = oidDescription + Convert.ToString(i + 1);
				}
				catch
				{
					supply.ColorantIndex = 0;
				}
			}

			string oidColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";

			foreach (Supply supply in _printerDevice.SuppliesList)
			{
				try
				{
					// Index 0 means there is no colorant link. The color is guessed from color
					// words in the lowercased description, falling back to "NoApply" when none
					// match.
					if (supply.ColorantIndex == 0)
					{
						if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
						{
							supply.ColorantValue = "black"; continue;
						}
						else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
						{
							supply.ColorantValue = "cyan"; continue;
						}
						else if (supply.Description.ToLower().IndexOf("magenta") > -1)
						{
							supply.ColorantValue = "magenta"; continue;
						}
						else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo"))
						{
							supply.ColorantValue = "yellow"; continue;
						}
						else
						{
							supply.ColorantValue = "NoApply"; continue;
						}
					}
					// Otherwise the colorant name is read by index. A failure there is swallowed
					// and leaves ColorantValue as it was.
					try
					{ supply.ColorantValue = SnmpHelper.GetResponse(oidColorantValue + supply.ColorantIndex.ToString(), _printerDevice).ToString(); }
					catch { }

				}
				catch
				{
					supply.ColorantValue = "NoApply";
				}
			}

			string oidType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
			string oidUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

			for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
			{
				Supply supply = _printerDevice.SuppliesList[i];
				// MaxCapacity is always -2 here. Unit and Type are read without a try, so an SNMP
				// error in this pass leaves the method.
				supply.MaxCapacity = -2;
				supply.Unit = SnmpHelper.GetResponseInt32(oidUnit + Convert.ToString(i + 1), _printerDevice);
				supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidType + Convert.ToString(i + 1), _printerDevice);
			}

			ReadLevel(_printerDevice.SuppliesList, _printerDevice.Model);
		}

		/// <summary>
		/// Reads one vendor description and level per supply position, then copies each level onto
		/// the first supply with exactly the same Description. Supplies with no match keep their
		/// earlier values, and a level that does not parse is stored as 0.
		/// </summary>
		private void ReadLevel(List<Supply> supplies, string model)
		{
			List<RicohToner> teners = new List<RicohToner>();
			for (int i = 0; i < supplies.Count; i++)
			{
				RicohToner toner = new RicohToner();
				toner.ClientControlID = ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3." + (i + 1).ToString();
				toner.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3." + (i + 1).ToString(), _printerDevice).ToString();
				int level = 0;
				if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5." + (i + 1).ToString(), _printerDevice).ToString(), out level))
				{
					toner.Level = level;
				}
				teners.Add(toner);
			}

			foreach (Supply supply in supplies)
			{
				// Only the first waste toner entry gets -3 in both StatusRemain and Level. A later
				// exact description match would overwrite it.
				if (supply.Type == SupplyType.WasteToner)
				{
					supply.StatusRemain = supply.Level = -3;
					break;
				}
			}

			foreach (RicohToner toner in teners)
			{
				for (int i = 0; i < supplies.Count; i++)
				{
					if (supplies[i].Description.Equals(toner.Description))
					{
						supplies[i].StatusRemain = supplies[i].Level = toner.Level;
						break;
					}
				}
			}

		}

		#endregion //Abstracts
	}
}
