/*
 * Reports fixed capability flags, firmware text and XML-based counters for a print-only duplex
 * model. The constructor fetches the product-usage XML once, and LoadCountersList reads
 * per-subunit impressions and duplex sheets from that snapshot after base counters are loaded.
 * Firmware comes from one SNMP value converted by hexToString.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
	public class HPLaserJetM402dn : HPStatistics
	{
		private XmlDocument xmlDoc;

		public HPLaserJetM402dn(PrinterDevice printerDevice)
		{
			base._printerDevice = printerDevice;
			HPXmlHelper hPXmlHelper = new HPXmlHelper(base._printerDevice, null);
			this.xmlDoc = hPXmlHelper.GetProductUsageDyn();
		}

		public override string GetFirmwareVersion()
		{
			string str;
			try
			{
				// Drops the first two characters of the converted text; a string that is too short
				// or a failed read ends in the catch, which returns "".
				str = this.hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", base._printerDevice)).ToString().Remove(0, 2);
			}
			catch
			{
				str = "";
			}
			return str;
		}

		public override void GetIsColor()
		{
			base._printerDevice.IsColor = false;
		}

		/// <summary>
		/// Of the five capability flags, only duplex is true for this model; all are constants.
		/// </summary>
		public override void GetIsDuplex()
		{
			base._printerDevice.IsDuplex = true;
		}

		public override void GetIsFax()
		{
			base._printerDevice.IsFax = false;
		}

		public override void GetIsCopier()
		{
			base._printerDevice.IsCopier = false;
		}

		public override void GetIsScan()
		{
			base._printerDevice.IsScan = false;
		}

		public override void LoadCountersList()
		{
			XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(this.xmlDoc.NameTable);
			xmlNamespaceManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
			XmlNamespaceManager xmlNamespaceManager1 = new XmlNamespaceManager(this.xmlDoc.NameTable);
			xmlNamespaceManager1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
			base.LoadCountersList();
			// Only the first colour-group counter has its Mono zeroed because of the break; its
			// Color value and any later duplicates are left as loaded.
			foreach (Counter counter in base._printerDevice.CountersList)
			{
				if (counter.Type != CounterType.HRDEVICEPRINTEROPTIONS_COLORGROUP)
				{
					continue;
				}
				counter.Mono = 0;
				break;
			}
			foreach (XmlNode xmlNode in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlNamespaceManager))
			{
				Counter counter1 = new Counter(CounterType.HRJOBOPTIONS_MONO_GROUP)
				{
					Mono = Convert.ToInt32(xmlNode.SelectSingleNode("dd:MonochromeImpressions", xmlNamespaceManager1).InnerText)
				};
				counter1.Total = counter1.Mono;
				Statistic.AddCounter(base._printerDevice, counter1);
				// The A4-equivalent values are parsed as doubles with the invariant culture, so
				// "." is the decimal mark, and the int cast truncates. For example, "1234.7"
				// becomes 1234.
				counter1 = new Counter(CounterType.HRJOBOPTIONS_TOTAL_IMPRESSIONS)
				{
					Total = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", xmlNamespaceManager1).InnerText, NumberFormatInfo.InvariantInfo),
					Mono = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", xmlNamespaceManager1).InnerText, NumberFormatInfo.InvariantInfo)
				};
				Statistic.AddCounter(base._printerDevice, counter1);
				// Duplex sheets use the plain element, parsed as an integer, and fill only Total.
				counter1 = new Counter(CounterType.DUPLEX_SHEETS)
				{
					Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:DuplexSheets", xmlNamespaceManager1).InnerText)
				};
				Statistic.AddCounter(base._printerDevice, counter1);
			}
		}
	}
}
