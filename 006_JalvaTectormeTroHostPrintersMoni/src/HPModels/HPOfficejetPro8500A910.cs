/*
 * Builds statistics for an HP colour MFP mainly from three XML documents (product config, product
 * usage and consumable config), fetched once in the constructor through HPXmlHelper, plus a few
 * SNMP reads. Supplies from the base class are matched to consumable entries by a one-letter
 * colour code and receive their level, part number and serial number. Counters come from the usage
 * document's printer subunits, scanner subunits and per-media-size sections; duplex counters are
 * then added by HPDuplexEngine. Every method works on the same snapshot taken at construction.
 */
using System;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficejetPro8500A910 : HPStatistics
    {
        /// <summary>
        /// These documents are loaded once in the constructor and can be null if a fetch failed,
        /// because GetXMl returns null on error. Building an XmlNamespaceManager from a null
        /// document's NameTable then throws NullReferenceException.
        /// </summary>
        private readonly XmlDocument xmlDocProductUsageDyn;
        private readonly XmlDocument xmlDocProductConfigDyn;
        private readonly XmlDocument xmlDocConsumableConfigDyn;

        public HPOfficejetPro8500A910(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // The helper is created without a TraceHelper, so fetch errors are not traced.
            var helper = new HPXmlHelper(_printerDevice);
            xmlDocProductConfigDyn = helper.GetProductConfigDyn();
            xmlDocProductUsageDyn = helper.GetProductUsageDyn();
            xmlDocConsumableConfigDyn = helper.GetConsumableConfigDyn();
        }

        public override void LoadSuppliesList()
        {
            #region XmlNamespaceManager
            // The first manager resolves the ccdyn prefix for the root and ConsumableInfo path;
            // the second resolves dd for the child elements.
            var nameSpaceConsumableConfigDyn = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nameSpaceConsumableConfigDyn.AddNamespace("ccdyn", @"http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

            var nameSpaceConsumableConfigDyn2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nameSpaceConsumableConfigDyn2.AddNamespace("dd", @"http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            #endregion

            // Only supplies created by the base are updated; no new supply entries are added from
            // the XML.
            base.LoadSuppliesList();

            // applySubs is declared outside the loop, so its value carries over. A supply whose
            // colorant matches none of the four colours keeps the previous supply's code and
            // receives that consumable's data. On the first supply the code is still the empty
            // string.
            var applySubs = "";
            foreach (Supply _supply in _printerDevice.SuppliesList)
            {
                // Every supply gets -2 here, whatever the XML contains; the capacity is never
                // read.
                _supply.MaxCapacity = -2;

                #region pegar cores
                // The checks are not exclusive, so a later match overrides an earlier one. For
                // example, a colorant containing both "black" and "yellow" ends with "y".
                if (_supply.ColorantValue.ToLower().Contains("black"))
                {
                    applySubs = "k";
                }
                if (_supply.ColorantValue.ToLower().Contains("cyan"))
                {
                    applySubs = "c";
                }
                if (_supply.ColorantValue.ToLower().Contains("magenta"))
                {
                    applySubs = "m";
                }
                if (_supply.ColorantValue.ToLower().Contains("yellow"))
                {
                    applySubs = "y";
                }
                #endregion

                // Every ConsumableInfo node is scanned, and the last one matching the code wins. A
                // missing child element makes SelectSingleNode return null, and the InnerText
                // access then throws.
                foreach (XmlNode xnProductUsage in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nameSpaceConsumableConfigDyn))
                {
                    if (xnProductUsage.SelectSingleNode("dd:ConsumableLabelCode", nameSpaceConsumableConfigDyn2).InnerText.ToLower().Equals(applySubs))//pegar o nivel de tinta do supply atraves da cor encontrada
                    {
                        // The XML level is already a remaining percentage, so it is copied
                        // unchanged into StatusRemain.
                        _supply.Level = Convert.ToInt32(xnProductUsage.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nameSpaceConsumableConfigDyn2).InnerText);
                        _supply.StatusRemain = _supply.Level;
                        _supply.PartNumber = Convert.ToString(xnProductUsage.SelectSingleNode("dd:ProductNumber", nameSpaceConsumableConfigDyn2).InnerText);
                        _supply.SerialNumber = Convert.ToString(xnProductUsage.SelectSingleNode("dd:SerialNumber", nameSpaceConsumableConfigDyn2).InnerText);
                    }
                }
            }
        }

        public override void LoadCountersList()
        {
            #region XmlNamespaceManager
            var namespaceProductUsageDyn = new XmlNamespaceManager(xmlDocProductUsageDyn.NameTable);
            namespaceProductUsageDyn.AddNamespace("pudyn", @"http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            var namespaceProductUsageDyn2 = new XmlNamespaceManager(xmlDocProductUsageDyn.NameTable);
            namespaceProductUsageDyn2.AddNamespace("dd", @"http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            #endregion

            Counter c = null;
            // Only the sum is kept: Mono and Color are zeroed after Total is computed. For
            // example, 500 colour and 1500 mono give a Total of 2000 with both parts at 0.
            c = new Counter(CounterType.UsagePage);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            c.Total = c.Mono + c.Color;
            c.Mono = 0;
            c.Color = 0;
            Statistic.AddCounter(_printerDevice, c);

            foreach (XmlNode xnPrinterSubunit in xmlDocProductUsageDyn.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", namespaceProductUsageDyn))
            {
                c = new Counter(CounterType.TotalCounters);
                c.Total = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:TotalImpressions", namespaceProductUsageDyn2).InnerText);
                c.Mono = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:MonochromeImpressions", namespaceProductUsageDyn2).InnerText);
                c.Color = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:ColorImpressions", namespaceProductUsageDyn2).InnerText);
                // A subunit counter with a zero total is not added.
                if (c.Total > 0)
                    Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.EquivalentPageImpressions);
                // A4-equivalent values can be decimal. They are parsed with the invariant culture,
                // so '.' is the decimal separator, and the cast truncates them; "1234.7" becomes
                // 1234. Total is then the sum of the truncated parts.
                c.Mono = (Int32)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", namespaceProductUsageDyn2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                c.Color = (Int32)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", namespaceProductUsageDyn2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                c.Total = c.Mono + c.Color;
                if (c.Total > 0)
                    Statistic.AddCounter(_printerDevice, c);
            }

            // Scanner counters are added even when their values are zero, unlike the printer
            // subunit counters above.
            foreach (XmlNode xnScannerEngineSubunit in xmlDocProductUsageDyn.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", namespaceProductUsageDyn))
            {
                c = new Counter(CounterType.Scan);
                c.Total = Convert.ToInt32(xnScannerEngineSubunit.SelectSingleNode("dd:ScanImages", namespaceProductUsageDyn2).InnerText);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScanFromDocumentFeeder);
                c.Total = Convert.ToInt32(xnScannerEngineSubunit.SelectSingleNode("dd:AdfImages", namespaceProductUsageDyn2).InnerText);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScanFromFlatbed);
                c.Total = Convert.ToInt32(xnScannerEngineSubunit.SelectSingleNode("dd:FlatbedImages", namespaceProductUsageDyn2).InnerText);
                Statistic.AddCounter(_printerDevice, c);
            }

            string mediaSizeName = string.Empty;

            // A second pass over the printer subunits handles per-media usage. Names are
            // lowercased before the switch, and any size not listed is ignored.
            foreach (XmlNode xnPrinterSubunit in xmlDocProductUsageDyn.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", namespaceProductUsageDyn))
            {
                foreach (XmlNode xnUsageByMedia in xnPrinterSubunit.SelectNodes("pudyn:UsageByMedia", namespaceProductUsageDyn))
                {
                    mediaSizeName = xnUsageByMedia.SelectSingleNode("dd:MediaSizeName", namespaceProductUsageDyn2).InnerText.ToLower();
                    switch (mediaSizeName)
                    {
                        case "na_letter_8.5x11in":
                            c = new Counter(CounterType.PagesLetter);
                            c.Total = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:TotalImpressions", namespaceProductUsageDyn2).InnerText);
                            c.Mono = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:MonochromeImpressions", namespaceProductUsageDyn2).InnerText);
                            c.Color = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:ColorImpressions", namespaceProductUsageDyn2).InnerText);
                            Statistic.AddCounter(_printerDevice, c);
                            break;

                        case "iso_a4_210x297mm":
                            c = new Counter(CounterType.PagesA4);
                            c.Total = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:TotalImpressions", namespaceProductUsageDyn2).InnerText);
                            c.Mono = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:MonochromeImpressions", namespaceProductUsageDyn2).InnerText);
                            c.Color = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:ColorImpressions", namespaceProductUsageDyn2).InnerText);
                            Statistic.AddCounter(_printerDevice, c);
                            break;

                        case "na_legal_8.5x14in":
                            c = new Counter(CounterType.PagesLegal);
                            c.Total = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:TotalImpressions", namespaceProductUsageDyn2).InnerText);
                            c.Mono = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:MonochromeImpressions", namespaceProductUsageDyn2).InnerText);
                            c.Color = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:ColorImpressions", namespaceProductUsageDyn2).InnerText);
                            Statistic.AddCounter(_printerDevice, c);
                            break;

                        case "custom":
                            c = new Counter(CounterType.CustomSize);
                            c.Total = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:TotalImpressions", namespaceProductUsageDyn2).InnerText);
                            c.Mono = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:MonochromeImpressions", namespaceProductUsageDyn2).InnerText);
                            c.Color = Convert.ToInt32(xnUsageByMedia.SelectSingleNode("dd:ColorImpressions", namespaceProductUsageDyn2).InnerText);
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                    }
                }
            }

            // Duplex counters are loaded last, after all XML-based counters.
            new HPDuplexEngine(_printerDevice).LoadCountersList();
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            var returnVersion = string.Empty;

            #region XmlNamespaceManager
            var namespaceProductConfigDyn = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            namespaceProductConfigDyn.AddNamespace("prdcfgdyn2", @"http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            namespaceProductConfigDyn.AddNamespace("prdcfgdyn", @"http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            namespaceProductConfigDyn.AddNamespace("dd", @"http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            var namespaceProductConfigDyn2 = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            namespaceProductConfigDyn2.AddNamespace("dd", @"http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            #endregion

            // The path combines the 2009 root namespace with the 2007 ProductInformation
            // namespace. If several Version nodes match, the last one wins; if none match, an
            // empty string is returned.
            foreach (XmlNode xn in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", namespaceProductConfigDyn))
            {
                // The result has the form revision, then '¬', then date.
                returnVersion = xn.SelectSingleNode("dd:Revision", namespaceProductConfigDyn2).InnerText + "¬";
                returnVersion = returnVersion + xn.SelectSingleNode("dd:Date", namespaceProductConfigDyn2).InnerText;
            }

            return returnVersion;
        }
    }
}
