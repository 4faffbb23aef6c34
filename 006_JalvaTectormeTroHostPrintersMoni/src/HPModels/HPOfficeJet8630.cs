/*
 * Collects counters and supplies for two printer models. HPOfficeJet8630 parses the same cached
 * ProductUsageDyn XML as HPOfficeJet8600 for its per-subunit and per-media counters. It takes the
 * grand total and a remaining-prints figure from SNMP, and hands supplies to HPOfficeJet8500.
 * HPOfficejetColorX555 uses SNMP alone for counters; for supplies it lets the base class fill the
 * device's supply list, then post-processes each entry by extracting a part number, looking up a
 * capacity and setting the remaining status. Every counter and supply is recorded through the
 * inherited Statistic against _printerDevice.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Linq;
using System.Xml;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Internal, so only this assembly can create it; construction fetches the XML once, exactly as
    /// HPOfficeJet8600 does.
    /// </summary>
    internal class HPOfficeJet8630 : HPStatistics
    {
        /// <summary>
        /// Snapshot of the device's ProductUsageDyn XML taken in the constructor; LoadCountersList
        /// reads it, but LoadSuppliesList does not.
        /// </summary>
        XmlDocument xmlDoc;
        private Host.Business.Tracer.TraceHelper _trace;

        /// <summary>
        /// _printerDevice is assigned before the helper is created because the helper is given that
        /// field; the XML fetch happens here, not in the Load methods.
        /// </summary>
        public HPOfficeJet8630(PrinterDevice printerDevice)
        {
            _trace = new Host.Business.Tracer.TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
            var hpWebParser = new HPXmlHelper(_printerDevice, _trace);
            xmlDoc = hpWebParser.GetProductUsageDyn();
        }

        /// <summary>
        /// Follows the same counter sequence as HPOfficeJet8600, with two differences: the grand
        /// total comes from SNMP, and a remaining-prints counter is appended for each
        /// PrinterSubunit.
        /// </summary>
        public override void LoadCountersList()
        {

            // The pudyn and dd prefixes live in separate managers over the same NameTable; each
            // query must use the manager that holds its prefix.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgr1 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            Counter counter;

            counter = new Counter(CounterType.PrintedTotal);
            // Read over SNMP with the inherited OIDGeneral instead of the XML PECounter, so this
            // counter does not depend on the cached document's contents.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);



            // Nothing inside this loop runs if the document has no PrinterSubunit, so the
            // remaining-prints counter below is then never added.
            foreach (XmlNode xnPudyn in xmlDoc.SelectNodes(@"/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgr))
            {

                _trace.Write("Counter a4 util");
                counter = new Counter(CounterType.A4Utilization);
                // Parsed with the invariant culture and truncated by the cast, so "2500.6" gives
                // 2500 whatever the host's decimal separator is.
                counter.Total = (int)Convert.ToDouble(xnPudyn.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr1).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(xnPudyn.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr1).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(xnPudyn.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr1).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counter);


                _trace.Write("Counter total");
                // Total is derived rather than read: 450 mono plus 50 color gives 500.
                counter = new Counter(CounterType.ImprodutiveA4Utilization);
                counter.Mono = Convert.ToInt32(xnPudyn.SelectSingleNode("dd:MonochromeImpressions", nsmgr1).InnerText);
                counter.Color = Convert.ToInt32(xnPudyn.SelectSingleNode("dd:ColorImpressions", nsmgr1).InnerText);
                counter.Total = counter.Color + counter.Mono;
                Statistic.AddCounter(_printerDevice, counter);


                _trace.Write("Counter duplex");
                counter = new Counter(CounterType.PrintedA4Duplex);
                // Convert.ToInt32(string) uses the current culture and throws FormatException on
                // fractional text, which ends the method here.
                counter.Total = Convert.ToInt32(xnPudyn.SelectSingleNode("dd:DuplexSheets", nsmgr1).InnerText);
                Statistic.AddCounter(_printerDevice, counter);


                _trace.Write("Counter MediaSize");
                // An absolute path from the root, so every pass of the outer loop walks the
                // UsageByMedia entries of all PrinterSubunits, not just the current one.
                foreach (XmlNode xnPudynft in xmlDoc.SelectNodes(@"/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", nsmgr))
                {
                    // Matching is case-insensitive through the lowercasing; a size name with no
                    // case below adds nothing.
                    switch (xnPudynft.SelectSingleNode("dd:MediaSizeName", nsmgr1).InnerText.ToLower())
                    {

                        // Color is the difference of the two values read: Total 200 and Mono 150
                        // give Color 30... no, give Color 50.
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

                        // Both names map to one counter type, so a device reporting both adds two
                        // counters of that type rather than one combined value.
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

                // Queried over SNMP once per PrinterSubunit, so several subunits add several
                // counters with the same value; only Total is set.
                counter = new Counter(CounterType.RemainingA4Prints);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.21.0", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

            }


            _trace.Write("final do getCounters");

        }

        /// <summary>
        /// Supplies are not read from the cached XML here. A new HPOfficeJet8500 for the same
        /// device does the work, so whatever its constructor does runs again on every call.
        /// </summary>
        public override void LoadSuppliesList()
        {
            HPOfficeJet8500 oj = new HPOfficeJet8500(_printerDevice);
            oj.LoadSuppliesList();
        }
    }

    #region OFFSHOREsTUFF OFFSHOREsTUFF (OFFSHOREsTUFF); OFFSHOREsTUFF; OFFSHOREsTUFF



    /// <summary>
    /// Uses only SNMP and the base class: no XML document or trace helper is created, so
    /// construction just stores the device.
    /// </summary>
    internal class HPOfficejetColorX555 : HPStatistics
    {
        public HPOfficejetColorX555(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Records two counters: the grand total from OIDGeneral, then a mono/color pair read from
        /// two vendor OIDs whose sum becomes Total. For example, 8000 mono and 2000 color give
        /// 10000.
        /// </summary>
        public override void LoadCountersList()
        {

            Counter counter;
            counter = new Counter(CounterType.PrintedTotal);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            counter = new Counter(CounterType.ImprodutiveA4Utilization);
            counter.Mono = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);




        }

        /// <summary>
        /// The base call must stay first: it is what fills _printerDevice.SuppliesList, and the
        /// loop below adjusts each of those supplies in place.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                try
                {
                    // Takes the part number as the last space-separated word: for "Black Cartridge
                    // HP CE255X", Substring yields " CE255X", which is trimmed to "CE255X".
                    int pos = supply.Description.LastIndexOf(" ");
                    // With no space in Description, pos is -1 and Substring throws
                    // ArgumentOutOfRangeException. A null Description throws
                    // NullReferenceException. Both land in the catch with an empty part number.
                    int totalLength = supply.Description.Length - pos;
                    string pNumber = supply.Description.Substring(pos, totalLength).Trim();
                    // Words of four characters or fewer, or containing "none" in any case, are
                    // rejected, so a trailing "None" or "ink" leaves PartNumber empty.
                    if (pNumber.Length > 4 && pNumber.ToLower().Contains("none") == false)
                    {
                        supply.PartNumber = pNumber;

                    }
                    else
                    {
                        supply.PartNumber = "";
                    }
                }
                catch { supply.PartNumber = ""; }

                // PartNumber is always non-null here, because the if branch, the else branch and
                // the catch each assign it.
                if (supply.PartNumber.Length > 0)
                {
                    // A lowercased lookup from known part numbers to a fixed MaxCapacity: "CE255X"
                    // matches "ce255x" and gets 12000. Any part number not listed keeps whatever
                    // MaxCapacity the base class set.
                    switch (supply.PartNumber.ToLower())
                    {
                        case "c4127x":
                            supply.MaxCapacity = 10000;
                            break;
                        case "q1338a":
                            supply.MaxCapacity = 12000;
                            break;
                        case "c8061x":
                            supply.MaxCapacity = 10000;
                            break;
                        case "c8061a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "c7115a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2612a":
                            supply.MaxCapacity = 2000;
                            break;
                        case "c4092a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2624a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q5949a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "c7115x":
                            supply.MaxCapacity = 3500;
                            break;
                        case "q2613a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2613x":
                            supply.MaxCapacity = 4000;
                            break;
                        case "q5949x":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q7553a":
                            supply.MaxCapacity = 3000;
                            break;
                        case "q7553x":
                            supply.MaxCapacity = 7000;
                            break;
                        case "c4096a":
                            supply.MaxCapacity = 5000;
                            break;
                        case "q2610a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q6511a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q6511x":
                            supply.MaxCapacity = 12000;
                            break;
                        case "q7551a":
                            supply.MaxCapacity = 6500;
                            break;
                        case "q7551x":
                            supply.MaxCapacity = 13000;
                            break;
                        case "c3906a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "ce255a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "ce255x":
                            supply.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            supply.MaxCapacity = 3500;
                            break;
                        case "cc531a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "cc532a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "cc533a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "ce505a":
                            supply.MaxCapacity = 2300;
                            break;
                        case "ce505x":
                            supply.MaxCapacity = 6500;
                            break;

                    }
                }

                // Unit 19 copies the reported Level straight into StatusRemain. Any other unit
                // leaves the figure to CalcStatusSupply, which runs after the lookup above, so any
                // MaxCapacity set there is already in place.
                if (supply.Unit == 19) // possuem código e vida útil em impressões
                {
                    supply.StatusRemain = supply.Level;
                }
                else // não possuem código ou vida util não é em impressões
                {
                    supply.CalcStatusSupply();
                }
            }
        }
    }

    #endregion
}
