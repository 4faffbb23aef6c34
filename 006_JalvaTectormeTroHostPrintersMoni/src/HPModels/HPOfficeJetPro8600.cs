/*
 * Turns an HP printer's product-usage XML document into page counters and ink-supply records, each
 * registered through Statistic against the printer device. The constructor fetches the document
 * once through HPXmlHelper and keeps it in a field. LoadCountersList and LoadSuppliesList then
 * both read that same document, so neither causes another fetch, and they can run in either order.
 * Counters come from the PonyExpress, Printer, ScanApplication and FaxApplication subunits, while
 * supplies come from the Consumable entries. Each run writes progress lines to a trace tied to the
 * printer's address name.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPOfficeJetPro8600 : HPStatistics
    {
        /// <summary>
        /// Parsed usage document shared by both Load methods; it is set once in the constructor and
        /// never replaced.
        /// </summary>
        System.Xml.XmlDocument xmlDoc;
        TraceHelper _trace;
        public HPOfficeJetPro8600(PrinterDevice printerDevice)
        {
            // The trace is created before the XML helper because the helper receives it, so its
            // log lines share this category and device name.
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
            var objHP = new HPXmlHelper(_printerDevice, _trace);
            // The fetch happens here rather than in each Load method, so the counters and supplies
            // of one instance come from the same snapshot of the device.
            xmlDoc = objHP.GetProductUsageDyn();
        }

        public override void LoadCountersList()
        {
            // Two managers share one NameTable, one per prefix: "pudyn" resolves the structural
            // elements and "dd" resolves the dictionary leaf values. Each XPath must be paired
            // with the manager that defines its prefix, since an undefined prefix makes the XPath
            // call throw.
            var nsmgr = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            var nsmgr2 = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            JalvaTec.tormeTro.Host.Business.Counters.Counter counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.GeneralTotalSoftwareMetered);
            // Total is overwritten on every match, so with several PonyExpressSubunit nodes only
            // the last value is kept. The counter is added once after the loop, and it is added
            // even when no node matches, with whatever Total the constructor left.
            foreach (System.Xml.XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PonyExpressSubunit", nsmgr))
            {
                // Convert.ToInt32 parses with the current culture and throws on non-numeric text,
                // and a missing element makes SelectSingleNode return null. Unlike the scan and
                // fax sections, nothing in the printer section catches these, so such an exception
                // leaves LoadCountersList with the counters added so far.
                counter.Total = Convert.ToInt32(item.SelectSingleNode("pudyn:PECounter", nsmgr).InnerText);
                _trace.Write("Valor  general total xml: " + counter.Total.ToString());
            }
            Statistic.AddCounter(_printerDevice, counter);
            foreach (System.Xml.XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgr))
            {
                // Each counter type gets a new Counter object because the previous one has already
                // been handed to Statistic.AddCounter.
                counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.GeneralMonoImpressions);
                counter.Mono = Convert.ToInt32(item.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                _trace.Write("Valor print mono : " + counter.Mono.ToString());
                counter.Color = Convert.ToInt32(item.SelectSingleNode("dd:ColorImpressions", nsmgr2).InnerText);
                _trace.Write("Valor ptin color : " + counter.Color.ToString());
                counter.Total = Convert.ToInt32(item.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                Statistic.AddCounter(_printerDevice, counter);
                _trace.Write("Counter a4 util");

                counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.A4Util);
                // A4-equivalent values can be fractional, so they are parsed with the invariant
                // culture and then truncated toward zero. For example, "12.5" reads as 12.5 under
                // any locale and is stored as 12.
                counter.Total = (int)Convert.ToDouble(item.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(item.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(item.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counter);
                _trace.Write("Counter total");

                counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.A4Total);
                counter.Mono = Convert.ToInt32(item.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                counter.Color = Convert.ToInt32(item.SelectSingleNode("dd:ColorImpressions", nsmgr2).InnerText);
                // The A4Total total is the sum of the two raw impression counts rather than the
                // device's TotalImpressions. For example, mono 100 and color 40 give 140.
                counter.Total = counter.Color + counter.Mono;
                Statistic.AddCounter(_printerDevice, counter);
                _trace.Write("Counter duplex");

                counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.Duplex);
                counter.Total = Convert.ToInt32(item.SelectSingleNode("dd:DuplexSheets", nsmgr2).InnerText);
                Statistic.AddCounter(_printerDevice, counter);
                _trace.Write("Counter MediaSize");
                var nodeListMediaSize = item.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", nsmgr);
                // Each usage-by-media entry that names a known size yields one counter of the
                // matching type.
                foreach (System.Xml.XmlNode itemruleta in nodeListMediaSize)
                {
                    var value = itemruleta.SelectSingleNode("dd:MediaSizeName", nsmgr2).InnerText;
                    // ToLower makes the size match ignore case. A size name with no case below
                    // produces no counter and is skipped silently.
                    switch (value.ToLower())
                    {
                        case "na_letter_8.5x11in":
                            counter = new Counter(CounterType.Letter);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            // Color is derived, not read: 30 total impressions with 12 mono give
                            // 18 color. Every size case below repeats this rule.
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "na_legal_8.5x14in":
                            counter = new Counter(CounterType.Legal);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_a4_210x297mm":
                            counter = new Counter(CounterType.A4);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_a3_297x420mm":
                            counter = new Counter(CounterType.A3);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_a5_148x210mm":
                            counter = new Counter(CounterType.A5);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "na_executive_7.25x10.5in":
                            counter = new Counter(CounterType.Executive);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "jis_b5_182x257mm":
                            counter = new Counter(CounterType.B5);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "jpn_hagaki_100x148mm":
                            counter = new Counter(CounterType.Postcard100hagakiPages);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_a6_105x148mm":
                            counter = new Counter(CounterType.A6);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_c5_162x229mm":
                            counter = new Counter(CounterType.c5);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case "iso_c6_114x162mm":
                            counter = new Counter(CounterType.c6);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        // The "custom" media size is recorded as the Envelope counter type.
                        case "custom":
                            counter = new Counter(CounterType.Envelope);
                            counter.Total = Convert.ToInt32(itemruleta.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(itemruleta.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                    }
                }

            }
            // Scan totals are the sum of three optional counts: email, folder and host images.
            foreach (System.Xml.XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScanApplicationSubunit", nsmgr))
            {
                _trace.Write("Counter scan");
                counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.GeneralTotalScan);
                // The three tries are independent, so a missing or unparsable element only drops
                // its own term. The first term uses = and the rest use +=, so that order must be
                // kept. For example, email 5, a missing folder element and host 7 give 12.
                try
                {
                    counter.Total = Convert.ToInt32(item.SelectSingleNode("dd:ImagesSentToEmail", nsmgr2).InnerText);
                    _trace.Write("Counter couter.total" + counter.Total.ToString());
                }
                catch { }
                try
                {
                    counter.Total += Convert.ToInt32(item.SelectSingleNode("dd:ImagesSentToFolder", nsmgr2).InnerText);
                }
                catch { }
                try
                {
                    counter.Total += Convert.ToInt32(item.SelectSingleNode("dd:ScanToHostImages", nsmgr2).InnerText);
                    _trace.Write("Counter couter.totalF" + counter.Total.ToString());
                }
                catch { }
                // The scan counter is added even when all three reads fail, and it then carries
                // the Total set by the constructor.
                Statistic.AddCounter(_printerDevice, counter);
            }
            foreach (System.Xml.XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:FaxApplicationSubunit", nsmgr))
            {
                _trace.Write("Counter fax");
                // Each fax counter is read in its own try and added whether or not its read
                // succeeded, so both fax counter types are registered for every fax subunit.
                counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.GeneralTotalFax);
                try
                {
                    counter.Total = Convert.ToInt32(item.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                }
                catch { }
                Statistic.AddCounter(_printerDevice, counter);
                counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.FaxImagesSent);
                try
                {
                    counter.Total = Convert.ToInt32(item.SelectSingleNode("dd:TotalImagesSent", nsmgr2).InnerText);
                }
                catch { }
                Statistic.AddCounter(_printerDevice, counter);
            }
            // This trace line is reached only when no uncaught exception was raised in the printer
            // section.
            _trace.Write("final do getCounters");

        }

        public override void LoadSuppliesList()
        {
            // These are the same two namespace bindings as in LoadCountersList, built again
            // because the managers are local to each method.
            var nsmgr = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            var nsmgr2 = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Declared outside the loop, but it is assigned before every use inside the guarded
            // block, so no value carries from one consumable to the next.
            double currentLevelCalc = 0;
            foreach (System.Xml.XmlNode itemConsumables in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", nsmgr))
            {
                var supply = new Supply();
                // String.Contains is case-sensitive here, so only type values containing lowercase
                // "ink" become supplies. Other consumables are skipped without a trace line.
                if (itemConsumables.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr2).InnerText.Contains("ink"))
                {
                    // The description joins marker color and consumable type with a space, and
                    // ColorantValue is the lowercased form of that same text.
                    supply.Description = itemConsumables.SelectSingleNode("dd:MarkerColor", nsmgr2).InnerText + " " + itemConsumables.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr2).InnerText;
                    supply.ColorantValue = supply.Description.ToLower();
                    // The fill level becomes MaxCapacity and the raw percentage remaining becomes
                    // StatusRemain; both must parse as integers or the exception leaves the
                    // method.
                    supply.MaxCapacity = Convert.ToInt32(itemConsumables.SelectSingleNode("dd:SupplyFillLevel", nsmgr2).InnerText);
                    supply.StatusRemain = Convert.ToInt32(itemConsumables.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", nsmgr2).InnerText);
                    supply.Type = SupplyType.Ink;
                    supply.Unit = SupplyUnit.Percent;
                    supply.SerialNumber = itemConsumables.SelectSingleNode("dd:SupplySerialNumber", nsmgr2).InnerText;
                    // Level is assigned only when some ink remains and the capacity is nonzero.
                    // Otherwise the supply is still added, with Level left at whatever the Supply
                    // constructor set.
                    if (supply.StatusRemain > 0 && supply.MaxCapacity != 0)
                    {
                        // Level is MaxCapacity scaled by the remaining percentage: a capacity of
                        // 80 at 50 percent gives 80 * 50 / 100 = 40.
                        currentLevelCalc = (supply.MaxCapacity * supply.StatusRemain) / 100;
                        if (currentLevelCalc.GetType().IsValueType)
                            supply.Level = (int)currentLevelCalc;
                        else
                            supply.Level = supply.StatusRemain;
                    }
                    // Only consumables that passed the ink check reach this call, one Supply per
                    // consumable.
                    Statistic.AddSupply(_printerDevice, supply);
                }
            }
        }
    }
}
