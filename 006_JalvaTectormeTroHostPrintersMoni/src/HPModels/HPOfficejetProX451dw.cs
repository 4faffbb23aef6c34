/*
 * Collects counters and supply levels for an HP printer from two XML status documents that
 * HPXmlHelper fetches once in the constructor: a product-usage document and a
 * consumable-configuration document. LoadCountersList takes the total from SNMP, then reads
 * A4-equivalent, impression, duplex and per-paper-size counts from each printer subunit of the
 * usage document. LoadSuppliesList lists consumables from the configuration document. For each one
 * it replaces the remaining value with the ink percentage that SuppliesList found, in the usage
 * document, for the same type and colour. Every counter and supply goes to Statistic for the same
 * printer device, and a tracer labelled with the device address logs progress.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Both Load methods read only the documents loaded at construction, so a fresh reading needs a
    /// new instance.
    /// </summary>
    public class HPOfficejetProX451dw : HPStatistics
    {
        /// <summary>
        /// Product-usage document; the source of the counters and of the ink percentages used by
        /// SuppliesList.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Consumable-configuration document; the source of the supply list itself.
        /// </summary>
        XmlDocument xmlDocConsumableConfigDyn;
        private TraceHelper _trace;

        /// <summary>
        /// Both documents are requested here, so construction waits on the printer and later calls
        /// only parse.
        /// </summary>
        public HPOfficejetProX451dw(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
            HPXmlHelper xmlHelper = new HPXmlHelper(_printerDevice, _trace);
            xmlDoc = xmlHelper.GetProductUsageDyn();
            xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }
        public override void LoadCountersList()
        {
            // The prefixes must match those used in the XPath strings below: "pudyn" for the
            // document's own elements and "dd" for the shared dictionary elements. Both managers
            // use the document's name table.
            XmlNamespaceManager nsma = new XmlNamespaceManager(xmlDoc.NameTable);
            nsma.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmd = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmd.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            var formatNumber = System.Globalization.CultureInfo.InvariantCulture;

            Counter counter = new Counter(CounterType.Total);
            // The Total counter comes from an SNMP query through OIDGeneral, independent of the
            // XML.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);

            // Each subunit adds its own set of counters, so a document with several subunits
            // yields several counters of each type.
            foreach (XmlNode printerSubUnitNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsma))
            {
                #region Contadores
                //Subunit a4
                _trace.Write("Counter a4 util");
                counter = new Counter(CounterType.A4EquivalentPages);
                // These values may carry decimals, so they are parsed with the invariant culture,
                // where "." is the decimal separator whatever the host's locale, and then
                // truncated: "1234.7" becomes 1234.
                counter.Total = (int)Convert.ToDouble(printerSubUnitNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmd).InnerText, formatNumber);
                counter.Mono = (int)Convert.ToDouble(printerSubUnitNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmd).InnerText, formatNumber);
                counter.Color = (int)Convert.ToDouble(printerSubUnitNode.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmd).InnerText, formatNumber);
                Statistic.AddCounter(_printerDevice, counter);

                _trace.Write("Counter total");
                counter = new Counter(CounterType.Impressions);
                // Convert.ToInt32 throws on a decimal point or empty text. A missing node makes
                // SelectSingleNode return null, so reading InnerText throws a
                // NullReferenceException.
                counter.Mono = Convert.ToInt32(printerSubUnitNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                counter.Color = Convert.ToInt32(printerSubUnitNode.SelectSingleNode("dd:ColorImpressions", nsmd).InnerText);
                // Total is computed rather than read; for example, 300 mono plus 120 colour gives
                // 420.
                counter.Total = counter.Color + counter.Mono;
                Statistic.AddCounter(_printerDevice, counter);

                _trace.Write("Counter duplex");
                counter = new Counter(CounterType.DuplexPages);
                // Duplex sheets are stored as Total only.
                counter.Total = Convert.ToInt32(printerSubUnitNode.SelectSingleNode("dd:DuplexSheets", nsmd).InnerText);
                Statistic.AddCounter(_printerDevice, counter);

                _trace.Write("Counter MediaSize");
                foreach (XmlNode usageByMediaNode in printerSubUnitNode.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", nsma))
            {
                    // The name is lower-cased before the comparisons below, and a size name not in
                    // this list produces no counter.
                    string mediaSizeName = usageByMediaNode.SelectSingleNode("dd:MediaSizeName", nsmd).InnerText.ToLower();

                    // Each matched size yields one counter whose colour count is derived; for
                    // example, Total 50 and Mono 38 give Color 12.
                    if (mediaSizeName == "na_letter_8.5x11in") //carta
                    {
                        counter = new Counter(CounterType.Letter_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "na_legal_8.5x14in")
                    {
                        counter = new Counter(CounterType.Legal_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "iso_a4_210x297mm")
                    {
                        counter = new Counter(CounterType.A4_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "iso_a3_297x420mm")
                    {
                        counter = new Counter(CounterType.A3_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "iso_a5_148x210mm")
                    {
                        counter = new Counter(CounterType.A5_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "na_executive_7.25x10.5in")
                    {
                        counter = new Counter(CounterType.Executive_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "jis_b5_182x257mm")
                    {
                        counter = new Counter(CounterType.B5_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "jpn_hagaki_100x148mm")
                    {
                        // Hagaki has its own counter type, while A6 below is filed under
                        // Postcard_Pages.
                        counter = new Counter(CounterType.Postcard100hagakiPages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "iso_a6_105x148mm")
                    {
                        counter = new Counter(CounterType.Postcard_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "iso_c5_162x229mm")
                    {
                        counter = new Counter(CounterType.ISO_C5_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "iso_c6_114x162mm")
                    {
                        counter = new Counter(CounterType.ISO_C6_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else if (mediaSizeName == "custom")
                    {
                        // The literal size name "custom" maps to Custom_Pages.
                        counter = new Counter(CounterType.Custom_Pages);
                        counter.Total = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:TotalImpressions", nsmd).InnerText);
                        counter.Mono = Convert.ToInt32(usageByMediaNode.SelectSingleNode("dd:MonochromeImpressions", nsmd).InnerText);
                        counter.Color = counter.Total - counter.Mono;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                }
            }
            #endregion
            // Trace marker written after all subunits have been processed.
            _trace.Write("final do getCounters");

        }
        public override void LoadSuppliesList()
        {
            // The namespace setup mirrors LoadCountersList, with "ccdyn" for the configuration
            // document's own elements.
            XmlNamespaceManager nsm4 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsm4.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

            XmlNamespaceManager nsm4d = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsm4d.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            #region Consumiveis - info configdyn
            // The ink list is built once before the loop, so every consumable is matched against
            // the same list.
            List<Supply> suppliesHPPSW = SuppliesList();
            foreach (XmlNode consumableInfoNode in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsm4))
            {
                Supply sup = new Supply();
                // The type string doubles as the description, and an "ink" anywhere in it, in any
                // case, sets the type to Ink.
                string consumableDesc = consumableInfoNode.SelectSingleNode("dd:ConsumableTypeEnum", nsm4d).InnerText;
                sup.Description = consumableDesc;
                if (consumableDesc.ToLower().Contains("ink"))
                {
                    sup.Type = SupplyType.Ink;
                }

                // Single-letter label codes map to colour names; any other code yields "NoApply".
                switch (consumableInfoNode.SelectSingleNode("dd:ConsumableLabelCode", nsm4d).InnerText.ToLower())
                {
                    case "k":
                        sup.ColorantValue = "Black";
                        break;
                    case "c":
                        sup.ColorantValue = "Cyan";
                        break;
                    case "m":
                        sup.ColorantValue = "Magenta";
                        break;
                    case "y":
                        sup.ColorantValue = "Yellow";
                        break;
                    default:
                        sup.ColorantValue = "NoApply";
                        break;
                }

                // A "printhead" description overrides the type even if "ink" also matched.
                // Printheads get no part or serial number, and their StatusRemain is -3 when the
                // state contains "ok", otherwise -2.
                if (consumableDesc.ToLower().Contains("printhead"))
                {
                    sup.Type = SupplyType.PrintHead;
                    if (consumableInfoNode.SelectSingleNode("dd:ConsumableLifeState/dd:ConsumableState", nsm4d).InnerText.ToLower().Contains("ok"))
                    {
                        sup.StatusRemain = -3;
                    }
                    else
                    {
                        sup.StatusRemain = -2;
                    }
                }
                else
                {
                    sup.PartNumber = consumableInfoNode.SelectSingleNode("dd:ProductNumber", nsm4d).InnerText;
                    sup.SerialNumber = consumableInfoNode.SelectSingleNode("dd:SerialNumber", nsm4d).InnerText;
                }
                // MaxCapacity is set to -2 for every consumable.
                sup.MaxCapacity = -2;

                //Atualiza Nivel de ink através do HPPSW, pois o nivel está com os valores errados no configDyn
                foreach (Supply inkPSW in suppliesHPPSW)
                {
                    // The first ink-list entry with the same type and the same colour, compared
                    // lower-case, supplies StatusRemain. A configuration entry of type Ink and
                    // colour "Cyan" matches a list entry whose colour "cyan" came from "Cyan ink".
                    // The list holds only Ink entries, so printheads keep the -3 or -2 set above.
                    if (sup.Type == inkPSW.Type && sup.ColorantValue.ToLower() == inkPSW.ColorantValue.ToLower())
                    {
                        sup.StatusRemain = inkPSW.StatusRemain;
                        break;
                    }

                }

                // Level mirrors StatusRemain, so the Level computed in SuppliesList is not carried
                // over. An unmatched non-printhead entry keeps the StatusRemain the Supply starts
                // with.
                sup.Level = sup.StatusRemain;
                Statistic.AddSupply(_printerDevice, sup);
            }
            #endregion
        }

        /// <summary>
        /// Builds one Supply per ink consumable of the usage document, carrying its colour and raw
        /// remaining percentage for LoadSuppliesList to look up.
        /// </summary>
        private List<Supply> SuppliesList()
        {
            List<Supply> supplies = new List<Supply>();
            XmlNamespaceManager nsm = new XmlNamespaceManager(xmlDoc.NameTable);
            nsm.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmd = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmd.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            double value = 0;

            foreach (XmlNode consumableNode in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ConsumableSubunit/pudyn:Consumable", nsm))
            {
                Supply sup = new Supply();

                // This test is case-sensitive, unlike the lower-cased "ink" test in
                // LoadSuppliesList; non-ink consumables are skipped.
                if (consumableNode.SelectSingleNode("dd:ConsumableTypeEnum", nsmd).InnerText.Contains("ink"))
                {
                    sup.Description = consumableNode.SelectSingleNode("dd:MarkerColor", nsmd).InnerText + " " + consumableNode.SelectSingleNode("dd:ConsumableTypeEnum", nsmd).InnerText;
                    // The colour key is the description lower-cased, with "ink" removed and
                    // trimmed; "Magenta ink" gives "magenta".
                    sup.ColorantValue = sup.Description.ToLower().Replace("ink", "").Trim();
                    // The fill level is kept only long enough to compute Level; MaxCapacity is
                    // reset to -2 before the supply is added.
                    sup.MaxCapacity = Convert.ToInt32(consumableNode.SelectSingleNode("dd:SupplyFillLevel", nsmd).InnerText);
                    sup.StatusRemain = Convert.ToInt32(consumableNode.SelectSingleNode("dd:ConsumableRawPercentageLevelRemaining", nsmd).InnerText);
                    sup.Type = SupplyType.Ink;
                    sup.Unit = 15;
                    sup.SerialNumber = consumableNode.SelectSingleNode("dd:SupplySerialNumber", nsmd).InnerText;
                    
                    // Level is computed only for a positive remaining value and a non-zero fill
                    // level; otherwise it keeps the Supply's starting value.
                    if (sup.StatusRemain > 0 && sup.MaxCapacity != 0)
                    {
                        // The multiplication and division are integer arithmetic before the
                        // conversion to double, so the fraction is dropped: fill 75 and remaining
                        // 45 give 3375 / 100 = 33.
                        value = ((sup.MaxCapacity * sup.StatusRemain) / 100);
                        if (value.GetType().IsValueType)
                        {
                            sup.Level = (int)value;
                        }
                        else
                        {
                            sup.Level = sup.StatusRemain;
                        }
                    }

                    sup.MaxCapacity = -2;
                    supplies.Add(sup);
                }

            }
            return supplies;
        }

        /// <summary>
        /// Builds a Supply from SNMP reads for one supply index, appending the index to each OID
        /// base.
        /// </summary>
        private Supply GetSupply(int index)
        {
            Supply sup = new Supply();
            sup.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1." + index, _printerDevice);
            sup.ColorantValue = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.12.1.1.4.1." + index, _printerDevice).ToString();
            sup.Description = SnmpHelper.GetResponse(oIDDescriptionInitial + index, _printerDevice).ToString();
            sup.ClientControlID = oIDDescriptionInitial + index;
            sup.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + index, _printerDevice);
            // MaxCapacity is fixed at -2 before CalcStatusSupply runs; PartNumber and SerialNumber
            // start empty.
            sup.MaxCapacity = -2;
            sup.CalcStatusSupply();
            sup.PartNumber = string.Empty;
            sup.SerialNumber = string.Empty;
            // The numeric SNMP reply is cast directly to SupplyType.
            sup.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1." + index, _printerDevice);
            sup.Unit = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.7.1." + index, _printerDevice);

            try
            {
                // The part number is taken from the last space-separated word of the description.
                // A description with no space gives a start of -1, so Substring throws and the
                // catch leaves PartNumber empty.
                int start = sup.Description.LastIndexOf(" ");
                int end = sup.Description.Length - start;
                string cod = sup.Description.Substring(start, end).Trim();
                Regex r = new Regex(@"\S\S\d\d\d\S");
                // The pattern spans six characters, so with the length check the whole word must
                // be two non-space characters, three digits and one non-space character, such as
                // "AB123C"; anything else clears the part number.
                if (r.IsMatch(cod) && cod.Length == 6)
                {
                    sup.PartNumber = cod;
                }
                else
                {
                    sup.PartNumber = "";
                }
            }
            catch
            {
                sup.PartNumber = "";
            }
            return sup;
        }
    }
}
