/*
 * Collects usage counters and ink supply levels for one printer device, combining SNMP reads with
 * an XML product-usage document fetched once when the object is built. The constructor stores the
 * device, creates a trace writer for it and loads the document through HPXmlHelper.
 * LoadCountersList and LoadSuppliesList then both query that same document with XPath and pass
 * each Counter or Supply they build to Statistic together with the device. Counters come first
 * from paired SNMP values and then from the document's subunits: print jobs, media sizes, scan and
 * fax. A missing XML element or non-numeric text makes InnerText or the Convert calls throw, which
 * ends the load part way through.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System.Xml;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPOfficeJet8100 : HPStatistics
    {
        /// <summary>
        /// Product-usage XML loaded once in the constructor. Both load methods read it and neither
        /// reloads it, so their values reflect the moment the object was built.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Trace writer tied to the device's address name. It writes the counter trace lines and is
        /// also handed to HPXmlHelper.
        /// </summary>
        TraceHelper _trace;

        /// <summary>
        /// Builds the collector and fetches the product-usage document straight away, so the device
        /// is contacted at construction time, before any Load call.
        /// </summary>
        public HPOfficeJet8100(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            this._printerDevice = printerDevice;
            HPXmlHelper helper = new HPXmlHelper(_printerDevice, _trace);
            xmlDoc = helper.GetProductUsageDyn();
        }

        /// <summary>
        /// Builds every counter for the device and passes each to Statistic.AddCounter in a fixed
        /// order: six SNMP pairs, the total page count, the printer subunit counters with one
        /// counter per recognised media size, then the scan and fax totals. After each AddCounter a
        /// new Counter is created for the next type, so an object already handed over is not
        /// changed again.
        /// </summary>
        public override void LoadCountersList()
        {			
			// Each SNMP counter takes its Mono and Color parts from two separate OIDs and derives
			// Total as their sum, e.g. Mono 1500 and Color 300 give Total 1800.
			var counter = new Counter(CounterType.bwdrawimagefor2colorprinting_counter);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.26.0", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.1.26.0", _printerDevice);            
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.colordrawimagefor2colorprinting_counter);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.27.0", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.1.27.0", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.bwcopyimage_counter);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.26.0", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.26.0", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.colorcopyimage_counter);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.27.0", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.27.0", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);
            
            counter = new Counter(CounterType.bwprintbyproduct_counter);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.26.0", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.6.26.0", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.colorprintbyproduct_counter);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.27.0", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.6.27.0", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);
                        
            // Two managers share the document's name table. The pudyn prefix addresses the
            // document structure and dd the dictionary elements inside it. XPath prefixes must be
            // bound through a manager, so each query below passes the manager that holds its
            // prefix.
            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlnsManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager xmlnsManager2 = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlnsManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // A single total-pages counter is created before the loop and each PonyExpressSubunit
            // overwrites its Total. With several subunits the last one wins; with none, the
            // counter is still added, with Total left at its initial value.
            counter = new Counter(CounterType.totalpages_counter);
            foreach (XmlNode xmlNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PonyExpressSubunit", xmlnsManager))
            {
                counter.Total = Convert.ToInt32(xmlNode.SelectSingleNode("pudyn:PECounter", xmlnsManager).InnerText);
                _trace.Write("Valor  general total xml: " + counter.Total);
            }
            Statistic.AddCounter(_printerDevice, counter);

            // Every PrinterSubunit yields an A4-equivalent impressions counter, a sheet counter, a
            // duplex counter and the media-size counters.
            foreach (XmlNode xmlNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", xmlnsManager))
            {
                counter = new Counter(CounterType.totalimpressions_counter);
                // A4-equivalent values are parsed as doubles with the invariant culture, so a
                // decimal point is read the same on any machine locale. The cast then truncates,
                // e.g. "1234.7" becomes 1234.
                counter.Total = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", xmlnsManager2).InnerText, CultureInfo.InvariantCulture); ;
                counter.Mono = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", xmlnsManager2).InnerText, CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(xmlNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", xmlnsManager2).InnerText, CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.totalpillssheet_counter);
                // Sheet counts are plain integers read directly under the subunit. Total is their
                // sum, e.g. colour 40 plus mono 60 gives 100.
                counter.Mono = Convert.ToInt32(xmlNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                counter.Color = Convert.ToInt32(xmlNode.SelectSingleNode("dd:ColorImpressions", xmlnsManager2).InnerText);
                counter.Total = counter.Color + counter.Mono;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.duplex_counter);
                // The duplex counter carries only a Total, taken from the subunit's DuplexSheets
                // value.
                counter.Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:DuplexSheets", xmlnsManager2).InnerText);
                Statistic.AddCounter(_printerDevice, counter);
                string mediaSize = string.Empty;
                // The path starts with '/', so it is evaluated from the document root. It returns
                // the UsageByMedia nodes under every PrinterSubunit, not only those below xmlNode.
                foreach (XmlNode currentNode in xmlNode.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", xmlnsManager))
                {
                    // The size name is lower-cased so the case labels match whatever case the
                    // device reports. A size not listed in the switch adds no counter.
                    mediaSize = currentNode.SelectSingleNode("dd:MediaSizeName", xmlnsManager2).InnerText.ToLower();

                    switch (mediaSize)
                    {
                        // For each recognised size, Total and Mono come from the XML and Color is
                        // the remainder, e.g. Total 250 and Mono 180 give Color 70.
                        case "na_letter_8.5x11in":
                            counter = new Counter(CounterType.letter_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "na_legal_8.5x14in":
                            counter = new Counter(CounterType.legal_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_a4_210x297mm":
                            counter = new Counter(CounterType.a4_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_a3_297x420mm":
                            counter = new Counter(CounterType.a3_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_a5_148x210mm":
                            counter = new Counter(CounterType.a5_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "na_executive_7.25x10.5in":
                            counter = new Counter(CounterType.executive_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "jis_b5_182x257mm":
                            counter = new Counter(CounterType.b5jis_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;                            
                        case "jpn_hagaki_100x148mm":
                            counter = new Counter(CounterType.Postcard100hagakiPages);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;                          
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_a6_105x148mm":
                            counter = new Counter(CounterType.a6_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_c5_162x229mm":
                            counter = new Counter(CounterType.c5env_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_c6_114x162mm":
                            counter = new Counter(CounterType.c6env_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "custom":
                            counter = new Counter(CounterType.custom_counter);
                            counter.Total = Convert.ToInt32(currentNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                            counter.Mono = Convert.ToInt32(currentNode.SelectSingleNode("dd:MonochromeImpressions", xmlnsManager2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                    }
                }
            }

            // The scan total is the sum of images sent to email, to a folder and to a host, e.g.
            // 10 + 5 + 20 = 35.
            foreach (XmlNode xmlNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScanApplicationSubunit", xmlnsManager))
            {
                Counter counterScan = new Counter(CounterType.totalscan_counter);
                counterScan.Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:ImagesSentToEmail", xmlnsManager2).InnerText);
                counterScan.Total += Convert.ToInt32(xmlNode.SelectSingleNode("dd:ImagesSentToFolder", xmlnsManager2).InnerText);
                counterScan.Total += Convert.ToInt32(xmlNode.SelectSingleNode("dd:ScanToHostImages", xmlnsManager2).InnerText);
                Statistic.AddCounter(_printerDevice, counterScan);
            }

            // Each fax subunit adds two counters. One is the fax impressions total; the other is
            // its TotalImagesSent value, stored under the email counter type.
            foreach (XmlNode xmlNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:FaxApplicationSubunit", xmlnsManager))
            {
                Counter counterFax = new Counter(CounterType.totalfax_counter);
                counterFax.Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:TotalImpressions", xmlnsManager2).InnerText);
                Statistic.AddCounter(_printerDevice, counterFax);

                counterFax = new Counter(CounterType.totalemail_counter);
                counterFax.Total = Convert.ToInt32(xmlNode.SelectSingleNode("dd:TotalImagesSent", xmlnsManager2).InnerText);
                Statistic.AddCounter(_printerDevice, counterFax);
            }

            // This trace line is written only when every counter section has completed without an
            // exception.
            _trace.Write("final do getCounters");
        }

        /// <summary>
        /// Turns each ink consumable in the product-usage document into a Supply and passes it to
        /// Statistic.AddSupply. string.Contains is case-sensitive, so a consumable is skipped
        /// unless its type text contains the lower-case word "ink".
        /// </summary>
        public override void LoadSuppliesList()
        {
            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlnsManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager xmlnsManager2 = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlnsManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            double levelCalc = 0;
            

            foreach (XmlNode xmlNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", xmlnsManager))
            {
                Supply item = new Supply();
                if (xmlNode.SelectSingleNode("dd:ConsumableTypeEnum", xmlnsManager2).InnerText.Contains("ink"))
                {
                    item.Description = xmlNode.SelectSingleNode("dd:MarkerColor", xmlnsManager2).InnerText + " " + xmlNode.SelectSingleNode("dd:ConsumableTypeEnum", xmlnsManager2).InnerText;

                    // The colorant is the description lower-cased with "ink" removed and not
                    // trimmed. For example, "Cyan" plus "ink" gives "Cyan ink", then "cyan " with
                    // a trailing space.
                    item.ColorantValue = item.Description.ToLower().Replace("ink", "");

                    // SupplyFillLevel stays in MaxCapacity only long enough to compute Level; it
                    // is replaced by -2 before the supply is stored.
                    item.MaxCapacity = Convert.ToInt32(xmlNode.SelectSingleNode("dd:SupplyFillLevel", xmlnsManager2).InnerText);

                    item.StatusRemain = Convert.ToInt32(xmlNode.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", xmlnsManager2).InnerText);

                    item.Type = SupplyType.Ink;
                    item.Unit = 15;
                    item.SerialNumber = xmlNode.SelectSingleNode("dd:SupplySerialNumber", xmlnsManager2).InnerText;

                    // Level is set only when some ink remains and a fill level is known; otherwise
                    // this method leaves it unset. The product is computed in integer arithmetic
                    // before it reaches the double. Fill 80 at 55 percent gives 4400 / 100 = 44,
                    // while 8250 / 100 drops to 82.
                    if (item.StatusRemain > 0 && item.MaxCapacity != 0)
                    {
                        levelCalc = (item.MaxCapacity * item.StatusRemain) / 100;

                        // levelCalc is a double, which is a value type, so Level takes the
                        // truncated computed value.
                        if (levelCalc.GetType().IsValueType)
                            item.Level = (int)levelCalc;
                        else
                            item.Level = item.StatusRemain;
                    }
                    item.MaxCapacity = -2;

                    // Each ink Consumable node produces exactly one supply added here.
                    Statistic.AddSupply(_printerDevice, item);
                }
            }
        }
    }
}
