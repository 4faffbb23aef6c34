/*
 * Gathers the firmware version, usage counters and supply details for one printer model from two
 * sources: XML documents fetched once in the constructor and SNMP queries made on each call. The
 * constructor must run first, because every method reads the three cached documents.
 * LoadCountersList lets the base class and a rules helper fill the device's counter list, prunes
 * or zeroes some entries, then adds counters parsed from the usage document. LoadSuppliesList
 * builds the supply list from numbered SNMP rows, fills in colorant, capacity, level and part
 * data, then overlays serial and part numbers from the consumable document.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Text.RegularExpressions;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
	/// <summary>
	/// Works on the shared _printerDevice, writing results straight into its CountersList and
	/// SuppliesList instead of returning them.
	/// </summary>
	class HPPageWideManagedMFPP7774060z : HPStatistics
	{
        /// <summary>
        /// Usage document read by LoadCountersList for page, impression, duplex and scan counts.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Product configuration document read only by GetFirmwareVersion.
        /// </summary>
        private XmlDocument xmlDocProductConfigDyn;
        /// <summary>
        /// Consumable document read at the end of LoadSuppliesList to match cartridges by type and
        /// colorant.
        /// </summary>
        private XmlDocument xmlDocConsumableConfigDyn;

        public HPPageWideManagedMFPP7774060z( PrinterDevice printerDevice)
            : base()
        {
            _printerDevice = printerDevice;

            // All three documents are fetched here once, so the counters and supplies read later
            // reflect the device state at construction time.
            HPXmlHelper helper = new HPXmlHelper(_printerDevice, null);
            this.xmlDoc = helper.GetProductUsageDyn();
            this.xmlDocProductConfigDyn = helper.GetProductConfigDyn();
            this.xmlDocConsumableConfigDyn = helper.GetConsumableConfigDyn();
        }
        public override string GetFirmwareVersion()
		{
			string value = string.Empty;
			// The XPath prefixes below resolve only through these managers, so each prefix used in
			// a query must be registered first.
			XmlNamespaceManager xmlNsManagerProductConfigDyn = new XmlNamespaceManager(this.xmlDocProductConfigDyn.NameTable);
			 xmlNsManagerProductConfigDyn.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
				 xmlNsManagerProductConfigDyn.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
				 xmlNsManagerProductConfigDyn.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
			XmlNamespaceManager xmlNsManagerDictionary = new XmlNamespaceManager(this.xmlDocProductConfigDyn.NameTable);
			xmlNsManagerDictionary.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
			// When several Version nodes match, the loop keeps the last Revision; with no match
			// the result stays empty. A Version node without a Revision child throws here, and
			// nothing in this method catches it.
			foreach (XmlNode node in this.xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version",
				xmlNsManagerProductConfigDyn))
			{
				value = node.SelectSingleNode("dd:Revision", xmlNsManagerDictionary).InnerText;
			}
			return value;
		}
		public override void LoadCountersList()
		{
			// The base class and the rules helper fill the counter list first; the loop below then
			// edits what they produced.
			base.LoadCountersList();
			HPThirdAccentCountersRule countersRule = new HPThirdAccentCountersRule(this._printerDevice);
			countersRule.LoadCountersList();
			// Iterates over a copy because counters are removed from the live list inside the
			// loop, and changing a List while enumerating it throws.
			foreach (Counter counter in new List<Counter>(this._printerDevice.CountersList))
			{
				if (counter.Type == CounterType.ColorFront)
				{
					// The chained assignment sets Color to 0 and then Mono to that same 0, so
					// ColorFront counters keep their type with both parts cleared.
					counter.Mono = (counter.Color = 0);
				}
				// These types are removed here; Duplex and Scan are added again below from the
				// XML, so the XML values take their place.
				if (counter.Type == CounterType.Print || counter.Type == CounterType.Fax || counter.Type == CounterType.Copy || counter.Type == CounterType.Duplex || counter.Type == CounterType.Scan)
				{
					this._printerDevice.CountersList.Remove(counter);
				}
			}
			try
			{
				XmlNamespaceManager xmlNsManagerPduDyn = new XmlNamespaceManager(xmlDoc.NameTable);
				xmlNsManagerPduDyn.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
				XmlNamespaceManager xmlNsManagerDictionary = new XmlNamespaceManager(xmlDoc.NameTable);
				xmlNsManagerDictionary.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
				foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlNsManagerPduDyn))
				{
					Counter counter = new Counter(CounterType.PrintedPages);
					// Example: 1200 monochrome and 300 color impressions give a PrintedPages total
					// of 1500.
					counter.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", xmlNsManagerDictionary).InnerText);
					counter.Color = Convert.ToInt32(node.SelectSingleNode("dd:ColorImpressions", xmlNsManagerDictionary).InnerText);
					counter.Total = counter.Mono + counter.Color;
					Statistic.AddCounter(_printerDevice, counter);
					counter = new Counter(CounterType.PrintedImpressions);
					// The equivalent values are parsed as doubles with the invariant culture and
					// then truncated, so "1234.7" becomes 1234 whatever the machine's locale.
					counter.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", xmlNsManagerDictionary).InnerText, CultureInfo.InvariantCulture);
					counter.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", xmlNsManagerDictionary).InnerText, CultureInfo.InvariantCulture);
					counter.Color = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", xmlNsManagerDictionary).InnerText, CultureInfo.InvariantCulture);
					Statistic.AddCounter(_printerDevice, counter);
					counter = new Counter(CounterType.Duplex);
					counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", xmlNsManagerDictionary).InnerText);
					Statistic.AddCounter(_printerDevice, counter);
				}

				// A device without a scanner subunit yields no nodes here, so no Scan counter is
				// added.
				foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", xmlNsManagerPduDyn))
				{
					Counter counter = new Counter(CounterType.Scan);
					counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:ScanImages", xmlNsManagerDictionary).InnerText);
					Statistic.AddCounter(_printerDevice, counter);
				}
			}
			catch (Exception) { }
		}
		/// <summary>
		/// Any parse or lookup failure in this block is swallowed, and the counters added before
		/// the failure stay in the list.
		/// </summary>
		public override void LoadSuppliesList()
		{
			// Replaces any existing list, so each call rebuilds the supplies from scratch.
			_printerDevice.SuppliesList = new List<Supply>();
			int index = 1;
			string oidValue = "";
			Supply sp;
			// Walks the description rows from index 1 upward and stops at the first query that
			// throws or at the first empty description. With three rows the supplies get indexes
			// 1, 2 and 3, and index 4 ends the loop.
			while (true)
			{
				sp = new Supply();
				try
				{
					object response = SnmpHelper.GetResponse(oIDDescriptionInitial + index, _printerDevice);
					if (response is string)
					{
						sp.Description = response.ToString();
						// Swaps certain characters in the reply for ç and ã, and the same swap is
						// applied to octet-string replies below.
						sp.Description = sp.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
					}
					else if (response is Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
					{
						if (response as Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
						{
							// Octet-string replies go through hexToString and are not used with
							// ToString.
							sp.Description = hexToString(response);
						}
						sp.Description = sp.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
					}
				}
				catch
				{
					break;
				}
				if (sp.Description.Length == 0)
				{
					break;
				}
				Statistic.AddSupply(_printerDevice, sp);
				index++;
			}
			index = 0;
			oidValue = ".1.3.6.1.2.1.43.11.1.1.3.1.";
			// Every later SNMP loop uses list position plus one as the row number, so it relies on
			// the list order matching the rows read above.
			for (index = 0; index < _printerDevice.SuppliesList.Count; index++)
			{
				Supply s = _printerDevice.SuppliesList[index];
				s.ColorantIndex = SnmpHelper.GetResponseInt32(oidValue + Convert.ToString(index + 1), _printerDevice);
				// Stores the dotted row identifier for this supply without the leading dot used by
				// the other queries.
				s.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(index + 1);
			}
			index = 0;
			oidValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
			for (index = 0; index < _printerDevice.SuppliesList.Count; index++)
			{
				Supply s = _printerDevice.SuppliesList[index];
				// A colorant index of 0 means no colorant row can be queried, so the colour is
				// guessed from keywords in the description instead.
				if (s.ColorantIndex == 0)
				{
					// Matching is case-insensitive and checked in the order black, cyan, magenta,
					// yellow, so a description containing two colour words takes the first one
					// found. Anything unmatched becomes "NoApply".
					if (s.Description.ToLower().IndexOf("black") > -1 || s.Description.ToLower().Contains("negro") || s.Description.ToLower().Contains("preto"))
					{
						s.ColorantValue = "black";
					}
					else if (s.Description.ToLower().IndexOf("cyan") > -1 || s.Description.ToLower().Contains("ciano"))
					{
						s.ColorantValue = "cyan";
					}
					else if (s.Description.ToLower().IndexOf("magenta") > -1)
					{
						s.ColorantValue = "magenta";
					}
					else if (s.Description.ToLower().IndexOf("yellow") > -1 || s.Description.ToLower().Contains("amarillo") || s.Description.ToLower().Contains("amarelo"))
					{
						s.ColorantValue = "yellow";
					}
					else
					{
						s.ColorantValue = "NoApply";
					}
				}
				else
				{
					try
					{
						// Reads the colorant name at the row given by ColorantIndex, not at the
						// supply's own row, and maps it with the same keyword rules. If the query
						// throws, ColorantValue keeps its previous value.
						s.ColorantValue = SnmpHelper.GetResponse(oidValue + s.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
						if (s.ColorantValue.ToLower().IndexOf("black") > -1 || s.ColorantValue.ToLower().Contains("negro") || s.ColorantValue.ToLower().Contains("preto"))
						{
							s.ColorantValue = "black";
						}
						else if (s.ColorantValue.ToLower().IndexOf("cyan") > -1 || s.ColorantValue.ToLower().Contains("ciano"))
						{
							s.ColorantValue = "cyan";
						}
						else if (s.ColorantValue.ToLower().IndexOf("magenta") > -1)
						{
							s.ColorantValue = "magenta";
						}
						else if (s.ColorantValue.ToLower().IndexOf("yellow") > -1 || s.ColorantValue.ToLower().Contains("amarillo") || s.ColorantValue.ToLower().Contains("amarelo"))
						{
							s.ColorantValue = "yellow";
						}
						else
						{
							s.ColorantValue = "NoApply";
						}
					}
					catch { }
				}
			}
			index = 0;
			string maxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
			string level = ".1.3.6.1.2.1.43.11.1.1.9.1.";
			string type = ".1.3.6.1.2.1.43.11.1.1.5.1.";
			string unit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
			for (index = 0; index < _printerDevice.SuppliesList.Count; index++)
			{
				Supply s = _printerDevice.SuppliesList[index];
				s.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacity + Convert.ToString(index + 1), this._printerDevice);
				// The raw integer is cast straight to SupplyType, so a value with no named member
				// is still stored.
				s.Type = (SupplyType)SnmpHelper.GetResponseInt32(type + Convert.ToString(index + 1), this._printerDevice);
				s.Level = SnmpHelper.GetResponseInt32(level + Convert.ToString(index + 1), this._printerDevice);
				s.Unit = SnmpHelper.GetResponseInt32(unit + Convert.ToString(index + 1), this._printerDevice);
			}
			index = 0;
			int pos;
			int len;
			string str;
			foreach (Supply s in _printerDevice.SuppliesList)
			{
				try
				{
					// Takes the last space-separated word of the description as the part number
					// candidate. A description with no space gives pos -1, Substring throws, and
					// the catch leaves PartNumber empty.
					pos = s.Description.LastIndexOf(" ");
					len = s.Description.Length - pos;
					str = s.Description.Substring(pos, len).Trim();
					Regex r = new Regex("\\S\\S\\d\\d\\d\\S");
					// The pattern is two non-space characters, three digits and one more non-space
					// character, and the length check makes it cover the whole word. Example:
					// "Black Cartridge CE255X" yields "CE255X", while "Black Cartridge" yields
					// "Cartridge" and is rejected.
					if ((r.IsMatch(str)) && (str.Length == 6))
					{
						s.PartNumber = str;
					}
					else
					{
						s.PartNumber = "";
					}
				}
				catch
				{
					s.PartNumber = "";
				}
				if (s.PartNumber.Length > 0)
				{
					// A known part number overrides the capacity read over SNMP; part numbers not
					// listed keep that value.
					switch (s.PartNumber.ToLower())
					{
						case ("c4127x"): s.MaxCapacity = 10000; break;
						case ("q1338a"): s.MaxCapacity = 12000; break;
						case ("c8061x"): s.MaxCapacity = 10000; break;
						case ("c8061a"): s.MaxCapacity = 6000; break;

						case ("c7115a"): s.MaxCapacity = 2500; break;
						case ("q2612a"): s.MaxCapacity = 2000; break;
						case ("c4092a"): s.MaxCapacity = 2500; break;
						case ("q2624a"):
						case ("q5949a"): s.MaxCapacity = 2500; break;

						case ("c7115x"): s.MaxCapacity = 3500; break;
						case ("q2613a"): s.MaxCapacity = 2500; break;
						case ("q2613x"): s.MaxCapacity = 4000; break;
						case ("q5949x"): s.MaxCapacity = 6000; break;
						case ("q7553a"): s.MaxCapacity = 3000; break;
						case ("q7553x"): s.MaxCapacity = 7000; break;
						case ("c4096a"): s.MaxCapacity = 5000; break;
						case ("q2610a"): s.MaxCapacity = 6000; break;
						case ("q6511a"): s.MaxCapacity = 6000; break;
						case ("q6511x"): s.MaxCapacity = 12000; break;
						case ("q7551a"): s.MaxCapacity = 6500; break;
						case ("q7551x"): s.MaxCapacity = 13000; break;
						case ("c3906a"): s.MaxCapacity = 2500; break;
						case ("ce255a"): s.MaxCapacity = 6000; break;
						case ("ce255x"): s.MaxCapacity = 12000; break;
						case ("cc530a"): s.MaxCapacity = 3500; break;
						case ("cc531a"):
						case ("cc532a"):
						case ("cc533a"): s.MaxCapacity = 2800; break;
						case ("ce505a"): s.MaxCapacity = 2300; break;
						case ("ce505x"): s.MaxCapacity = 6500; break;
					}
				}
				// When Unit is 19 the level is taken as the remaining status; for any other unit
				// CalcStatusSupply computes it.
				if (s.Unit == 19)
				{
					s.StatusRemain = s.Level;
				}
				else
				{
					s.CalcStatusSupply();
				}
			}

			for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
			{
				// Serial numbers are looked up by position, so supply i gets the value for row i +
				// 1.
				_printerDevice.SuppliesList[i].SerialNumber = GetSerialNumberFromSupply(i + 1);
			}
			//load consumable config dyn
			try
			{
				XmlNamespaceManager xmlNsManageConDyn = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
				xmlNsManageConDyn.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
				XmlNamespaceManager xmlNsManagerDictionary = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
				xmlNsManagerDictionary.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
				foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", xmlNsManageConDyn))
				{
					Supply s = new Supply();
					string consumableType = node.SelectSingleNode("dd:ConsumableTypeEnum", xmlNsManagerDictionary).InnerText;
					s.Description = consumableType;
					// Only types containing "ink" are set to Cartridge, and device supplies must
					// have the same Type to match below.
					if (consumableType.ToLower().Contains("ink"))
					{
						s.Type = SupplyType.Cartridge;
					}
					// Entries whose type contains "print" skip serial, part and colorant, so they
					// only match device supplies whose colorant equals the new Supply's default.
					if (!consumableType.ToLower().Contains("print"))
					{
						s.SerialNumber = node.SelectSingleNode("dd:SerialNumber", xmlNsManagerDictionary).InnerText;
						s.PartNumber = node.SelectSingleNode("dd:ProductNumber", xmlNsManagerDictionary).InnerText;
						// Single-letter icon labels map to colour names; any other label leaves
						// ColorantValue unset.
						switch (node.SelectSingleNode("dd:ConsumableIcon/dd:Label", xmlNsManagerDictionary).InnerText.ToLower())
						{
							case ("k"): s.ColorantValue = "Black"; break;
							case ("c"): s.ColorantValue = "Cyan"; break;
							case ("m"): s.ColorantValue = "Magenta"; break;
							case ("y"): s.ColorantValue = "Yellow"; break;
						}
					}
					foreach (Supply deviceSupply in _printerDevice.SuppliesList)
					{
						// Colorant is compared case-insensitively because the SNMP pass stores
						// lowercase names while this pass stores capitalised ones.
						if (deviceSupply.Type == s.Type && deviceSupply.ColorantValue.ToLower() == s.ColorantValue.ToLower())
						{
							deviceSupply.SerialNumber = s.SerialNumber;
							deviceSupply.PartNumber = s.PartNumber;
							// Integer percentage of level over capacity; for example a level of
							// 3000 and capacity of 12000 gives 25. It must run before the next
							// line, which overwrites MaxCapacity with -2.
							deviceSupply.StatusRemain = Convert.ToInt32((deviceSupply.Level * 100) / deviceSupply.MaxCapacity);
							deviceSupply.MaxCapacity = -2;
						}
					}
				}
			}
			catch (Exception) { }
		}
        private string GetSerialNumberFromSupply(int supplyID)
        {
            // The supply number is inserted into the row identifier just before the trailing ".0".
            string res = ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0";
            try
            {
                // Drops the first two characters of the reply. A reply shorter than two
                // characters, or a failed query, yields an empty serial number.
                return SnmpHelper.GetResponse(res, _printerDevice).ToString().Substring(2);
            }
            catch { return ""; }

        }
    }
}
