/*
 * Reads usage counters and ink supplies for one printer from product-usage XML fetched once in the
 * constructor, and writes progress messages through a TraceHelper. It follows the same flow as
 * HPOfficeJet6500 with these differences: counters are added without a greater-than-zero filter,
 * it adds A4-equivalent and summed Total counters, and it handles more media sizes. Scans add ADF
 * and flatbed images, and fax reads swallow parse failures. The supply step also overwrites
 * MaxCapacity with -2 after computing Level.
 */
using System;
using System.Linq;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Devices;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// No access modifier, so the class is internal and usable only inside its own assembly.
    /// </summary>
    class HPOfficeJet7500 : HPStatistics
    {
        XmlDocument xmlDoc;
        /// <summary>
        /// Created per instance with "Monitoration" and the device's AddressName. It is handed to
        /// HPXmlHelper and written to throughout LoadCountersList.
        /// </summary>
        TraceHelper _trace;

        /// <summary>
        /// printerDevice.AddressName is read on the first line, so a null device throws before
        /// anything else happens.
        /// </summary>
        public HPOfficeJet7500(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;

            HPXmlHelper xmlHelper = new HPXmlHelper(_printerDevice, _trace);
            xmlDoc = xmlHelper.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {
            // As in the other model, "pudyn" paths must go through manager and "dd" children
            // through nsmgr; mixing them leaves the prefix unresolved.
            XmlNamespaceManager manager = new XmlNamespaceManager(xmlDoc.NameTable);
            manager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            Counter counter = new Counter(CounterType.serviceId);
            counter = new Counter(CounterType.serviceId);
            // Unlike HPOfficeJet6500, the serviceId counter is added whatever value comes back,
            // including zero.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);


            // Total de páginas impressas.  Aparentemente este OID sempre têm apenas 1 nó e é o TOTAL de páginas impressas.
            //
            XmlNodeList productUsageOidTotalImpressions = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", manager);

            // Mono, Color and Total are all read directly from the XML and nothing is derived, so
            // the recorded Total is the device figure even if it differs from Mono + Color. A
            // missing child element throws and ends the method.
            foreach (XmlNode productUsageOidTotalImpressionsNode in productUsageOidTotalImpressions)
            {
                counter = new Counter(CounterType.Prints);
                counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                _trace.Write("Valor print mono : " + counter.Mono);
                counter.Color = Convert.ToInt32(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:ColorImpressions", nsmgr).InnerText);
                _trace.Write("Valor ptin color : " + counter.Color);
                counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                Statistic.AddCounter(_printerDevice, counter);

                _trace.Write("Counter a4 util");
                // A4-equivalent values can be fractional, so they are parsed as double with
                // InvariantCulture, which always treats "." as the decimal separator whatever the
                // server locale. The int cast then truncates toward zero, so "1234.7" becomes
                // 1234.
                counter = new Counter(CounterType.A4Util);
                counter.Total = (int)Convert.ToDouble(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counter);

                _trace.Write("Counter total");
                // This Total is recomputed as Color plus Mono, for example 900 + 300 = 1200,
                // instead of reusing TotalImpressions as the Prints counter does.
                counter = new Counter(CounterType.Total);
                counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                counter.Color = Convert.ToInt32(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:ColorImpressions", nsmgr).InnerText);
                counter.Total = counter.Color + counter.Mono;
                Statistic.AddCounter(_printerDevice, counter);

                _trace.Write("Counter duplex");
                // Duplex sheet count, recorded without a filter.
                counter = new Counter(CounterType.Duplex);
                counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsNode.SelectSingleNode("dd:DuplexSheets", nsmgr).InnerText);
				Statistic.AddCounter(_printerDevice, counter);

                _trace.Write("Counter MediaSize");
                // An absolute path, so every UsageByMedia under every PrinterSubunit is returned,
                // and it runs once per outer loop pass.
                XmlNodeList productUsageOidTotalImpressionsMediaSize = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", manager);

                foreach (XmlNode productUsageOidTotalImpressionsMediaSizeNode in productUsageOidTotalImpressionsMediaSize)
                {
                    // The A4 and A3 cases read ColorImpressions and sum it with Mono. Every other
                    // case reads TotalImpressions and derives Color by subtraction, for example
                    // Total 50 and Mono 20 give Color 30. Unlisted names are ignored, and zero
                    // counters are still added.
                    switch (productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MediaSizeName", nsmgr).InnerText.ToLower())
                    {
                        case "iso_a4_210x297mm":
                            counter = new Counter(CounterType.A4);
                            counter.Color = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:ColorImpressions", nsmgr).InnerText);
                            counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                            counter.Total = counter.Mono + counter.Color;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case "iso_a3_297x420mm": //a3
                            counter = new Counter(CounterType.A3);
                            counter.Color = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:ColorImpressions", nsmgr).InnerText);
                            counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                            counter.Total = counter.Mono + counter.Color;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case "iso_a5_148x210mm":
                            counter = new Counter(CounterType.A5);
                            counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                            counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case "na_executive_7.25x10.5in":
                            counter = new Counter(CounterType.Executive);
                            counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                            counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case "jis_b5_182x257mm":
                            counter = new Counter(CounterType.B5);
                            counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                            counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case "jpn_hagaki_100x148mm":
                            counter = new Counter(CounterType.Postcard100hagakiPages);
                            counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                            counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case "iso_a6_105x148mm": //a6
                            counter = new Counter(CounterType.A6);
                            counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                            counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case "iso_c5_162x229mm": // c5
                            counter = new Counter(CounterType.c5);
                            counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                            counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case "iso_c6_114x162mm":
                            counter = new Counter(CounterType.c6);
                            counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                            counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        // Pages on media reported as "custom" after lowercasing are grouped into
                        // one counter.
                        case "custom":
                            counter = new Counter(CounterType.Custom);
                            counter.Total = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                            counter.Mono = Convert.ToInt32(productUsageOidTotalImpressionsMediaSizeNode.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                    }
                }
            }

            // OID scan
            XmlNodeList productUsageOidScanner = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", manager);

            // Total scans add ADF and flatbed images, for example 150 + 50 = 200. A separate
            // variable keeps the shared counter variable untouched.
            foreach (XmlNode productUsageOidScannerNode in productUsageOidScanner)
            {
                var counterScan = new Counter(CounterType.Scans);
                counterScan.Total = Convert.ToInt32(productUsageOidScannerNode.SelectSingleNode("dd:AdfImages", nsmgr).InnerText);
                counterScan.Total += Convert.ToInt32(productUsageOidScannerNode.SelectSingleNode("dd:FlatbedImages", nsmgr).InnerText);
                Statistic.AddCounter(_printerDevice, counterScan);
            }

            // OID fax
            XmlNodeList productUsageOidFax = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:FaxApplicationSubunit", manager);

            // Each fax read is wrapped so that a missing element or non-numeric text does not
            // abort the method. The counter is still added, with Total left at whatever a new
            // Counter starts with.
            foreach (XmlNode productUsageOidFaxNode in productUsageOidFax)
            {
                _trace.Write("Counter fax");
                Counter counterFax = new Counter(CounterType.Fax);
                try
                {
                    counterFax.Total = Convert.ToInt32(productUsageOidFaxNode.SelectSingleNode("dd:TotalImpressions", nsmgr).InnerText);
                }
                catch { /*Ignorar */ }
                Statistic.AddCounter(_printerDevice, counterFax);

                counterFax = new Counter(CounterType.FaxImages);
                try
                {
                    counterFax.Total = Convert.ToInt32(productUsageOidFaxNode.SelectSingleNode("dd:TotalImagesSent", nsmgr).InnerText);
                }
                catch { /*Ignorar */ }
                Statistic.AddCounter(_printerDevice, counterFax);
            }
            // Reached only if no unguarded read above threw, so its absence in the trace shows the
            // method ended early.
            _trace.Write("final do getCounters");

        }

        /// <summary>
        /// Only consumables whose type text contains "ink" (case-sensitive) become Supply records;
        /// other consumable types are skipped.
        /// </summary>
        public override void LoadSuppliesList()
        {
            XmlNamespaceManager manager = new XmlNamespaceManager(xmlDoc.NameTable);
            manager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            XmlNodeList productUsageOidConsumables = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", manager);

            // Reused across loop passes and written only when the guard below passes.
            Double level = 0;

            foreach (XmlNode productUsageOidConsumablesNode in productUsageOidConsumables)
            {
                Supply supply = new Supply();
                if (productUsageOidConsumablesNode.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr).InnerText.Contains("ink"))
                {
                    supply.Description = productUsageOidConsumablesNode.SelectSingleNode("dd:MarkerColor", nsmgr).InnerText + ' '
                                        + productUsageOidConsumablesNode.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr).InnerText;
    				// Every "ink" substring is removed after lowercasing and the ends are trimmed,
    				// so "Cyan ink" becomes "cyan". This differs from HPOfficeJet6500, which keeps
    				// "cyan ink".
    				supply.ColorantValue = supply.Description.ToLower().Replace("ink","").Trim();
                    supply.MaxCapacity = Convert.ToInt32(productUsageOidConsumablesNode.SelectSingleNode("dd:SupplyFillLevel", nsmgr).InnerText);
                    supply.StatusRemain = Convert.ToInt32(productUsageOidConsumablesNode.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", nsmgr).InnerText);
                    supply.Type = SupplyType.colorCartridge;
                    supply.Unit = 15;
                    supply.SerialNumber = productUsageOidConsumablesNode.SelectSingleNode("dd:SupplySerialNumber", nsmgr).InnerText;

                    // Level uses the real SupplyFillLevel before it is overwritten below. For
                    // example, capacity 80 and 50 percent remaining give 40; no remaining ink or
                    // zero capacity leaves Level unset.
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

                    // Must stay after the Level calculation: if moved above it, the capacity check
                    // would still pass, but Level would become -2 * 50 / 100 = -1 for a half-full
                    // cartridge.
                    supply.MaxCapacity = -2;// Identificar que existe suprimento não implementado pela impressora
                    // Added for every ink consumable, whether or not Level was computed.
                    Statistic.AddSupply(_printerDevice, supply);
                }
            }
        }
    }
}
