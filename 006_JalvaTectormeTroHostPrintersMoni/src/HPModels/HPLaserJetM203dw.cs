/*
 * Reports counters and one image drum supply for a model that exposes XML usage and consumable
 * documents. The constructor fetches both documents once through HPXmlHelper, so every later call
 * works from that snapshot. Counters come from the product-usage XML after colour-group values are
 * zeroed. The drum's level and description come from SNMP, and its serial number comes from the
 * consumable XML.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
	internal class HPLaserJetM203dw : HPStatistics
	{
		private XmlDocument xmlDoc;

		private XmlDocument xmlDocConsumableConfigDyn;

		/// <summary>
		/// Both XML fetches happen at construction; nothing in this class fetches them again, so a
		/// new instance is needed for fresh data.
		/// </summary>
		public HPLaserJetM203dw(PrinterDevice printerDevice)
		{
			base._printerDevice = printerDevice;
			HPXmlHelper hPXmlHelper = new HPXmlHelper(base._printerDevice, null);
			this.xmlDoc = hPXmlHelper.GetProductUsageDyn();
			this.xmlDocConsumableConfigDyn = hPXmlHelper.GetConsumableConfigDyn();
		}

		public override void LoadCountersList()
		{
			base.LoadCountersList();
			// Zeroes Mono and Color on every colour-group counter the base loaded; there is no
			// break, so duplicates are all cleared.
			foreach (Counter counter in base._printerDevice.CountersList)
			{
				if (counter.Type != CounterType.HRDEVICEPRINTEROPTIONS_COLORGROUP)
				{
					continue;
				}
				counter.Mono = counter.Color = 0;
			}
			// Two managers share the document's NameTable: "pudyn" resolves the path to the
			// subunits and "dd" resolves their child elements.
			XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(this.xmlDoc.NameTable);
			xmlNamespaceManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
			XmlNamespaceManager xmlNamespaceManager1 = new XmlNamespaceManager(this.xmlDoc.NameTable);
			xmlNamespaceManager1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
			// Adds three counters for each PrinterSubunit node. A missing child element makes
			// SelectSingleNode return null, and the InnerText access then throws, which is not
			// caught here.
			foreach (XmlNode xmlNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlNamespaceManager))
			{
				Counter counter1 = new Counter(CounterType.HRJOBOPTIONS_MONO_GROUP)
				{
					Mono = Convert.ToInt32(xmlNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManager1).InnerText)
				};
				counter1.Total = counter1.Mono;
				Statistic.AddCounter(base._printerDevice, counter1);
				// The total-impressions counter also carries MonochromeImpressions as its Mono
				// part.
				counter1 = new Counter(CounterType.HRJOBOPTIONS_TOTAL_IMPRESSIONS)
				{
					Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:TotalImpressions", xmlNamespaceManager1).InnerText),
					Mono = Convert.ToInt32(xmlNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManager1).InnerText)
				};
				Statistic.AddCounter(base._printerDevice, counter1);
				// Duplex sheets are recorded in Total only.
				counter1 = new Counter(CounterType.DUPLEX_SHEETS)
				{
					Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:DuplexSheets", xmlNamespaceManager1).InnerText)
				};
				Statistic.AddCounter(base._printerDevice, counter1);
			}
		}

		public override void LoadSuppliesList()
		{
			XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(this.xmlDocConsumableConfigDyn.NameTable);
			xmlNamespaceManager.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
			XmlNamespaceManager xmlNamespaceManager1 = new XmlNamespaceManager(this.xmlDocConsumableConfigDyn.NameTable);
			xmlNamespaceManager1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
			base.LoadSuppliesList();
			Supply supply = new Supply()
			{
				Type = SupplyType.IMAGE_DRUM,
				MaxCapacity = -2,
				ColorantValue = "Black",
				StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", base._printerDevice),
				Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", base._printerDevice).ToString()
			};
			// The part number is the last space-separated token of the description. For example,
			// "Imaging Drum XY12" gives "XY12". The description is read by SNMP a second time for
			// this.
			string[] strArrays = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", base._printerDevice).ToString().Split(new char[] { ' ' });
			supply.PartNumber = strArrays[strArrays.Length - 1];
			// Takes the serial from ConsumableInfo entries whose type, lowercased, equals
			// "imagedrum". If several match, the last one wins; if none match, SerialNumber stays
			// unset.
			foreach (XmlNode xmlNode in this.xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", xmlNamespaceManager))
			{
				if (xmlNode.SelectSingleNode("dd:ConsumableTypeEnum", xmlNamespaceManager1).InnerText.ToLower() != "imagedrum")
				{
					continue;
				}
				supply.SerialNumber = xmlNode.SelectSingleNode("dd:SerialNumber", xmlNamespaceManager1).InnerText;
			}
			Statistic.AddSupply(base._printerDevice, supply);
		}
	}
}
