/*
 * Collects page counters, supply details and the firmware revision for this model, mainly from
 * three XML documents obtained through HPXmlHelper and partly from SNMP. The constructor fetches
 * all three documents at once and keeps them in fields, so each later Load or Get call parses the
 * same snapshot and makes no new document request. LoadCountersList lets the base list and the
 * accent rule run first, then adjusts the lifetime counter and adds counters for each printer
 * subunit from the usage document. LoadSuppliesList pairs each supply, by colour, with an SNMP
 * level and a consumable entry. GetFirmwareVersion reads only the product configuration document.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;
using System.Xml;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Globalization;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPPageWide352dw : HPStatistics
    {
        /// <summary>
        /// Product usage document, the only source read by LoadCountersList in this class.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Consumable configuration document; LoadSuppliesList matches its entries to supplies by a
        /// one-letter icon label.
        /// </summary>
        XmlDocument xmlDocConsumableConfigDyn;
        /// <summary>
        /// Product configuration document, read only by GetFirmwareVersion.
        /// </summary>
        XmlDocument xmlDocProductConfigDyn;
        /// <summary>
        /// The device is stored before the helper is created because the helper is built from
        /// _printerDevice. Any exception the helper raises surfaces from construction, so no
        /// instance exists without its three documents.
        /// </summary>
        public HPPageWide352dw(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            HPXmlHelper xmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = xmlHelper.GetProductUsageDyn();
            xmlDocProductConfigDyn = xmlHelper.GetProductConfigDyn();
            xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }

        public override void LoadCountersList()
        {
            // Order matters here. The base list and the accent rule run first, so the loop below
            // can zero Mono and Color on the TotalLifeTimePages counter they leave while keeping
            // its Total.
            base.LoadCountersList();
            new HPAccentCountersRule(_printerDevice).LoadCountersList();
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.TotalLifeTimePages)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }
            // Both managers share the document's name table, but manager knows only the pudyn
            // prefix and manager1 only dd. Every XPath below therefore uses prefixes from one
            // manager only, and an expression that mixed pudyn and dd would fail to resolve.
            XmlNamespaceManager manager = new XmlNamespaceManager(xmlDoc.NameTable);
            manager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager manager1 = new XmlNamespaceManager(xmlDoc.NameTable);
            manager1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            // Each PrinterSubunit element adds its own set of counters, and a document without one
            // adds none. If a required child element is missing, SelectSingleNode returns null and
            // the InnerText access throws; nothing in this method catches that.
            foreach (XmlNode n in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", manager))
            {
                Counter totalpages = new Counter(CounterType.PrintedTotalPages);
                totalpages.Mono = Convert.ToInt32(n.SelectSingleNode("dd:MonochromeImpressions", manager1).InnerText);
                totalpages.Color = Convert.ToInt32(n.SelectSingleNode("dd:ColorImpressions", manager1).InnerText);
                totalpages.Total = Convert.ToInt32(n.SelectSingleNode("dd:TotalImpressions", manager1).InnerText);
                Statistic.AddCounter(_printerDevice, totalpages);

                Counter countera4 = new Counter(CounterType.PrintsMono);
                // A4-equivalent values are parsed as double with the invariant culture, so a dot
                // is the decimal separator, and the cast then truncates. For example, "1234.75"
                // becomes 1234.
                countera4.Total = (int)Convert.ToDouble(n.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", manager1).InnerText, CultureInfo.InvariantCulture);
                countera4.Mono = (int)Convert.ToDouble(n.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", manager1).InnerText, CultureInfo.InvariantCulture);
                countera4.Color = (int)Convert.ToDouble(n.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", manager1).InnerText, CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, countera4);

                // The printer subunit's DuplexSheets; only its Total is set.
                Counter countercopypage = new Counter(CounterType.TotalPrintedDuplex);
                countercopypage.Total = Convert.ToInt32(n.SelectSingleNode("dd:DuplexSheets", manager1).InnerText);
                Statistic.AddCounter(_printerDevice, countercopypage);
                // Usage entries are read for every media size, but only the A4 and letter names
                // below produce counters; all other sizes are ignored.
                foreach (XmlNode n1 in n.SelectNodes("pudyn:UsageByMedia", manager))
                {
                    string media = n1.SelectSingleNode("dd:MediaSizeName", manager1).InnerText;
                    if (media == "iso_a4_210x297mm")
                    {
                        Counter fd = new Counter(CounterType.FormatA4);
                        fd.Total = Convert.ToInt32(n1.SelectSingleNode("dd:TotalImpressions", manager1).InnerText);
                        fd.Mono = Convert.ToInt32(n1.SelectSingleNode("dd:MonochromeImpressions", manager1).InnerText);
                        fd.Color = Convert.ToInt32(n1.SelectSingleNode("dd:ColorImpressions", manager1).InnerText);
                        Statistic.AddCounter(_printerDevice, fd);
                    }
                    if (media == "na_letter_8.5x11in")
                    {
                        Counter fd = new Counter(CounterType.FormatCarta);
                        fd.Total = Convert.ToInt32(n1.SelectSingleNode("dd:TotalImpressions", manager1).InnerText);
                        fd.Mono = Convert.ToInt32(n1.SelectSingleNode("dd:MonochromeImpressions", manager1).InnerText);
                        fd.Color = Convert.ToInt32(n1.SelectSingleNode("dd:ColorImpressions", manager1).InnerText);
                        Statistic.AddCounter(_printerDevice, fd);
                    }
                }
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Same split as in LoadCountersList: ccdyn resolves only through manager and dd only
            // through manager1.
            XmlNamespaceManager manager = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            manager.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
            XmlNamespaceManager manager1 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            manager1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            // Colorant names are compared in lower case, so "Yellow" and "YELLOW" both match. A
            // supply whose colorant is none of the four keeps the level and identifiers from the
            // base list.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.ColorantValue.ToLower() == "yellow")
                {
                    // The level is read over SNMP, and the OID differs only in its last index: 1
                    // for yellow, 2 for magenta, 3 for cyan and 4 for black. The status is
                    // recalculated immediately after the level is set.
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
                    s.CalcStatusSupply();

                    // Every ConsumableInfo entry is scanned. Entries whose type contains "print"
                    // are skipped, and the rest must carry the icon label "y". If several entries
                    // match, the serial number, product number and percentage of the last one are
                    // kept.
                    foreach (XmlNode n in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", manager))
                    {
                        if (!n.SelectSingleNode("dd:ConsumableTypeEnum", manager1).InnerText.ToLower().Contains("print") &&
                                n.SelectSingleNode("dd:ConsumableIcon/dd:Label", manager1).InnerText.ToLower() == "y")
                        {
                            s.SerialNumber = n.SelectSingleNode("dd:SerialNumber", manager1).InnerText;
                            s.PartNumber = n.SelectSingleNode("dd:ProductNumber", manager1).InnerText;
                            s.StatusRemain = Convert.ToInt32(n.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", manager1).InnerText);
                        }
                    }


                }
                // Same steps as for yellow, using SNMP index 2 and icon label "m".
                if (s.ColorantValue.ToLower() == "magenta")
                {
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
                    s.CalcStatusSupply();

                    foreach (XmlNode n in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", manager))
                    {
                        if (!n.SelectSingleNode("dd:ConsumableTypeEnum", manager1).InnerText.ToLower().Contains("print") &&
                                n.SelectSingleNode("dd:ConsumableIcon/dd:Label", manager1).InnerText.ToLower() == "m")
                        {
                            s.SerialNumber = n.SelectSingleNode("dd:SerialNumber", manager1).InnerText;
                            s.PartNumber = n.SelectSingleNode("dd:ProductNumber", manager1).InnerText;
                            s.StatusRemain = Convert.ToInt32(n.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", manager1).InnerText);
                        }
                    }

                }
                // Same steps as for yellow, using SNMP index 3 and icon label "c".
                if (s.ColorantValue.ToLower() == "cyan")
                {
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
                    s.CalcStatusSupply();

                    foreach (XmlNode n in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", manager))
                    {
                        if (!n.SelectSingleNode("dd:ConsumableTypeEnum", manager1).InnerText.ToLower().Contains("print") &&
                                n.SelectSingleNode("dd:ConsumableIcon/dd:Label", manager1).InnerText.ToLower() == "c")
                        {
                            s.SerialNumber = n.SelectSingleNode("dd:SerialNumber", manager1).InnerText;
                            s.PartNumber = n.SelectSingleNode("dd:ProductNumber", manager1).InnerText;
                            s.StatusRemain = Convert.ToInt32(n.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", manager1).InnerText);
                        }
                    }
                }
                // Same steps as for yellow, using SNMP index 4 and icon label "k".
                if (s.ColorantValue.ToLower() == "black")
                {
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
                    s.CalcStatusSupply();
                    foreach (XmlNode n in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", manager))
                    {
                        if (!n.SelectSingleNode("dd:ConsumableTypeEnum", manager1).InnerText.ToLower().Contains("print") &&
                                n.SelectSingleNode("dd:ConsumableIcon/dd:Label", manager1).InnerText.ToLower() == "k")
                        {
                            s.SerialNumber = n.SelectSingleNode("dd:SerialNumber", manager1).InnerText;
                            s.PartNumber = n.SelectSingleNode("dd:ProductNumber", manager1).InnerText;
                            s.StatusRemain = Convert.ToInt32(n.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", manager1).InnerText);
                        }
                    }
                }
                // Runs for every supply after the colour checks, whatever its colorant.
                s.MaxCapacity = -2;
            }
        }

        /// <summary>
        /// Returns the Revision of the last Version node found under ProductInformation, or an
        /// empty string when no such node exists.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string firmver = string.Empty;
            // The root element resolves through prdcfgdyn2 and ProductInformation through
            // prdcfgdyn, so both prefixes must be registered on the same manager as dd for the
            // query to match.
            XmlNamespaceManager manager = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            manager.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            manager.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            manager.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            XmlNamespaceManager manager1 = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            manager1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            foreach (object verNode in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", manager))
            {
                firmver = ((XmlNode)verNode).SelectSingleNode("dd:Revision", manager1).InnerText;
            }
            return firmver;
        }
    }
}
