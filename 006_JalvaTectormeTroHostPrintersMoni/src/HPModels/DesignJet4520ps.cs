/*
 * Fills a device's supplies from SNMP and its area and ink counters from an XML usage report
 * fetched through HPXmlHelper. LoadSuppliesList first walks description entries until a query
 * fails or returns an empty text, adding each as a Supply. A second pass then fills colorant,
 * capacity, unit, type, level, part number and serial for every list entry, using fallback values
 * where a query fails, and ends each entry with CalcStatusSupply. LoadCountersList sums media
 * usage and ink consumption into two counters.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Enums;
using JalvaTec.tormeTro.Host.Business.Page;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class DesignJet4520ps : HPStatistics
    {
        public DesignJet4520ps(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // The index starts at 1 and grows by 2, so only the entries 1, 3, 5 and so on under
            // oIDDescriptionInitial are read.
            int i = 1;
            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    // A string reply is used as is and an OctetString reply is converted with
                    // hexToString. Any other reply type leaves Description as the Supply
                    // constructor set it.
                    object response = SnmpHelper.GetResponse(oIDDescriptionInitial + i.ToString(),_printerDevice);

                    if (response is string)
                    {
                        supply.Description = response.ToString();
                        // Every '?' becomes 'ç', so a literal question mark in a description is
                        // replaced as well.
                        supply.Description = supply.Description.Replace("?", "ç")
                                                               .Replace("‡", "ç")
                                                               .Replace("Æ", "ã");
                    }
                    else if (response is Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if (response as Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            supply.Description = hexToString(response);
                        }
                        supply.Description = supply.Description.Replace("?", "ç")
                                                               .Replace("‡", "ç")
                                                               .Replace("Æ", "ã");
                    }
                }
                catch
                {
                    // Any exception from the query ends the walk, so the first failing index is
                    // treated as the end of the table.
                    break;
                }

                // An empty description also ends the walk. Length is read directly, so Description
                // must not be null at this point.
                if (supply.Description.Length == 0)
                {
                    break;
                }
                Statistic.AddSupply(_printerDevice, supply);
                i = i + 2;
            }

            // These prefixes take a device index. Colorant is read at i2+1, while capacity, unit,
            // type and level are read at (i2+1)*2. For example, entry 0 uses index 1 and index 2,
            // and entry 1 uses index 2 and index 4.
            string OIDColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string OIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string OIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string OIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string OIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int i2 = 0; i2 < _printerDevice.SuppliesList.Count; i2++)
            {
                Supply supply = _printerDevice.SuppliesList[i2];               
                // Each field has its own try, so one failing OID only puts that field's fallback
                // in place and the remaining fields still load.
                try
                {
                    supply.ColorantValue = SnmpHelper.GetResponse(OIDColorantValue + Convert.ToString(i2 + 1),_printerDevice).ToString();
                }
                catch
                {                    
                    supply.ColorantValue = "NoApply";
                }

                try
                {
                    // Capacity and level are both doubled, so their ratio is kept: a reported 250
                    // of 500 becomes 500 of 1000.
                    supply.MaxCapacity = 2 * SnmpHelper.GetResponseInt32(OIDMaxCapacity + Convert.ToString((i2 + 1) * 2),_printerDevice);
                }
                catch
                {                    
                    // -999 is the value stored when capacity or level cannot be read, and
                    // CalcStatusSupply at the end of the entry sees it.
                    supply.MaxCapacity = -999;
                }

                try
                {
                    supply.Unit = SnmpHelper.GetResponseInt32(OIDUnit + Convert.ToString((i2 + 1) * 2), _printerDevice);
                }
                catch
                {                    
                    supply.Unit = 15;
                }

                try
                {
                    supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(OIDType + Convert.ToString((i2 + 1) * 2), _printerDevice);
                }
                catch
                {                    
                    supply.Type = SupplyType.NoRestricted;
                }

                try
                {
                    supply.Level = 2 * SnmpHelper.GetResponseInt32(OIDLevel + Convert.ToString((i2 + 1) * 2),_printerDevice);
                }
                catch
                {                    
                    supply.Level = -999;
                }

                try
                {
                    // The part number is the text between the first '(' and the first ')'. For
                    // "Ink (AB12) x", start is 4 and end is 9, PartNumber becomes "AB12" and
                    // Description becomes "Ink  x". With no '(' or a ')' before '(', Substring
                    // throws, the empty catch absorbs it, and both fields stay as they were.
                    int stringStartParts = supply.Description.IndexOf("(");
                    int stringEndtParts = supply.Description.IndexOf(")");
                    supply.PartNumber = supply.Description.Substring(stringStartParts, stringEndtParts - stringStartParts).Trim();
                    supply.PartNumber = supply.PartNumber.Replace("(", "").Replace(")", "").Trim();
                    supply.Description = supply.Description.Remove(stringStartParts, stringEndtParts - stringStartParts + 1);
                }
                catch
                { }

                try
                {
                    supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.5.4." + Convert.ToString(i2 + 1) + ".18.0",_printerDevice).ToString();
                    // The first two characters are dropped. A reply shorter than two characters
                    // makes Substring throw, which leaves the unstripped reply in SerialNumber.
                    supply.SerialNumber = supply.SerialNumber.Substring(2);
                }
                catch
                { }

                // Runs last for each entry, so it sees the final field values, including any
                // fallbacks set above.
                supply.CalcStatusSupply();
            }
        }

        public override void LoadCountersList()
        {
            // Areas are summed in hundredths: a usage of 12.34 adds 1234. Parsing uses the invariant
            // culture.
            Counter Area = new Counter(CounterType.UtilizedAreaSquareMeters);

            HPXmlHelper _xmlHelper = new HPXmlHelper(_printerDevice, null);
            // The report is fetched once and shared by both counter blocks below.
            XmlDocument xmlOpenUsage = _xmlHelper.GetOpenUsage();

            try
            {
                foreach (XmlNode node in xmlOpenUsage.SelectNodes("/Serviceability/Printer_Usage/Media_Usage/Media"))
                {
                    double Usage = Convert.ToDouble(node.SelectSingleNode("./Usage").InnerText.ToString(), CultureInfo.InvariantCulture);
                    Area.Total += Convert.ToInt32(Usage * 100);
                }
                // The counter is added only if every Media node parses. A missing Usage node, a
                // malformed number or a null document skips the whole area counter, but the ink
                // block still runs.
                Statistic.AddCounter(_printerDevice, Area);
            }
            catch
            { }
            // Ink is also summed in hundredths. A Cartridge can hold several Type nodes, and every
            // one of them adds to this single counter.
            Counter Ink = new Counter(CounterType.UtilizedInkSquareMeters);
            try
            {
                foreach (XmlNode nodes in xmlOpenUsage.SelectNodes("/Serviceability/Printer_Usage/Cartridges/Cartridge"))
                {
                    foreach (XmlNode node in nodes.SelectNodes("./Type"))
                    {
                        double Usage = Convert.ToDouble(node.SelectSingleNode("./Total_Ink_Consumed").InnerText.ToString(), CultureInfo.InvariantCulture);
                        Ink.Total += Convert.ToInt32(Usage * 100);
                    }
                }
               Statistic.AddCounter(_printerDevice, Ink);
            }
            catch
            { }
        }
    }
}
