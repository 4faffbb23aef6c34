/*
 * Loads counters for a model from its product-usage XML, fetched once in the constructor, after
 * zeroing colour-group values from the base loader. Each PrinterSubunit yields a mono counter and
 * an A4-equivalent total-impressions counter. Supplies are left entirely to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Globalization;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
	internal class HPLaserJetM402n : HPStatistics
	{
		private XmlDocument xmlDoc;

		public HPLaserJetM402n(PrinterDevice printerDevice)
		{
			base._printerDevice = printerDevice;
			HPXmlHelper hPXmlHelper = new HPXmlHelper(base._printerDevice, null);
			this.xmlDoc = hPXmlHelper.GetProductUsageDyn();
		}

		public override void LoadCountersList()
		{
			// Base counters load first so that the colour-group entries exist before they are
			// zeroed.
			base.LoadCountersList();
			// Every colour-group counter has both Mono and Color cleared; with no break,
			// duplicates are cleared too.
			foreach (Counter counter in base._printerDevice.CountersList)
			{
				if (counter.Type != CounterType.HRDEVICEPRINTEROPTIONS_COLORGROUP)
				{
					continue;
				}
				counter.Mono = 0;
				counter.Color = 0;
			}
			XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(this.xmlDoc.NameTable);
			xmlNamespaceManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
			XmlNamespaceManager xmlNamespaceManager1 = new XmlNamespaceManager(this.xmlDoc.NameTable);
			xmlNamespaceManager1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
			foreach (XmlNode xmlNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlNamespaceManager))
			{
				Counter counter1 = new Counter(CounterType.HRJOBOPTIONS_MONO_GROUP)
				{
					Mono = Convert.ToInt32(xmlNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManager1).InnerText)
				};
				counter1.Total = counter1.Mono;
				Statistic.AddCounter(base._printerDevice, counter1);
				// A4-equivalent values parse as invariant-culture doubles and truncate on the int
				// cast, so "980.9" gives 980. No duplex counter is added for this model.
				counter1 = new Counter(CounterType.HRJOBOPTIONS_TOTAL_IMPRESSIONS)
				{
					Total = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", xmlNamespaceManager1).InnerText, NumberFormatInfo.InvariantInfo),
					Mono = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", xmlNamespaceManager1).InnerText, NumberFormatInfo.InvariantInfo)
				};
				Statistic.AddCounter(base._printerDevice, counter1);
			}
		}

		/// <summary>
		/// Adds nothing of its own; base behaviour alone builds the supply list.
		/// </summary>
		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
		}
	}
}
