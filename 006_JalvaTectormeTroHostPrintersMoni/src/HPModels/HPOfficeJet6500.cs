/*
 * Collects page, scan, copy and fax counters and ink supply data for one printer, and records them
 * through Statistic.AddCounter and Statistic.AddSupply. The constructor fetches the product-usage
 * XML once through HPXmlHelper and stores it in xmlDoc. Both LoadCountersList and LoadSuppliesList
 * query that same stored document, so each call reports the state at construction time, not a
 * fresh reading. Structural paths resolve through the "pudyn" prefix and leaf values through the
 * "dd" prefix. Apart from duplex, every counter is recorded only when its total is greater than
 * zero.
 */
using System;
using System.Linq;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Devices;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficeJet6500 : HPStatistics
    {
        /// <summary>
        /// Loaded once in the constructor and shared read-only by both Load methods; if the
        /// constructor throws, neither method can run.
        /// </summary>
        XmlDocument xmlDoc;

        /// <summary>
        /// _printerDevice is assigned before the helper is built because the helper is given it;
        /// null is passed where HPOfficeJet7500 passes its TraceHelper.
        /// </summary>
        public HPOfficeJet6500(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

            HPXmlHelper xmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = xmlHelper.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {
            // Two managers share the document's NameTable: "manager" resolves "pudyn" for element
            // paths and "nsmgr" resolves "dd" for child values, so each query must use the manager
            // holding its prefix, otherwise XPath raises an undefined-prefix error.
            XmlNamespaceManager manager = new XmlNamespaceManager(xmlDoc.NameTable);
            manager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
			// The serviceId counter takes the integer SnmpHelper returns for OIDGeneral and is
			// recorded only when that value is above zero, so a zero or negative reply adds
			// nothing.
			Counter counter = new Counter(CounterType.serviceId);
			// counter2: total de páginas impressas utilizando a instrução OID.
			//
			counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
			if (counter.Total > 0)
			{
				Statistic.AddCounter(_printerDevice, counter);
			}

			
			// Total de páginas impressas.  Aparentemente este OID sempre têm apenas 1 nó e é o TOTAL de páginas impressas.
			//
			XmlNodeList productUsageOidTotalImpressions = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", manager);

            // For each PrinterSubunit, Color is derived rather than read, for example
            // TotalImpressions 1200 and MonochromeImpressions 900 give Color 300. A missing child
            // makes SelectSingleNode return null and InnerText throw, and non-numeric text makes
            // Convert.ToInt32 throw; either leaves the method, and counters already added stay
            // recorded.
            foreach (XmlNode productUsageOidTotalImpressionsNode in productUsageOidTotalImpressions)
            {
					counter = new Counter(CounterType.Prints);
					counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
					counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
					counter.Color = counter.Total - counter.Mono;
					if (counter.Total > 0)
					{
						Statistic.AddCounter(_printerDevice, counter);
					}

                    // Duplex is added even when DuplexSheets is zero, unlike the other counters
                    // here.
                    counter = new Counter(CounterType.Duplex);
                    counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:DuplexSheets", nsmgr).InnerText);
                    Statistic.AddCounter(_printerDevice, counter);

                    // The path starts at the document root, so it returns UsageByMedia entries
                    // under every PrinterSubunit, and the query runs once for each pass of the
                    // outer loop.
                    XmlNodeList productUsageOidTotalImpressionsMediaSize = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", manager);

                    foreach (XmlNode productUsageOidTotalImpressionsMediaSizeNode in productUsageOidTotalImpressionsMediaSize)
                    {
                        // The media name is lowercased before matching, so case differences in the
                        // XML do not matter. Names not listed produce no counter. Each listed case
                        // builds its counter the same way: Color is Total minus Mono, kept only
                        // when Total is positive.
                        switch (productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MediaSizeName", nsmgr).InnerText.ToLower())
                        {
                            case "na_letter_8.5x11in":
                                counter = new Counter(CounterType.Letter);
                                counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                                counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                                counter.Color = counter.Total - counter.Mono;
                                if (counter.Total > 0)
                                {
                                    Statistic.AddCounter(_printerDevice, counter);
                                }
                                break;

                            case "na_legal_8.5x14in":
                                counter = new Counter(CounterType.Legal);
                                counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                                counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                                counter.Color = counter.Total - counter.Mono;
                                if (counter.Total > 0)
                                {
                                    Statistic.AddCounter(_printerDevice, counter);
                                }
                                break;

                            case "iso_a4_210x297mm":
                                counter = new Counter(CounterType.A4);
                                counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                                counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                                counter.Color = counter.Total - counter.Mono;
                                if (counter.Total > 0)
                                {
                                    Statistic.AddCounter(_printerDevice, counter);
                                }
                                break;

                            case "iso_a3_297x420mm":
                                counter = new Counter(CounterType.A3);
                                counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                                counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                                counter.Color = counter.Total - counter.Mono;
                                if (counter.Total > 0)
                                {
                                    Statistic.AddCounter(_printerDevice, counter);
                                }
                                break;

                            case "iso_a5_148x210mm":
                                counter = new Counter(CounterType.A5);
                                counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                                counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                                counter.Color = counter.Total - counter.Mono;
                                if (counter.Total > 0)
                                {
                                    Statistic.AddCounter(_printerDevice, counter);
                                }
                                break;

                            case "na_executive_7.25x10.5in":
                                counter = new Counter(CounterType.Executive);
                                counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                                counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                                counter.Color = counter.Total - counter.Mono;
                                if (counter.Total > 0)
                                {
                                    Statistic.AddCounter(_printerDevice, counter);
                                }
                                break;
                        }


                    }
                }

            // OID scan
            XmlNodeList productUsageOidScanner = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", manager);

            foreach (XmlNode productUsageOidScannerNode in productUsageOidScanner)
            {
                    counter = new Counter(CounterType.Scans);
                    counter.Total = Convert.ToInt32(productUsageOidScannerNode.SelectSingleNode("dd:ScanImages", nsmgr).InnerText);
                    if (counter.Total > 0)
                    {
                        Statistic.AddCounter(_printerDevice, counter);
                    }
            }

            // OID copies
            XmlNodeList productUsageOidCopies = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:CopyApplicationSubunit", manager);

            // Copies use the same split as prints: Total 40 with Mono 30 records Color 10, skipped
            // when Total is not positive.
            foreach (XmlNode productUsageOidCopiesNode in productUsageOidCopies)
            {
                    counter = new Counter(CounterType.Copies);
                    counter.Total = Convert.ToInt32(productUsageOidCopiesNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                    counter.Mono = Convert.ToInt32(productUsageOidCopiesNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                    counter.Color = counter.Total - counter.Mono;
                    if (counter.Total > 0)
                    {
                        Statistic.AddCounter(_printerDevice, counter);
                    }
            }

            // OID fax
            XmlNodeList productUsageOidFax = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:FaxApplicationSubunit", manager);

            // Each FaxApplicationSubunit yields two independent counters, Fax from
            // TotalImpressions and FaxImages from TotalImagesSent, each added only when its own
            // value is positive.
            foreach (XmlNode productUsageOidFaxNode in productUsageOidFax)
            {
                    counter = new Counter(CounterType.Fax);
                    counter.Total = Convert.ToInt32(productUsageOidFaxNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                    if (counter.Total > 0)
                    {
                        Statistic.AddCounter(_printerDevice, counter);
                    }

                    counter = new Counter(CounterType.FaxImages);
                    counter.Total = Convert.ToInt32(productUsageOidFaxNode.SelectSingleNode("dd:TotalImagesSent", nsmgr).InnerText);
                    if (counter.Total > 0)
                    {
                        Statistic.AddCounter(_printerDevice, counter);
                    }
            }
        }

        /// <summary>
        /// Only consumables whose ConsumableTypeEnum text contains "ink" are turned into Supply
        /// records. The check is case-sensitive, and other consumables are skipped without any
        /// trace.
        /// </summary>
        public override void LoadSuppliesList()
        {
            XmlNamespaceManager manager = new XmlNamespaceManager(xmlDoc.NameTable);
            manager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            XmlNodeList productUsageOidConsumables = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", manager);

            // Declared outside the loop and overwritten for each supply that passes the guard; it
            // is never read for a supply that fails the guard.
            Double level = 0;

            foreach (XmlNode productUsageOidConsumablesNode in productUsageOidConsumables)
            {
                Supply supply = new Supply();
                if (productUsageOidConsumablesNode.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr).InnerText.Contains("ink") )
                {
                    // The description joins marker colour and type with a space, for example
                    // "Cyan" and "ink" give "Cyan ink". ColorantValue is that same text in lower
                    // case, "cyan ink".
                    supply.Description = productUsageOidConsumablesNode.SelectSingleNode("dd:MarkerColor", nsmgr).InnerText + ' '
                                        + productUsageOidConsumablesNode.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr).InnerText;
                    supply.ColorantValue = supply.Description.ToLower();
                    supply.MaxCapacity = Convert.ToInt32(productUsageOidConsumablesNode.SelectSingleNode("dd:SupplyFillLevel", nsmgr).InnerText);
                    supply.StatusRemain = Convert.ToInt32(productUsageOidConsumablesNode.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", nsmgr).InnerText);
                    supply.Type = SupplyType.colorCartridge;
                    supply.Unit = 15;
                    supply.SerialNumber = productUsageOidConsumablesNode.SelectSingleNode("dd:SupplySerialNumber", nsmgr).InnerText;

                    // Level is computed only when some ink remains and a fill level exists, which
                    // also avoids using a zero capacity. For example, MaxCapacity 80 and
                    // StatusRemain 50 give 80 * 50 / 100 = 40. Otherwise Level keeps whatever
                    // value a new Supply starts with.
                    if (supply.StatusRemain > 0 && supply.MaxCapacity != 0)
                    {
                        level = (supply.MaxCapacity * supply.StatusRemain / 100);

                        if (level is ValueType)
                        {
                            supply.Level = Convert.ToInt32(level);
                        }
                        else
                        {
                            supply.Level = Convert.ToInt32(supply.StatusRemain);
                        }
                    }

                    // The supply is recorded whether or not Level was set, so empty or
                    // capacity-less cartridges are still reported.
                    Statistic.AddSupply(_printerDevice, supply);
                }
            }
        }
    }
}
