/*
 * Gathers supply and counter statistics for one device by combining two XML documents, fetched
 * once in the constructor, with SNMP queries. The constructor loads a consumable configuration
 * document and a product usage document. LoadSuppliesList uses the first to attach serial numbers
 * by colour letter. LoadCountersList uses the second for A4-equivalent counts. Both load methods
 * change the lists of the device object passed in, and the supplies load relies on the base load
 * having created the supply entries first. The capability flags are set to true without querying
 * the device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficeJetPro7720 : HPStatistics
    {
        /// <summary>
        /// Product usage document, read by LoadCountersList. It is fetched once in the constructor,
        /// so every later call reuses the same snapshot.
        /// </summary>
        XmlDocument xmlDocProductUsageDyn;
        /// <summary>
        /// Consumable configuration document, read by GetSerialNumberXml to pair colour label codes
        /// with serial numbers.
        /// </summary>
        XmlDocument xmlDocConsumableConfigDyn;
        public HPOfficeJetPro7720(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            HPXmlHelper xmlHelper1 = new HPXmlHelper(_printerDevice, null);
            // Both documents are fetched here, before any load method runs, so the load methods
            // work only with these copies.
            xmlDocConsumableConfigDyn = xmlHelper1.GetConsumableConfigDyn();
            xmlDocProductUsageDyn = xmlHelper1.GetProductUsageDyn();
        }

        /// <summary>
        /// Each capability flag in this group is set to true outright, with no device query.
        /// </summary>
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
            // Two SNMP values are read and joined with the "¬" character, so "A" and "B" become
            // "A¬B"; a caller splitting on that character gets the two parts back.
            string version1 = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString();
            string version2 = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString();
            return version1 + "¬" + version2;
        }

        public override void LoadSuppliesList()
        {
            // The base load fills SuppliesList and the loop below only enriches those entries, so
            // with an empty list no SNMP reads follow.
            base.LoadSuppliesList();
            Dictionary<string, string> serialList = GetSerialNumberXml();
            string OIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string OIDCapacity = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            // i is incremented inside the Level read, so the first supply uses row 1 and the
            // second uses row 2. The maximum read on the next line reuses the same row.
            int i = 0;
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                SetSerialNumberForSupply(serialList, item);
                item.PartNumber = GetPartNumber(item.Description);
                item.Level = SnmpHelper.GetResponseInt32(OIDCapacity + (i += 1), _printerDevice);
                // StatusRemain is computed from the maximum read here, but MaxCapacity itself is
                // then overwritten with -2, so the stored maximum is not the value that was read.
                item.StatusRemain = CalcStatusSupply(SnmpHelper.GetResponseInt32(OIDMaxCapacity + i, _printerDevice), item.Level);
                item.MaxCapacity = -2;
            }
        }

        /// <summary>
        /// Integer division truncates the result. A level of 37 with a maximum of 80 gives 46. With
        /// no maximum above zero, the level is kept, as the base supplies load does.
        /// </summary>
        private int CalcStatusSupply(int maxCapacity, int level)
        {
            return maxCapacity > 0 ? Convert.ToInt32((level * 100) / maxCapacity) : level;
        }

        /// <summary>
        /// Drops everything before the first "HP", then three more characters. "Acme HP 952 Black"
        /// gives "HP 952 Black", then "952 Black". A description containing "none" in any case
        /// gives an empty string. So does one without "HP": IndexOf returns -1, which makes
        /// Substring throw into the catch.
        /// </summary>
        private string GetPartNumber(string desc)
        {
            try
            {
                //procura pela Sigla HP na descrição para remover qualquer info que exista antes. As descrições podem vir com os dados do fabricante. 
                int iHP = desc.IndexOf("HP");
                desc = desc.Substring(iHP, desc.Length - iHP);

                // Once "HP" was found the text starts with it, so this test passes and
                // Substring(3) removes the two letters plus the character after them.
                if (desc.ToLower().Contains("hp"))
                {
                    desc = desc.Substring(3);
                }
                if (desc.ToLower().Contains("none"))
                {
                    return string.Empty;
                }                
                return desc;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a map from consumable label code to serial number. An entry lacking either child
        /// node throws on InnerText and is skipped by the empty catch. A repeated label code makes
        /// Add throw, so the first occurrence wins. If no nodes match, the map is empty.
        /// </summary>
        private Dictionary<string, string> GetSerialNumberXml()
        {
            XmlNamespaceManager manager1 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            manager1.AddNamespace("ccdyn", @"http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
            // A second manager on the same name table holds only the dd prefix used for the child
            // lookups.
            XmlNamespaceManager manager2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            manager2.AddNamespace("dd", @"http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            Dictionary<string, string> serialList = new Dictionary<string, string>();
            foreach (XmlNode nodePrinterSubunit in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", manager1))
            {
                try
                {
                    serialList.Add(nodePrinterSubunit.SelectSingleNode("dd:ConsumableLabelCode", manager2).InnerText,
                                nodePrinterSubunit.SelectSingleNode("dd:SerialNumber", manager2).InnerText);
                }
                catch
                { }
            }
            return serialList;
        }

        /// <summary>
        /// Matches the supply's colorant name to a one-letter label code, ignoring case: black to
        /// k, cyan to c, magenta to m, yellow to y. The first matching entry sets the serial and
        /// returns. Any other colorant, or a missing code, leaves SerialNumber as it was.
        /// </summary>
        private static void SetSerialNumberForSupply(Dictionary<string, string> serialList, Supply item)
        {
            foreach (KeyValuePair<string, string> serial in serialList)
            {
                if (item.ColorantValue.ToLower().Equals("black") && serial.Key.ToLower().Equals("k"))
                {
                    item.SerialNumber = serial.Value;
                    return;
                }
                if (item.ColorantValue.ToLower().Equals("cyan") && serial.Key.ToLower().Equals("c"))
                {
                    item.SerialNumber = serial.Value;
                    return;
                }
                if (item.ColorantValue.ToLower().Equals("magenta") && serial.Key.ToLower().Equals("m"))
                {
                    item.SerialNumber = serial.Value;
                    return;
                }
                if (item.ColorantValue.ToLower().Equals("yellow") && serial.Key.ToLower().Equals("y"))
                {
                    item.SerialNumber = serial.Value;
                    return;
                }
            }
        }



        /// <summary>
        /// Builds counters without calling the base counter load. It adds a MaintenanceKit total,
        /// per-subunit A4-equivalent counts, a Mono counter and a Duplex counter, then the scan
        /// counters from HPScan. Last, it drops every Pages counter.
        /// </summary>
        public override void LoadCountersList()
        {


            //varredura do Total
            Counter counterTotal = new Counter(CounterType.MaintenanceKit);
            // OIDGeneral is inherited from HPStatistics. Its value is stored as the total of a
            // MaintenanceKit counter.
            counterTotal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTotal);


            XmlNamespaceManager manager1 = new XmlNamespaceManager(xmlDocProductUsageDyn.NameTable);
            manager1.AddNamespace("pudyn", @"http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager manager2 = new XmlNamespaceManager(xmlDocProductUsageDyn.NameTable);
            manager2.AddNamespace("dd", @"http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            foreach (XmlNode nodePrinterSubunit in xmlDocProductUsageDyn.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", manager1))
            {
                // Total and Mono are required: if either node is missing or not numeric, the outer
                // catch skips this subunit. Color is optional, so a failure there leaves Color
                // unset but keeps the counter.
                try
                {
                    Counter counter1 = new Counter(CounterType.PagesA4Equivalent);
                    // Values are parsed as doubles with the invariant culture and then truncated,
                    // so "1234.7" becomes 1234 whatever the host's decimal separator.
                    counter1.Total = (int)Convert.ToDouble(nodePrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", manager2).InnerText, CultureInfo.InvariantCulture);
                    counter1.Mono = (int)Convert.ToDouble(nodePrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", manager2).InnerText, CultureInfo.InvariantCulture);
                    try
                    {
                        counter1.Color = (int)Convert.ToDouble(nodePrinterSubunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", manager2).InnerText, CultureInfo.InvariantCulture);
                    }
                    catch { }
                    // A subunit reporting a zero or negative total adds no counter.
                    if (counter1.Total > 0)
                    {
                        Statistic.AddCounter(_printerDevice, counter1);
                    }
                }
                catch { }

            }

            //Process o Count BW
            Counter counterMono = new Counter(CounterType.Mono);
            counterMono.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            counterMono.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            // Total is the sum of the two reads, so 700 mono and 300 colour give 1000.
            counterMono.Total = counterMono.Mono + counterMono.Color;
            Statistic.AddCounter(_printerDevice, counterMono);

            Counter counterDuplex = new Counter(CounterType.Duplex);
            counterDuplex.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterDuplex);

            HPScan hpScan = new HPScan(_printerDevice);
            hpScan.LoadCountersList();

            // ToList takes a snapshot, so Remove can change CountersList during the loop without
            // breaking the enumeration. This runs last, so any Pages counter added by a step above
            // is removed too.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type.Equals(CounterType.Pages))
                {
                    _printerDevice.CountersList.Remove(counter);
                }
            }

        }
    }
}
