/*
 * Runs the base Xerox supply loading, then post-processes the list. Toner and imaging-unit entries
 * recognized by multilingual color words get a part number cut from the description and a capacity
 * re-read from a fixed SNMP row, and tray-1 and kit entries are retyped. Counters come from
 * XeroxVersaLinkEngine, after which the first CoversPrinted counter is dropped. The firmware
 * string is the second semicolon-separated field of the SNMP reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Core.Net.Protocols;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.StandardSettings;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	class XeroxVersaLinkC505S : XeroxStatistics
	{
		#region Constructors

		public XeroxVersaLinkC505S(PrinterDevice printerDevice)
		{
			this._printerDevice = printerDevice;
		}
		
		#endregion

		public override string GetFirmwareVersion()
		{
			try
			{
				// Takes the second ';'-separated field and turns each ', ' into '¬': 'Xerox; V1,
				// Build 2' gives 'V1¬Build 2'. A reply with no ';' throws and yields an empty
				// string.
				return SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", this._printerDevice).ToString().Split(';')[1].Trim().Replace(", ", "¬");
			}
			catch
			{
				return string.Empty;
			}
		}
		public override void LoadSuppliesList()
		{
			// The base class builds the supply list first, and this loop only adjusts the entries
			// already there.
			base.LoadSuppliesList();

			foreach (Supply supply in this._printerDevice.SuppliesList.ToList())
			{
				if (supply.Type == SupplyType.Toner)
				{
					// The color checks are independent ifs, so a description matching several
					// colors is handled by each and the last match wins. Substring matching also
					// lets short words such as 'gul' or 'sort' match inside longer words.
					if (supply.Description.ToLower().Contains("black") || supply.Description.ToLower().Contains("preto") || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("sort") || supply.Description.ToLower().Contains("czarny") || supply.Description.ToLower().Contains("svart") || supply.Description.ToLower().Contains("nero") || supply.Description.ToLower().Contains("noir") || supply.Description.ToLower().Contains("negre"))
					{
						supply.PartNumber = GetPartnumberFromDescription(supply.Description);
						// Capacity rows 1 to 4 are read for black, yellow, magenta and cyan
						// respectively, overwriting the capacity the base pass set.
						supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", this._printerDevice);
					}

					if (supply.Description.ToLower().Contains("yellow") || supply.Description.ToLower().Contains("amarelo") || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("gul") || supply.Description.ToLower().Contains("żółty") || supply.Description.ToLower().Contains("giallo") || supply.Description.ToLower().Contains("jaune") || supply.Description.ToLower().Contains("groc"))
					{
						supply.PartNumber = GetPartnumberFromDescription(supply.Description);
						supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", this._printerDevice);
					}

					if (supply.Description.ToLower().Contains("magenta"))
					{
						supply.PartNumber = GetPartnumberFromDescription(supply.Description);
						supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", this._printerDevice);
					}

					if (supply.Description.ToLower().Contains("cyan") || supply.Description.ToLower().Contains("ciano") || supply.Description.ToLower().Contains("cians") || supply.Description.ToLower().Contains("cyjan"))
					{
						supply.PartNumber = GetPartnumberFromDescription(supply.Description);
						supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", this._printerDevice);
					}
				}
				if (supply.Type == SupplyType.ImagingUnit)
				{
					// Imaging units reuse the same rows 1 to 4 for capacity and also get a fixed
					// ColorantValue.
					if (supply.Description.ToLower().Contains("black") || supply.Description.ToLower().Contains("preto") || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("sort") || supply.Description.ToLower().Contains("czarny") || supply.Description.ToLower().Contains("svart") || supply.Description.ToLower().Contains("nero") || supply.Description.ToLower().Contains("noir") || supply.Description.ToLower().Contains("negre"))
					{
						supply.PartNumber = GetPartnumberFromDescription(supply.Description);
						supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", this._printerDevice);
						supply.ColorantValue = "Black";
					}

					if (supply.Description.ToLower().Contains("yellow") || supply.Description.ToLower().Contains("amarelo") || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("gul") || supply.Description.ToLower().Contains("żółty") || supply.Description.ToLower().Contains("giallo") || supply.Description.ToLower().Contains("jaune") || supply.Description.ToLower().Contains("groc"))
					{
						supply.PartNumber = GetPartnumberFromDescription(supply.Description);
						supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", this._printerDevice);
						supply.ColorantValue = "Yellow";
					}

					if (supply.Description.ToLower().Contains("magenta"))
					{
						supply.PartNumber = GetPartnumberFromDescription(supply.Description);
						supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", this._printerDevice);
						supply.ColorantValue = "Magenta";
					}

					if (supply.Description.ToLower().Contains("cyan") || supply.Description.ToLower().Contains("ciano") || supply.Description.ToLower().Contains("cians") || supply.Description.ToLower().Contains("cyjan"))
					{
						supply.PartNumber = GetPartnumberFromDescription(supply.Description);
						supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", this._printerDevice);
						supply.ColorantValue = "Cyan";
					}
				}

				// Any description naming tray 1 in one of these languages is retyped as FuserKit,
				// whatever type it had before.
				if (supply.Description.ToLower().Contains("tray 1") || supply.Description.ToLower().Contains("bandeja 1") || supply.Description.ToLower().Contains("taca 1") || supply.Description.ToLower().Contains("skuff 1") || supply.Description.ToLower().Contains("bakke 1") || supply.Description.ToLower().Contains("safata 1") || supply.Description.ToLower().Contains("bac 1") || supply.Description.ToLower().Contains("vassoio 1"))
				{
					supply.Type = SupplyType.FuserKit;
				}

				// This runs after the tray check, so a tray-1 description that also contains 'kit'
				// ends up as Other.
				if (supply.Description.ToLower().Contains("kit"))
				{
					supply.Type = SupplyType.Other;
				}
			}
		}

		public override void LoadCountersList()
		{
			XeroxVersaLinkEngine engine = new XeroxVersaLinkEngine(this._printerDevice);
			engine.LoadCountersList();

			// Looping over a ToList copy allows Remove on the real list, and the break limits
			// removal to the first CoversPrinted counter.
			foreach (Counter counter in this._printerDevice.CountersList.ToList())
			{
				if (counter.Type == CounterType.CoversPrinted)
				{
					this._printerDevice.CountersList.Remove(counter);
					break;
				}
			}
		}
		private string GetPartnumberFromDescription(string description)
		{
			try
			{
				// The part number starts at the first '1' and has closing parentheses removed:
				// 'Black Toner (106R1)' gives '106R1'. With no '1', IndexOf gives -1, Remove
				// throws and an empty string is returned.
				int index = description.IndexOf("1");
				return description.Remove(0, index).Trim().Replace(")", "");
			}
			catch
			{
				return string.Empty;
			}
		}

	}
}
