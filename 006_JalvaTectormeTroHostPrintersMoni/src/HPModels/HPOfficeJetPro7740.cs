/*
 * Collects statistics for one device from a product usage document and a product configuration
 * document, both fetched in the constructor, plus SNMP reads. The firmware version comes from the
 * configuration document. Supply levels and part numbers come from SNMP. Counters start from the
 * base load and are then extended, pruned and partly rebuilt from the usage document.
 * LoadCountersList depends on order: base counters first, then additions, then removal of
 * large-media and scan counters. Only after that is the new Scan counter added, which would
 * otherwise be removed as well.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Collections.Generic;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPOfficeJetPro7740 : HPStatistics
    {
        /// <summary>
        /// Product usage document, the only source LoadCountersList reads besides the base load.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Product configuration document, read only by GetFirmwareVersion.
        /// </summary>
        XmlDocument xmlDocProductConfigDyn;
        public HPOfficeJetPro7740(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            HPXmlHelper xmlHelper1 = new HPXmlHelper(_printerDevice, null);
            xmlDoc = xmlHelper1.GetProductUsageDyn();
            xmlDocProductConfigDyn = xmlHelper1.GetProductConfigDyn();
        }

        /// <summary>
        /// Only the colour flag is overridden here; the other capability checks stay with the base
        /// class.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        /// <summary>
        /// Returns the Revision of the last matching Version node, or an empty string when none
        /// match. The root and its child sit in two different namespaces, hence the two prefixes. A
        /// matching Version node without a Revision child throws out of the method.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string versionNumber = string.Empty;
            XmlNamespaceManager manager1 = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            manager1.AddNamespace("prdcfgdyn2", @"http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            manager1.AddNamespace("prdcfgdyn", @"http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            manager1.AddNamespace("dd", @"http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            XmlNamespaceManager manager2 = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            manager2.AddNamespace("dd", @"http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            foreach (var it in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", manager1))
            {
                versionNumber = ((XmlNode)it).SelectSingleNode("dd:Revision", manager2).InnerText;
            }

            return versionNumber;
        }

        public override void LoadSuppliesList()
        {
            // The base load creates the supply entries; both loops below work on them, first by
            // position and then by colorant.
            base.LoadSuppliesList();
            string OIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string OIDCapacity = ".1.3.6.1.2.1.43.11.1.1.9.1.";

            // The supply at list position i uses SNMP row i+1. The percentage is integer maths:
            // 37*100/80 = 46. With no maximum above zero, StatusRemain stays as it was.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply item = _printerDevice.SuppliesList[i];

                item.MaxCapacity = SnmpHelper.GetResponseInt32(OIDMaxCapacity + Convert.ToString(i + 1), _printerDevice);
                item.Level = SnmpHelper.GetResponseInt32(OIDCapacity + Convert.ToString(i + 1), _printerDevice);
                if (item.MaxCapacity > 0)
                    item.StatusRemain = item.Level * 100 / item.MaxCapacity;
            }
            // The MaxCapacity read above is replaced by -2 here, after it has already been used
            // for StatusRemain.
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
                // Each colorant reads a fixed row whatever the supply's list position: cyan row 1,
                // magenta 2, yellow 3, black 4. Matching uses Contains, so any colorant name
                // containing the word qualifies. If a name fires more than one test, the later one
                // wins.
                if (item.ColorantValue.ToLower().Contains("cyan"))
                {
                    string[] v = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString().Split(' ');
                    // The part number is the last space-separated word of the SNMP text, so "Ink
                    // Cartridge X123" gives "X123"; text with no space is kept whole.
                    item.PartNumber = v[v.Length - 1];
                }
                if (item.ColorantValue.ToLower().Contains("magenta"))
                {
                    string[] v = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString().Split(' ');
                    item.PartNumber = v[v.Length - 1];
                }
                if (item.ColorantValue.ToLower().Contains("yellow"))
                {
                    string[] v = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString().Split(' ');
                    item.PartNumber = v[v.Length - 1];
                }
                if (item.ColorantValue.ToLower().Contains("black"))
                {
                    string[] v = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString().Split(' ');
                    item.PartNumber = v[v.Length - 1];
                }
            }
        }

        /// <summary>
        /// Extends the base counters. No try blocks guard the XML reads here, so each node read
        /// must exist and hold integer text. Otherwise the exception leaves the method, keeping
        /// only the counters added so far.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
            XmlNamespaceManager manager1 = new XmlNamespaceManager(xmlDoc.NameTable);
            manager1.AddNamespace("pudyn", @"http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager manager2 = new XmlNamespaceManager(xmlDoc.NameTable);
            manager2.AddNamespace("dd", @"http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            foreach (XmlNode nodePrinterSubunit in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", manager1))
            {
                // One Pages counter per PrinterSubunit, with Total as the sum, so 700 mono and 300
                // colour give 1000.
                Counter counter1 = new Counter(CounterType.Pages);
                counter1.Mono = Convert.ToInt32(nodePrinterSubunit.SelectSingleNode("dd:MonochromeImpressions", manager2).InnerText);
                counter1.Color = Convert.ToInt32(nodePrinterSubunit.SelectSingleNode("dd:ColorImpressions", manager2).InnerText);
                counter1.Total = counter1.Mono + counter1.Color;
                Statistic.AddCounter(_printerDevice, counter1);
            }

            foreach (XmlNode nodePrinterSubunit in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", manager1))
            {
                // Media size names are lowercased and matched exactly. Only letter, A4 and A3 get
                // counters; other sizes are ignored.
                switch (nodePrinterSubunit.SelectSingleNode("dd:MediaSizeName", manager2).InnerText.ToLower())
                {
                    case @"na_letter_8.5x11in":
                        Counter counter1 = new Counter(CounterType.Letter);
                        counter1.Total = Convert.ToInt32(nodePrinterSubunit.SelectSingleNode("dd:TotalImpressions", manager2).InnerText);
                        Statistic.AddCounter(_printerDevice, counter1);
                        break;
                    case @"iso_a4_210x297mm":
                        Counter counter2 = new Counter(CounterType.A4);
                        counter2.Total = Convert.ToInt32(nodePrinterSubunit.SelectSingleNode("dd:TotalImpressions", manager2).InnerText);
                        Statistic.AddCounter(_printerDevice, counter2);
                        break;
                    case @"iso_a3_297x420mm":
                        Counter counter3 = new Counter(CounterType.A3);
                        counter3.Total = Convert.ToInt32(nodePrinterSubunit.SelectSingleNode("dd:TotalImpressions", manager2).InnerText);
                        Statistic.AddCounter(_printerDevice, counter3);
                        break;
                    default:
                        break;
                }
            }
            foreach (XmlNode nodePrinterSubunit in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", manager1))
            {
                // One Duplex counter is added per PrinterSubunit, taking its DuplexSheets value.
                Counter counter1 = new Counter(CounterType.Duplex);
                counter1.Total = Convert.ToInt32(nodePrinterSubunit.SelectSingleNode("dd:DuplexSheets", manager2).InnerText);
                Statistic.AddCounter(_printerDevice, counter1);
            }
            // MaintenanceKit counters keep only their Total; Mono and Color are reset to 0.
            foreach (Counter item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.MaintenanceKit)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }
            }
            // Iterates a copy so Remove can change CountersList during the loop. Removing Scan
            // here clears scan counters from the base load before the rebuilt one is added below.
            foreach (var counter1 in new List<Counter>(_printerDevice.CountersList))
            {
                if (counter1.Type == CounterType.PagesLargeMedia)
                {
                    _printerDevice.CountersList.Remove(counter1);
                }
                if (counter1.Type == CounterType.PagesLargeMedia_A3)
                {
                    _printerDevice.CountersList.Remove(counter1);
                }
                if (counter1.Type == CounterType.Scan)
                {
                    _printerDevice.CountersList.Remove(counter1);
                }
            }
            // The Scan Total is ADF images plus flatbed images plus duplex sheets, so 10 + 20 + 5
            // gives 35.
            foreach (XmlNode nodePrinterSubunit in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", manager1))
            {
                Counter counter1 = new Counter(CounterType.Scan);
                counter1.Total = Convert.ToInt32(nodePrinterSubunit.SelectSingleNode("dd:AdfImages", manager2).InnerText);
                counter1.Total += Convert.ToInt32(nodePrinterSubunit.SelectSingleNode("dd:FlatbedImages", manager2).InnerText);
                counter1.Total += Convert.ToInt32(nodePrinterSubunit.SelectSingleNode("dd:DuplexSheets", manager2).InnerText);
                Statistic.AddCounter(_printerDevice, counter1);
            }

        }
    }
}
