/*
 * Gathers firmware, supply and counter data for one printer model from three XML documents that
 * the constructor fetches once. The firmware comes from the product config document. Supply
 * serials, part numbers and percent remaining come from the consumable config document.
 * Impression, duplex and scan counts come from the product usage document. LoadSuppliesList and
 * LoadCountersList each let the base class fill the device lists first and then correct those
 * lists in place, so the base call has to run before the edits that follow it.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Common;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.Core.Net.Protocols.SNMP;
using System.Xml;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPOfficeJetPro8710 : HPStatistics
    {
        /// <summary>
        /// Product usage document; LoadCountersList reads impression, duplex sheet and scan counts
        /// from it.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Consumable config document; it supplies each cartridge's serial number, product number
        /// and percentage remaining.
        /// </summary>
        private XmlDocument xmlDocConsumableConfigDyn;
        /// <summary>
        /// Product config document; GetFirmwareVersion reads the firmware revision from it.
        /// </summary>
        private XmlDocument xmlDocProductConfigDyn;

        /// <summary>
        /// All three documents are fetched here, so constructing the object already contacts the
        /// device; the later methods only read these cached XmlDocuments.
        /// </summary>
        public HPOfficeJetPro8710(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            HPXmlHelper xml = new HPXmlHelper(_printerDevice, null);
            xmlDoc = xml.GetProductUsageDyn();
            xmlDocConsumableConfigDyn = xml.GetConsumableConfigDyn();
            xmlDocProductConfigDyn = xml.GetProductConfigDyn();
        }

        public override string GetFirmwareVersion()
        {
            String _firmwareVersion = string.Empty;

            // The XPath uses two productconfigdyn namespaces, one for the root and one for
            // ProductInformation, so both prefixes must be registered along with dd.
            XmlNamespaceManager nsmgr1 = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmgr1.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            nsmgr1.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            nsmgr1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // This second manager maps only dd, which is all the relative Revision lookup under
            // each Version node needs.
            XmlNamespaceManager nsmgr2 = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Each matching Version node overwrites the result, so the last one wins; when no node
            // matches, the method returns an empty string.
            foreach (XmlNode node in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", nsmgr1))
            {
                _firmwareVersion = node.SelectSingleNode("dd:Revision", nsmgr2).InnerText;
            }

            return _firmwareVersion;
        }

        public override void LoadSuppliesList()
        {
            // The base call fills SuppliesList; the loop below only edits the entries it created.
            base.LoadSuppliesList();
            // Every toner and ink entry gets MaxCapacity -2; other supply types keep whatever the
            // base set.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Toner)
                {
                    supply.MaxCapacity = -2;
                }
                if (supply.Type == SupplyType.Ink)
                {
                    supply.MaxCapacity = -2;
                }
            }
            #region loadserial & statusremain
            XmlNamespaceManager nsmgr1 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmgr1.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

            XmlNamespaceManager nsmgr2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");


            // Each supply is compared with every ConsumableInfo node, so a later matching node
            // overwrites the values copied from an earlier one.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmgr1))
                {
                    // The label code is a single letter, and both sides are lowercased before
                    // comparing; for example, colorant "Cyan" with code "C" passes the cyan
                    // branch.
                    String cartridge = node.SelectSingleNode("dd:ConsumableLabelCode", nsmgr2).InnerText;

                    // Only the pairs black/k, cyan/c, magenta/m and yellow/y are mapped, and any
                    // other combination leaves the supply with its base values. The percentage
                    // text must be an integer, or Convert.ToInt32 throws.
                    if (supply.ColorantValue.ToLower() == "black" && cartridge.ToLower() == "k")
                    {
                        supply.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmgr2).InnerText;
                        supply.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmgr2).InnerText;
                        supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgr2).InnerText);
                    }
                    if (supply.ColorantValue.ToLower() == "cyan" && cartridge.ToLower() == "c")
                    {
                        supply.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmgr2).InnerText;
                        supply.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmgr2).InnerText;
                        supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgr2).InnerText);
                    }
                    if (supply.ColorantValue.ToLower() == "magenta" && cartridge.ToLower() == "m")
                    {
                        supply.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmgr2).InnerText;
                        supply.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmgr2).InnerText;
                        supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgr2).InnerText);
                    }
                    if (supply.ColorantValue.ToLower() == "yellow" && cartridge.ToLower() == "y")
                    {
                        supply.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmgr2).InnerText;
                        supply.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmgr2).InnerText;
                        supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgr2).InnerText);
                    }
                }
            }
            #endregion
        }

        public override void LoadCountersList()
        {
            // The base call fills CountersList; the loops below adjust it before the XML values
            // are added.
            base.LoadCountersList();

            // Only the first Total counter is touched: its Mono and Color are set to zero while
            // its Total is kept.
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Total)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                    break;
                }
            }

            // Each removal loop breaks right after Remove because changing a List during foreach
            // invalidates the enumerator and the next step would throw. As a result, only the
            // first counter of each type is removed.
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.PrintedImplex)
                {
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }
            }

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.PrintedDuplex)
                {
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }
            }


            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.Scanned)
                {
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }
            }


            XmlNamespaceManager nsmgr1 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr1.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmgr2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            Counter counterAux = null;

            #region ImpressoRelatorio
            // Each PrinterSubunit node adds up to three counters, and each one is added only when
            // its Total is above zero.
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgr1))
            {
                counterAux = new Counter(CounterType.TotalImpressions);
                counterAux.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                counterAux.Color = Convert.ToInt32(node.SelectSingleNode("dd:ColorImpressions", nsmgr2).InnerText);
                // Total is derived from the two parts; for example, 1200 mono plus 300 color gives
                // 1500.
                counterAux.Total = counterAux.Mono + counterAux.Color;
                if (counterAux.Total > 0) { Statistic.AddCounter(_printerDevice, counterAux); }

                counterAux = new Counter(CounterType.A4EquivalentImpressions);
                // A4-equivalent values can have decimals, so they are parsed as double with the
                // invariant culture, which always uses a dot as separator, and then truncated by
                // the cast; for example, "1234.7" becomes 1234. Only Total decides whether the
                // counter is added; Mono and Color are not checked.
                counterAux.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr2).InnerText, CultureInfo.InvariantCulture);
                counterAux.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr2).InnerText, CultureInfo.InvariantCulture);
                counterAux.Color = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr2).InnerText, CultureInfo.InvariantCulture);
                if (counterAux.Total > 0) { Statistic.AddCounter(_printerDevice, counterAux); }

                // PrintedDuplex is rebuilt from DuplexSheets, standing in for the base entry
                // removed above.
                counterAux = new Counter(CounterType.PrintedDuplex);
                counterAux.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", nsmgr2).InnerText);
                if (counterAux.Total > 0) { Statistic.AddCounter(_printerDevice, counterAux); }
            }
            #endregion

            #region Scaneados
            // Scanned is rebuilt as flatbed plus ADF images, for example 40 + 60 = 100. With zero
            // scans no Scanned counter remains, because the base one was already removed.
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsmgr1))
            {
                counterAux = new Counter(CounterType.Scanned);
                counterAux.Total = Convert.ToInt32(node.SelectSingleNode("dd:FlatbedImages", nsmgr2).InnerText);
                counterAux.Total += Convert.ToInt32(node.SelectSingleNode("dd:AdfImages", nsmgr2).InnerText);
                if (counterAux.Total > 0) { Statistic.AddCounter(_printerDevice, counterAux); }
            }
            #endregion
        }
    }
}
