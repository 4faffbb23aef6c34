/*
 * Reads usage counters and ink supplies for one printer from a single ProductUsageDyn XML
 * document. The constructor fetches that document once through HPXmlHelper and keeps it in xmlDoc.
 * Both LoadCountersList and LoadSuppliesList then query that same snapshot rather than the live
 * device. Each method builds Counter or Supply objects from namespaced XPath lookups and hands
 * them to Statistic against the inherited _printerDevice. A missing element makes SelectSingleNode
 * return null, so the following InnerText throws and stops the method partway, after earlier
 * counters have already been recorded.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Xml;
using System.Linq;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Overrides the two HPStatistics load hooks; _printerDevice and Statistic are not declared
    /// here, so they come from the base class.
    /// </summary>
    public class HPOfficeJet8600 : HPStatistics
    {
        /// <summary>
        /// Set once in the constructor and never refreshed; every XPath in both Load methods runs
        /// against this same document.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Tagged with the "Monitoration" category and the device's AddressName, so trace lines
        /// from this class can be told apart per printer.
        /// </summary>
        private Host.Business.Tracer.TraceHelper _trace;

        /// <summary>
        /// Creating an instance is what reads the device, and the Load methods only reuse the
        /// result. _printerDevice must be assigned before HPXmlHelper is built, because the helper
        /// is given that field. A null printerDevice throws on its first dereference.
        /// </summary>
        public HPOfficeJet8600(PrinterDevice printerDevice)
        {
            _trace = new Host.Business.Tracer.TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
            var hpWebParser = new HPXmlHelper(_printerDevice, _trace);
            // Both Load methods dereference xmlDoc.NameTable at once, so a null result here
            // surfaces there as a NullReferenceException.
            xmlDoc = hpWebParser.GetProductUsageDyn();

        }


        /// <summary>
        /// Records a grand total, then, for each PrinterSubunit, the A4-equivalent, impression,
        /// duplex and per-media-size counters in that order. Each counter is added to Statistic as
        /// soon as it is built.
        /// </summary>
        public override void LoadCountersList()
        {

            // Two managers share the document's NameTable: nsmgr resolves the pudyn prefix for the
            // structural path from the root, and nsmgr1 resolves dd for the leaf values. Each
            // query must be passed the manager that declares its prefix, or it throws an
            // XPathException for an undefined prefix.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgr1 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            Counter counter;

            // Created before the loop and added after it. With several PonyExpressSubunit nodes,
            // the last one's PECounter wins; with none, the counter is still added with whatever
            // Total the Counter constructor leaves.
            counter = new Counter(CounterType.PrintedTotal);
            foreach (XmlNode xnPudyn in xmlDoc.SelectNodes(@"/pudyn:ProductUsageDyn/pudyn:PonyExpressSubunit", nsmgr))
            {
                // Convert.ToInt32(string) parses with the current culture and throws
                // FormatException on fractional text such as "12.5".
                counter.Total = Convert.ToInt32(xnPudyn.SelectSingleNode("pudyn:PECounter", nsmgr).InnerText);
                _trace.Write("Valor  general total xml: " + counter.Total.ToString());
            }

            Statistic.AddCounter(_printerDevice, counter);


            // Each PrinterSubunit yields its own set of counters; if the document has no such
            // node, only the total above is recorded.
            foreach (XmlNode xnPudyn in xmlDoc.SelectNodes(@"/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgr))
            {

                _trace.Write("Counter a4 util");
                counter = new Counter(CounterType.A4Utilization);
                // Parsed as a double with the invariant culture, so a '.' decimal point works on
                // any host locale, then truncated by the int cast: "1234.9" becomes 1234.
                counter.Total = (int)Convert.ToDouble(xnPudyn.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr1).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(xnPudyn.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr1).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(xnPudyn.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr1).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counter);


                _trace.Write("Counter total");
                // Unlike the A4-equivalent block, Total is not read but derived: 700 mono plus 300
                // color gives 1000.
                counter = new Counter(CounterType.ImprodutiveA4Utilization);
                counter.Mono = Convert.ToInt32(xnPudyn.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                counter.Color = Convert.ToInt32(xnPudyn.SelectSingleNode("dd:ColorImpressions", nsmgr1).InnerText);
                counter.Total = counter.Color + counter.Mono;
                Statistic.AddCounter(_printerDevice, counter);


                _trace.Write("Counter duplex");
                counter = new Counter(CounterType.PrintedA4Duplex);
                // Only Total is set for duplex; Mono and Color keep their Counter defaults.
                counter.Total = Convert.ToInt32(xnPudyn.SelectSingleNode("dd:DuplexSheets", nsmgr1).InnerText);
                Statistic.AddCounter(_printerDevice, counter);


                _trace.Write("Counter MediaSize");
                // The path starts at the document root rather than at xnPudyn, so each pass of the
                // outer loop visits the UsageByMedia entries under every PrinterSubunit.
                foreach (XmlNode xnPudynft in xmlDoc.SelectNodes(@"/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", nsmgr))
                {
                    // Lowercased before matching, so letter case in the XML does not matter. A
                    // size name with no case below is skipped, with no counter and no trace line.
                    switch (xnPudynft.SelectSingleNode("dd:MediaSizeName", nsmgr1).InnerText.ToLower())
                    {

                        // Every media case reads Total and Mono and derives Color as their
                        // difference: Total 120 and Mono 90 give Color 30.
                        case "na_letter_8.5x11in":

                            counter = new Counter(CounterType.Printed_A4_A5_Media);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;

                        case "na_legal_8.5x14in":

                            counter = new Counter(CounterType.Printed_A3_Legal_mediaSize);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case "iso_a4_210x297mm":

                            counter = new Counter(CounterType.Printed_A4_mediaSize);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case "iso_a3_297x420mm":

                            counter = new Counter(CounterType.Printed_A3_mediaSize);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case "iso_a5_148x210mm":

                            counter = new Counter(CounterType.Printed_A5_mediaSize);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;

                        case "na_executive_7.25x10.5in":

                            counter = new Counter(CounterType.Printed_Letter_Mediasize);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;

                        // Two media names share one counter type; if both appear, two separate
                        // counters of that type are added rather than one summed counter.
                        case "jis_b5_182x257mm":
                        case "jpn_hagaki_100x148mm":

                            counter = new Counter(CounterType.Printed_letter_executive);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;

                        case "iso_a6_105x148mm":

                            counter = new Counter(CounterType.Printed_A6_mediaSize);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case "iso_c5_162x229mm":

                            counter = new Counter(CounterType.Printed_c5);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;
                        case "iso_c6_114x162mm":

                            counter = new Counter(CounterType.Printed_printer_c6);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        case "custom":

                            counter = new Counter(CounterType.Printed_CompatibleMode_SpecialMedia);
                            counter.Total = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:TotalImpressions", nsmgr1).InnerText);
                            counter.Mono = Convert.ToInt32(xnPudynft.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                            counter.Color = counter.Total - counter.Mono;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;

                    }

                }




            }

            _trace.Write("final do getCounters");

        }

        /// <summary>
        /// Turns each ink consumable into a Supply. string.Contains is case-sensitive, so any
        /// consumable whose ConsumableTypeEnum lacks the lowercase substring "ink" is ignored.
        /// </summary>
        public override void LoadSuppliesList()
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgr1 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");




            double val = 0;
            foreach (XmlNode xnSuply in xmlDoc.SelectNodes(@"/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", nsmgr))
            {
                Supply supply = new Supply();
                if (xnSuply.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr1).InnerText.Contains("ink"))
                {
                    // Joins marker color and consumable type: "Cyan" and "ink" give "Cyan ink",
                    // and ColorantValue becomes "cyan ink".
                    supply.Description = xnSuply.SelectSingleNode("dd:MarkerColor", nsmgr1).InnerText + " " + xnSuply.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr1).InnerText;
                    supply.ColorantValue = supply.Description.ToLower();
                    // MaxCapacity briefly holds the SupplyFillLevel so the level calculation below
                    // can use it.
                    supply.MaxCapacity = Convert.ToInt32(xnSuply.SelectSingleNode("dd:SupplyFillLevel", nsmgr1).InnerText);
                    supply.StatusRemain = Convert.ToInt32(xnSuply.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", nsmgr1).InnerText);
                    supply.Type = SupplyType.ColorioCilnder;
                    supply.Unit = 15;
                    supply.SerialNumber = xnSuply.SelectSingleNode("dd:SupplySerialNumber", nsmgr1).InnerText;
                    // Level is computed only when some ink remains and the fill level is nonzero;
                    // otherwise it keeps whatever new Supply() set.
                    if (supply.StatusRemain > 0 && supply.MaxCapacity != 0)
                    {
                        // With a fill level of 80 and 50 percent remaining, 80 * 50 / 100 gives
                        // 40, which the cast below stores as Level.
                        val = supply.MaxCapacity * supply.StatusRemain / 100;
                        if (val.GetType().IsValueType)
                        {
                            supply.Level = (int)val;
                        }
                        else
                        {
                            supply.Level = supply.StatusRemain;
                        }
                    }
                    // The fill level has served its purpose by this point; the value stored with
                    // the supply is replaced by -2 before the supply is recorded.
                    supply.MaxCapacity = -2;
                    Statistic.AddSupply(_printerDevice, supply);
                }
            }
        }
    }
}
