/*
 * Collects usage counters, supply details and the firmware revision for one networked printer from
 * two sources. The first is a pair of XML documents, usage and configuration, fetched once in the
 * constructor through HPXmlHelper. The second is SNMP queries made through SnmpHelper each time a
 * method runs. LoadCountersList reads the cached usage document plus one SNMP total and passes
 * each Counter to Statistic.AddCounter. LoadSuppliesList walks SNMP table rows to fill the
 * device's SuppliesList, then enriches every entry in several ordered passes. The capability
 * methods set fixed flags, and the shared PrinterDevice is where every method writes its results.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Text.RegularExpressions;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Relies on members inherited from HPStatistics, such as _printerDevice, OIDGeneral,
    /// oIDDescriptionInitial and hexToString, and stores its results on the PrinterDevice instead
    /// of returning them.
    /// </summary>
    public class HPOfficejetPro8610 : HPStatistics
    {
        #region Attributes
        /// <summary>
        /// Usage document, fetched once at construction. LoadCountersList reads its PrinterSubunit
        /// and ScannerEngineSubunit elements, so the counters reflect the device state when this
        /// object was built, not when the method is called.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Configuration document, also fetched once at construction; only GetFirmwareVersion reads
        /// it.
        /// </summary>
        private XmlDocument xmlDocProductConfigDyn;
        /// <summary>
        /// Trace writer tagged with the device address; LoadSuppliesList replaces it with a fresh
        /// instance at the start of each call.
        /// </summary>
        private TraceHelper _trace;
        #endregion
        #region Constructor
        /// <summary>
        /// HPOfficejetPro8610 StatisticsComponent
        /// </summary>
        /// <param name="printerDevice"></param>
        public HPOfficejetPro8610(PrinterDevice printerDevice)
        {
            // The trace helper must exist before HPXmlHelper is created, because the helper
            // receives it along with the device.
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;

            HPXmlHelper hPXmlHelper = new HPXmlHelper(_printerDevice, _trace);

            // Both documents are fetched here, once per instance, and every later call reuses
            // them.
            xmlDoc = hPXmlHelper.GetProductUsageDyn();
            xmlDocProductConfigDyn = hPXmlHelper.GetProductConfigDyn();
        }
        #endregion

        #region HPOfficejetPro8610 member
        /// <summary>
        /// OK
        /// </summary> 
        /// <returns></returns>
        public override string GetFirmwareVersion()
        {
            // Remains empty when the configuration document has no matching Version element.
            string firmware = string.Empty;

            // The XPath below only matches when each prefix is bound to the exact namespace URI
            // the device uses for the root, ProductInformation and Version elements.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmgr.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            nsmgr.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // A second manager over the same name table resolves only the dictionary prefix, for
            // the relative Revision lookup under each Version node.
            XmlNamespaceManager nsmgrFirmware = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmgrFirmware.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // If several Version nodes match, each one overwrites firmware, so the last in
            // document order wins.
            foreach (XmlNode productVersionNode in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/" +
                                                                "dd:Version", nsmgr))
            {
                // A Version node without a Revision child makes SelectSingleNode return null, and
                // the InnerText access then throws; this method does not catch that.
                firmware = productVersionNode.SelectSingleNode("dd:Revision", nsmgrFirmware).InnerText;
            }

            return firmware;
        }

        /// <summary>
        ///  OK
        /// </summary>
        public override void LoadCountersList()
        {
            // Resolves the prefix for the usage-document root and subunit elements. The manager
            // below resolves the dictionary prefix used for the counter values inside each
            // subunit.
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            namespaceManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // This instance is replaced at once. A new Counter is created before every AddCounter
            // call, so no instance is modified after it has been handed over.
            Counter countAll = new Counter();

            #region AllType.Total
            countAll = new Counter(CounterType.AllType);
            // The overall page total comes from SNMP via the inherited OIDGeneral, not from the
            // XML.
            countAll.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, countAll);
            #endregion

            #region Impressions - Copy
            // Runs once per PrinterSubunit element; with none, only the SNMP total is added. Any
            // missing child element below makes SelectSingleNode return null and throws, so the
            // method ends without the remaining counters.
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", namespaceManager))
            {
                #region Impressions
                countAll = new Counter(CounterType.Impressions);
                countAll.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                countAll.Color = Convert.ToInt32(node.SelectSingleNode("dd:ColorImpressions", nsmgr).InnerText);
                // The total is computed, not read from the XML: for example, 1200 mono plus 300
                // color gives 1500.
                countAll.Total = countAll.Mono + countAll.Color;

                // A zero total skips this counter, while the A4-equivalent and Duplex counters
                // below are added even when they are zero.
                if (countAll.Total > 0)
                    Statistic.AddCounter(_printerDevice, countAll);
                #endregion

                #region Impressions_A4Equivalent
                countAll = new Counter(CounterType.Impressions_A4Equivalent);

                // A4-equivalent values can be fractional. They are parsed as double with invariant
                // culture, so a decimal point is accepted regardless of the server locale, and the
                // cast truncates: "1234.75" becomes 1234.
                countAll.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                countAll.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                countAll.Color = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, countAll);
                #endregion 

                #region Duplex
                countAll = new Counter(CounterType.Duplex);
                // Duplex sheets are parsed directly as an integer, so a fractional value would
                // throw a FormatException.
                countAll.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", nsmgr).InnerText);
                Statistic.AddCounter(_printerDevice, countAll);
                #endregion
            }
            #endregion

            #region Scans
            // XPATH: /ProductUsageDyn/ScannerEngineSubunit
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", namespaceManager))
            {
                // ADF + Flatbed 
                Counter scan = new Counter(CounterType.Scan);
                // The scan count is the sum of ADF and flatbed images, for example 80 + 20 = 100,
                // stored as one Scan counter per ScannerEngineSubunit.
                scan.Total = Convert.ToInt32(node.SelectSingleNode("dd:AdfImages", nsmgr).InnerText);
                scan.Total += Convert.ToInt32(node.SelectSingleNode("dd:FlatbedImages", nsmgr).InnerText);
                Statistic.AddCounter(_printerDevice, scan);
            }
            #endregion
        }

        /// <summary>
        /// Verificar - OK nos valores: Color - Black - Cyan - Magueta - Amarelo 
        /// Slot - Maxcapacity - Serial - StatusRemain(nivel)   
        /// </summary>
        public override void LoadSuppliesList()
        {
            _trace = new TraceHelper("Monitoration", _printerDevice.AddressName);

            // SNMP row numbers in the description column start at 1; i advances until a row is
            // missing or empty.
            int i = 1;
            string oID = string.Empty;
            string oIDValue = string.Empty;

            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    // Any exception from the query, such as asking past the last row, ends
                    // discovery; supplies already added are kept.
                    object resultDescription = SnmpHelper.GetResponse(oIDDescriptionInitial + i.ToString(), _printerDevice);

                    // The description arrives either as a plain string or as an OctetString, which
                    // is first converted through hexToString. Both paths then apply the same
                    // character substitutions.
                    if (resultDescription is string)
                    {
                        supply.Description = resultDescription.ToString();
                        // Maps '?', '‡' and 'Æ' to accented letters for display. This applies to
                        // every occurrence, including a genuine question mark.
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (resultDescription is OctetString)
                    {
                        if (resultDescription as OctetString != default)
                        {
                            supply.Description = hexToString(resultDescription);
                        }

                        ///EXIBIR ACENTUAÇÃO 
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch { break; }

                // An empty description is the second way this loop ends, and is treated as the end
                // of the table.
                if (supply.Description.Length == 0)
                    break;

                _trace.Write($"Supply Description: {supply.Description}");

                // Later passes address each supply by its SuppliesList position plus one, so they
                // depend on the list holding these supplies in row order.
                Statistic.AddSupply(_printerDevice, supply);

                i++;
            }

            // Each supply's colorant index is read from row i_Supply+1 of this column; an index of
            // 0 is handled below by guessing from the description.
            oID = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            #region Color
            for (int i_Supply = 0; i_Supply < _printerDevice.SuppliesList.Count; i_Supply++)
            {
                Supply sply = _printerDevice.SuppliesList[i_Supply];
                sply.ColorantIndex = SnmpHelper.GetResponseInt32(oID + Convert.ToString(i_Supply + 1), _printerDevice);
                // ClientControlID stores a row-specific OID as text, without the leading dot; it
                // is only recorded here, not queried.
                sply.ClientControlID = $"1.3.6.1.2.1.43.11.1.1.6.1.{Convert.ToString(i_Supply + 1)}";
            }

            oIDValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i_Supply = 0; i_Supply < _printerDevice.SuppliesList.Count; i_Supply++)
            {
                Supply sply = _printerDevice.SuppliesList[i_Supply];
                // With no colorant index, the colour is inferred from keywords in several
                // languages within the description. The checks run in the order black, cyan,
                // magenta, yellow, so a description containing both "black" and "cyan" becomes
                // black, and one matching none becomes NoApply.
                if (sply.ColorantIndex == 0)
                {
                    if (sply.Description.ToLower().IndexOf("black") > -1 ||
                        sply.Description.ToLower().Contains("negro") ||
                        sply.Description.ToLower().Contains("preto"))
                        sply.ColorantValue = "black";
                    else if (sply.Description.ToLower().IndexOf("cyan") > -1 || sply.Description.ToLower().Contains("ciano"))
                        sply.ColorantValue = "cyan";
                    else if (sply.Description.ToLower().IndexOf("magenta") > -1)
                        sply.ColorantValue = "magenta";
                    else if (sply.Description.ToLower().IndexOf("yellow") > -1 ||
                        sply.Description.ToLower().Contains("amarillo") ||
                        sply.Description.ToLower().Contains("amarelo"))
                        sply.ColorantValue = "yellow";
                    else
                        sply.ColorantValue = "NoApply";
                }
                else
                {
                    try
                    {
                        // Otherwise the colorant name is read from the row given by the index, and
                        // every "ink" substring is removed, so "cyan ink" becomes "cyan". Any
                        // failure is swallowed and leaves ColorantValue unchanged.
                        sply.ColorantValue = SnmpHelper.GetResponse(oIDValue + sply.ColorantIndex.ToString(), _printerDevice).ToString().Replace("ink", "").Trim();
                    }
                    catch
                    {
                    }
                }
            }
            #endregion

            #region Others
            // Base OIDs for the per-row capacity, level, type and unit values; each one is
            // suffixed with the supply's row number, i_Supply + 1.
            string oIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (int i_Supply = 0; i_Supply < _printerDevice.SuppliesList.Count; i_Supply++)
            {
                Supply sply = _printerDevice.SuppliesList[i_Supply];
                sply.MaxCapacity = SnmpHelper.GetResponseInt32(oIDMaxCapacity + Convert.ToString(i_Supply + 1), _printerDevice);
                _trace.Write($"Supply MaxCapacity: {sply.MaxCapacity}");
                // The raw integer is cast straight to SupplyType, so a value outside the enum's
                // named members is stored as it is.
                sply.Type = (SupplyType)SnmpHelper.GetResponseInt32(oIDType + Convert.ToString(i_Supply + 1), _printerDevice);
                sply.Level = SnmpHelper.GetResponseInt32(oIDLevel + Convert.ToString(i_Supply + 1), _printerDevice);
                // Unit controls the rescaling in the next loop and the StatusRemain choice later,
                // so it has to be read before both.
                sply.Unit = SnmpHelper.GetResponseInt32(oIDUnit + Convert.ToString(i_Supply + 1), _printerDevice);
            }

            foreach (Supply sply in _printerDevice.SuppliesList)
            {
                // 13 = uNumberOfCoverage
                if (sply.Unit == 13)
                {
                    #region BUG Tratar cobertura de pagina
                    // O console de administração do cliente está
                    // tentando calcular a cobertura deixando o campo em 250.
                    // Neste caso preciso multiplicar por 2.5 para calcular corretamente.
                    try
                    {
                        // Example: a MaxCapacity of 250 becomes 625 and a Level of 100 becomes
                        // 250. Convert.ToInt32 rounds to the nearest integer, and an overflow is
                        // swallowed, which keeps the old value.
                        double value = (Convert.ToDouble(sply.MaxCapacity) * 2.5);
                        sply.MaxCapacity = Convert.ToInt32(value);
                    }
                    catch { }
                    try
                    {
                        double value = (Convert.ToDouble(sply.Level) * 2.5);
                        sply.Level = Convert.ToInt32(value);
                        // Both the success and the failure path continue, which skips the unit 18
                        // and 19 checks for this supply.
                        continue;
                    }
                    catch { continue; }
                    #endregion
                }

                // 18 = uThousandthsOfInches
                if (sply.Unit == 18)
                {
                    double value = 0;

                    // Capacity and level are divided by the same constant; for example, 26124.64
                    // gives 10 after Convert.ToInt32 rounds to the nearest integer.
                    value = (Convert.ToDouble(sply.MaxCapacity) / 2612.464);
                    sply.MaxCapacity = Convert.ToInt32(value);

                    value = (Convert.ToDouble(sply.Level) / 2612.464);
                    sply.Level = Convert.ToInt32(value);
                }
                else if (sply.Unit == 19)
                {
                    // Servicebox bad but better than negative number
                    // and this report tab don't appear
                    sply.MaxCapacity = -2;
                }
            }
            #endregion

            #region Tratar Capacidade Máxima  e nos tipos de tintas
            // This pass derives a part number, may then override MaxCapacity from a fixed table,
            // and only afterwards computes StatusRemain, so the capacity is final before
            // CalcStatusSupply runs.
            foreach (Supply sply in _printerDevice.SuppliesList)
            {
                #region PartNumber
                try
                {
                    //Ex: Black Cartridge - 865 Pages with Expect Toner 
                    //Ex: Yellow Cartridge - 700 Pages with Expect Toner
                    //Ex: Cyan Cartridge - 871 Pages with Expect Toner 
                    //Ex: Magenta Cartridge - 862 Pages with Expect Toner  
                    //Ex: Black Cartridge - 392 Pages with Expect Toner HP 7360 Professional Laserjet Printer

                    int start = sply.Description.LastIndexOf(" ");
                    // The last space-separated word is the candidate. With no space, start is -1,
                    // Substring throws, and the catch leaves PartNumber empty.
                    int count = sply.Description.Length - start;

                    string partNumber = sply.Description.Substring(start, count).Trim();

                    _trace.Write($"PartNumber : {partNumber}");
                    // The pattern is unanchored, but combined with the length check of 6 the whole
                    // word must be two non-space characters, three digits and one non-space
                    // character: "CC530A" passes and "Toner" fails.
                    Regex regex = new Regex(@"\S\S\d\d\d\S");

                    if (regex.IsMatch(partNumber) && partNumber.Length == 6)
                    {
                        sply.PartNumber = partNumber;
                        _trace.Write($"Adicionou o PartNumber : {partNumber}");
                    }
                    else
                    {
                        _trace.Write($"Não adicionou o PartNumber : {partNumber}");
                        sply.PartNumber = "";
                    }
                }
                catch { sply.PartNumber = ""; }

                // The lookup ignores case through ToLower, and part numbers not listed keep the
                // MaxCapacity set earlier. Example: a description ending in "CE505X" gives
                // PartNumber "CE505X" and MaxCapacity 6500.
                if (sply.PartNumber.Length > 0)
                {
                    switch (sply.PartNumber.ToLower())
                    {
                        //Preto Original Alta Capacidade 10k
                        case "c4127x":
                            sply.MaxCapacity = 10000;
                            break;
                        //Preto Original Alta Capacidade 12k
                        case "q1338a":
                            sply.MaxCapacity = 12000;
                            break;
                        //Preto Original Alta Capacidade 10k
                        case "c8061x":
                            sply.MaxCapacity = 10000;
                            break;
                        //Preto Original Normal 6k
                        case "c8061a":
                            sply.MaxCapacity = 6000;
                            break;
                        //Preto Original Normal 2.5k
                        case "c7115a":
                            sply.MaxCapacity = 2500;
                            break;
                        //Preto Original Normal 2k
                        case "q2612a":
                            sply.MaxCapacity = 2000;
                            break;
                        //Preto Original Normal 2.5k
                        case "c4092a":
                            sply.MaxCapacity = 2500;
                            break;
                        //Preto Original Normal 2.5k
                        case "q2624a":
                            sply.MaxCapacity = 2500;
                            break;
                        //Preto Original Normal 2.5k
                        case "q5949a":
                            sply.MaxCapacity = 2500;
                            break;
                        //Preto Original Alta Capacidade 3.5k
                        case "c7115x":
                            sply.MaxCapacity = 3500;
                            break;
                        //Preto Original Normal 2.5k
                        case "q2613a":
                            sply.MaxCapacity = 2500;
                            break;
                        //Preto Original Alta Capacidade 4k
                        case "q2613x":
                            sply.MaxCapacity = 4000;
                            break;
                        //Preto Original Alta Capacidade 6k
                        case "q5949x":
                            sply.MaxCapacity = 6000;
                            break;
                        //Azul Original Normal 3k
                        case "q7553a":
                            sply.MaxCapacity = 3000;
                            break;
                        //Azul Original Alta Capacidade 7k
                        case "q7553x":
                            sply.MaxCapacity = 7000;
                            break;
                        //Ciano Original Normal 5k
                        //Magenta Original Normal 5k
                        //Amarelo Original Normal 5k
                        case "c4096a": 
                            sply.MaxCapacity = 5000;
                            break;
                        //Preto Original Alta Capacidade 6k
                        case "q2610a":
                            sply.MaxCapacity = 6000;
                            break;
                        //Preto Original Normal 6k
                        case "q6511a":
                            sply.MaxCapacity = 6000;
                            break;
                        //Preto Original Alta Capacidade 12k
                        case "q6511x":
                            sply.MaxCapacity = 12000;
                            break;
                        //Azul Original Normal 6.5k
                        case "q7551a":
                            sply.MaxCapacity = 6500;
                            break;
                        //Azul Original Alta Capacidade 13k
                        case "q7551x":
                            sply.MaxCapacity = 13000;
                            break;
                        //Azul Original Normal 2.5k
                        case "c3906a":
                            sply.MaxCapacity = 2500;
                            break;
                        //Preto Original Normal 6k
                        case "ce255a":
                            sply.MaxCapacity = 6000;
                            break;
                        //Preto Original Alta Capacidade 12k
                        case "ce255x":
                            sply.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            sply.MaxCapacity = 3500;
                            break;
                        //Ciano Original Normal 2.8k
                        case "cc531a":
                            sply.MaxCapacity = 2800;
                            break;
                        //Magenta Original Normal 2.8k
                        case "cc532a":
                            sply.MaxCapacity = 2800;
                            break;
                        //Amarelo Original Normal 2.8k
                        case "cc533a":
                            sply.MaxCapacity = 2800;
                            break;
                        //Preto Original Normal 2.3k
                        case "ce505a":
                            sply.MaxCapacity = 2300;
                            break;
                        //Preto Original Alta Capacidade 6.5k
                        case "ce505x":
                            sply.MaxCapacity = 6500;
                            break;
                    }
                }
                #endregion

                // Unit 19 supplies take StatusRemain straight from Level. All others use
                // CalcStatusSupply, which works from the Level and MaxCapacity produced by the
                // passes above.
                if (sply.Unit == 19)
                    sply.StatusRemain = sply.Level;
                else
                    // <STATUS> = (<ATUAL> / <MAXIMO>) * 100
                    sply.CalcStatusSupply();
            }

            #region SerialNumber
            // Serial numbers are queried by row number; the first empty result stops the loop and
            // leaves later supplies without a serial set here.
            for (int i_Supply = 0; i_Supply < _printerDevice.SuppliesList.Count; i_Supply++)
            {
                _printerDevice.SuppliesList[i_Supply].SerialNumber = GetSerialNumberFromSupply(i_Supply + 1);

                if (_printerDevice.SuppliesList[i_Supply].SerialNumber.Length == 0)
                    break;
            }
            #endregion
            #endregion

            #region Ajustables
            foreach (Supply sapp in _printerDevice.SuppliesList)
            {
                // Runs last and sets MaxCapacity and Level of every supply to -2. StatusRemain,
                // PartNumber and SerialNumber were computed before this point and keep their
                // values.
                sapp.MaxCapacity = -2;
                sapp.Level = -2;
            }
            #endregion
        }

        /// <summary>
        /// The capability flags of this model are set unconditionally, without querying the device.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        #region GetIsFax GetIsScan
        /// <summary>
        /// Devolver em PrinterDevice: EXIBIR O Fax dos componentes
        /// </summary>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// Devolver se possui serviço de Scan
        /// </summary>
        public override void GetIsScan()
        {
            // Ele pode ter tido Scan em algum momento de sua história
            // Assumir que possui o serviço de Scan ativo
            _printerDevice.IsScan = true;
        }
        #endregion

        /// <summary>
        /// OK
        /// </summary>
        /// <param name="supplyID"></param>
        /// <returns></returns>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                // Builds the per-supply OID by putting the row number before a trailing ".0". Any
                // exception, including a null response reaching ToString, yields an empty string,
                // which the caller treats as the end of the serials.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice).ToString();
            }
            catch
            { return ""; }
        }
        #endregion
    }
}
