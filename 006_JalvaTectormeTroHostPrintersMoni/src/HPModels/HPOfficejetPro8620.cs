/*
 * Gathers usage counters and supply information for one networked printer. It combines a usage XML
 * document, fetched once in the constructor through HPXmlHelper, with SNMP queries made through
 * SnmpHelper when each method runs. LoadCountersList adds an SNMP page total and an SNMP scan
 * total, then impression, A4-equivalent and duplex counters for each printer subunit in the XML.
 * LoadSuppliesList discovers supply rows one at a time, then fills in colour, capacity, level,
 * unit, part number, status and serial in separate ordered passes over the device's SuppliesList.
 * Results are written into the shared PrinterDevice, not returned.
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
    /// Uses HPStatistics members such as _printerDevice, OIDGeneral, oIDDescriptionInitial and
    /// hexToString. Here it overrides counter and supply loading, and its results are stored on the
    /// PrinterDevice.
    /// </summary>
    class HPOfficejetPro8620 : HPStatistics
    {
        #region Atributos
        /// <summary>
        /// Usage document cached at construction. LoadCountersList reads PrinterSubunit elements
        /// from it, so those counters reflect the moment this object was built.
        /// </summary>
        private XmlDocument xmlDoc;
        #endregion

        #region Construtor
        /// <summary>
        /// Construtor StatisticsComponent HP 
        /// </summary>
        /// <param name="printerDevice"></param>
        public HPOfficejetPro8620(PrinterDevice printerDevice)
        {
            // _trace is declared at the bottom of the class. It must be set before HPXmlHelper is
            // created, because the helper receives it.
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;

            HPXmlHelper hPXmlHelper = new HPXmlHelper(_printerDevice, _trace);

            // Fetched once per instance; this class loads no configuration document.
            xmlDoc = hPXmlHelper.GetProductUsageDyn();
        }
        #endregion

        #region HPModels member

        /// <summary>
        /// OK
        /// </summary>
        public override void LoadCountersList()
        {
            // Resolves the prefix for the root and subunit elements; the second manager resolves
            // the dictionary prefix for the counter values.
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            namespaceManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            #region AllType.Total
            // The parameterless instance is replaced at once. A new Counter is created before
            // every AddCounter call, so no instance is modified after it has been handed over.
            Counter countAll = new Counter();
            countAll = new Counter(CounterType.AllType);
            // The overall page total comes from SNMP via the inherited OIDGeneral.
            countAll.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, countAll);
            #endregion

            #region ADF
            countAll = new Counter(CounterType.Scan);
            // The scan total is one SNMP value rather than being taken from scanner subunits in
            // the XML, and it is added even when zero.
            countAll.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.21.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, countAll);
            #endregion


            #region Impressions - Copy
            // Runs once per PrinterSubunit. A missing child element yields a null node and the
            // InnerText access throws, abandoning the remaining counters.
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", namespaceManager))
            {
                // XPATH: /pudyn:ProductUsageDyn/pudyn:PrinterSubunit/dd:MonochromeImpressions - Mono

                #region Impressions
                countAll = new Counter(CounterType.Impressions);
                countAll.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                countAll.Color = Convert.ToInt32(node.SelectSingleNode("dd:ColorImpressions", nsmgr).InnerText);
                // Example: 900 mono plus 100 color gives a Total of 1000; a zero total skips this
                // counter.
                countAll.Total = countAll.Mono + countAll.Color;

                if (countAll.Total > 0)
                    Statistic.AddCounter(_printerDevice, countAll);
                #endregion

                #region Impressions_A4Equivalent
                countAll = new Counter(CounterType.Impressions_A4Equivalent);

                // Invariant-culture parsing accepts a decimal point regardless of the server
                // locale, and the cast truncates: "845.6" gives 845.
                countAll.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                countAll.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                countAll.Color = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr).InnerText, System.Globalization.CultureInfo.InvariantCulture);

                // The A4-equivalent counter is skipped when its Total is zero, while Duplex below
                // is always added.
                if (countAll.Total > 0)
                    Statistic.AddCounter(_printerDevice, countAll);
                #endregion

                #region Duplex
                countAll = new Counter(CounterType.Duplex);
                // Parsed directly as an integer, so a fractional value throws a FormatException.
                countAll.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", nsmgr).InnerText);

                Statistic.AddCounter(_printerDevice, countAll);
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// -- Verificar - OK nos valores: 
        /// Color 
        /// Black, Cyan, Magueta, Amarelo
        /// Slot 
        /// Maxcapacity 
        /// Serial  
        /// StatusRemain - (cartuchos faltantes)   
        /// </summary>
        public override void LoadSuppliesList()
        {
            // A fresh trace helper on each call, tagged with the device address.
            _trace = new TraceHelper("Monitoration", _printerDevice.AddressName);

            // Row numbers start at 1 and grow until the description query fails or returns empty.
            int i = 1;
            string oID = string.Empty;
            string oIDValue = string.Empty;
            object resultDescription;

            while (true)
            {
                Supply supply = new Supply();

                try
                {
                    // Any exception, such as querying past the last row, ends discovery while
                    // keeping the supplies added so far.
                    resultDescription = SnmpHelper.GetResponse(oIDDescriptionInitial + i.ToString(), _printerDevice);
                    // A plain string is used as it is and an OctetString goes through hexToString.
                    // Both then map '?', '‡' and 'Æ' to accented letters, which also turns a
                    // genuine question mark into 'ç'.
                    if (resultDescription is string)
                    {
                        supply.Description = resultDescription.ToString();

                        ///EXIBIR ACENTUAÇÃO 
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
                catch
                {
                    break;
                }

                // An empty description is the second way the loop ends.
                if (supply.Description.Length == 0)
                    break;

                _trace.Write($"Supply Description: {supply.Description}");
                // Later passes use the SuppliesList position plus one as the SNMP row, so they
                // depend on the list holding these supplies in row order.
                Statistic.AddSupply(_printerDevice, supply);

                i++;
            }

            // OIDs das propriedades
            //prtMarkerObjectID
            //prtMarkerColorEntryID
            //prtMarkerColorantObjectID    
            //prtMarkerSuppliesDescription
            //prtMarkerMaxCapacity
            //prtMarkerLevel

            #region Color
            oID = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // Each supply's colorant index is read from row i_Supply+1; an index of 0 triggers the
            // keyword fallback below.
            for (int i_Supply = 0; i_Supply < _printerDevice.SuppliesList.Count; i_Supply++)
            {
                Supply sply = _printerDevice.SuppliesList[i_Supply];
                sply.ColorantIndex = SnmpHelper.GetResponseInt32(oID + Convert.ToString(i_Supply + 1), _printerDevice);
                // The row-specific OID is only stored as text, without the leading dot, and is not
                // queried here.
                sply.ClientControlID = $"1.3.6.1.2.1.43.11.1.1.6.1.{Convert.ToString(i_Supply + 1)}";
            }

            oIDValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i_Supply = 0; i_Supply < _printerDevice.SuppliesList.Count; i_Supply++)
            {
                Supply sply = _printerDevice.SuppliesList[i_Supply];
                // Without an index, the colour is inferred from description keywords. Each match
                // continues to the next supply, so the order black, cyan, magenta, yellow settles
                // overlaps, and no match gives NoApply.
                if (sply.ColorantIndex == 0)
                {
                    if (sply.Description.ToLower().IndexOf("black") > -1 ||
                        sply.Description.ToLower().Contains("negro") ||
                        sply.Description.ToLower().Contains("preto"))
                    {
                        sply.ColorantValue = "black";
                        continue;
                    }

                    if (sply.Description.ToLower().IndexOf("cyan") > -1 ||
                        sply.Description.ToLower().Contains("ciano"))
                    {
                        sply.ColorantValue = "cyan";
                        continue;
                    }


                    if (sply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        sply.ColorantValue = "magenta";
                        continue;
                    }

                    if (sply.Description.ToLower().IndexOf("yellow") > -1 ||
                         sply.Description.ToLower().Contains("amarillo") ||
                         sply.Description.ToLower().Contains("amarelo"))
                    {
                        sply.ColorantValue = "yellow";
                        continue;
                    }

                    sply.ColorantValue = "NoApply";
                }
                else
                {
                    try
                    {
                        // With an index, the colorant name read from that row goes through the
                        // same keyword checks: "black ink" becomes "black" and an unrecognized
                        // name becomes NoApply. A failed query or conversion leaves ColorantValue
                        // as it was.
                        sply.ColorantValue = SnmpHelper.GetResponse(oIDValue + sply.ColorantIndex.ToString(), _printerDevice).ToString();

                        if (sply.ColorantValue.ToLower().IndexOf("black") > -1 ||
                        sply.ColorantValue.ToLower().Contains("negro") ||
                        sply.ColorantValue.ToLower().Contains("preto"))
                        {
                            sply.ColorantValue = "black";
                            continue;
                        }

                        if (sply.ColorantValue.ToLower().IndexOf("cyan") > -1 ||
                            sply.ColorantValue.ToLower().Contains("ciano"))
                        {
                            sply.ColorantValue = "cyan";
                            continue;
                        }


                        if (sply.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            sply.ColorantValue = "magenta";
                            continue;
                        }

                        if (sply.ColorantValue.ToLower().IndexOf("yellow") > -1 ||
                             sply.ColorantValue.ToLower().Contains("amarillo") ||
                             sply.ColorantValue.ToLower().Contains("amarelo"))
                        {
                            sply.ColorantValue = "yellow";
                            continue;
                        }

                        sply.ColorantValue = "NoApply";
                    }
                    catch
                    {
                    }
                }
            }
            #endregion


            #region Others
            // Base OIDs for the per-row capacity, level, type and unit values, each suffixed with
            // i_Supply + 1.
            string oIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (int i_Supply = 0; i_Supply < _printerDevice.SuppliesList.Count; i_Supply++)
            {
                Supply sply = _printerDevice.SuppliesList[i_Supply];
                sply.MaxCapacity = SnmpHelper.GetResponseInt32(oIDMaxCapacity + Convert.ToString(i_Supply + 1), _printerDevice);
                _trace.Write($"Supply MaxCapacity: {sply.MaxCapacity}");
                // The integer is cast straight to SupplyType, so values outside the enum's named
                // members are kept as they are.
                sply.Type = (SupplyType)SnmpHelper.GetResponseInt32(oIDType + Convert.ToString(i_Supply + 1), _printerDevice);
                sply.Level = SnmpHelper.GetResponseInt32(oIDLevel + Convert.ToString(i_Supply + 1), _printerDevice);
                // Unit decides the rescaling below and the StatusRemain choice later, so it must
                // be read first.
                sply.Unit = SnmpHelper.GetResponseInt32(oIDUnit + Convert.ToString(i_Supply + 1), _printerDevice);
            }

            foreach (Supply sply in _printerDevice.SuppliesList)
            {
                // 13 = uNumberOfCoverage
                if (sply.Unit == 13)
                {
                    #region BUG Coverage Calculate MaxCapacity
                    // O console de administração do cliente está
                    // tentando calcular a cobertura deixando o campo em 250.
                    // Neste caso preciso multiplicar por 2.5 para calcular corretamente.
                    try
                    {
                        // Example: a MaxCapacity of 250 becomes 625 and a Level of 100 becomes
                        // 250. Convert.ToInt32 rounds, and an overflow is swallowed, keeping the
                        // old value.
                        double value = (Convert.ToDouble(sply.MaxCapacity) * 2.5);
                        sply.MaxCapacity = Convert.ToInt32(value);
                    }
                    catch { }
                    try
                    {
                        double value = (Convert.ToDouble(sply.Level) * 2.5);
                        sply.Level = Convert.ToInt32(value);
                        // Both the success and the failure path continue, skipping the unit 18 and
                        // 19 checks for this supply.
                        continue;
                    }
                    catch { continue; }
                    #endregion
                }

                // 18 = uThousandthsOfInches
                if (sply.Unit == 18)
                {
                    double value = 0;

                    // Capacity and level share the same divisor; for example, 26124.64 gives 10
                    // after rounding.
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
            // This pass derives a part number, may override MaxCapacity from a fixed table, then
            // computes StatusRemain, so the capacity is final before the status is calculated.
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
                    // The unanchored pattern, together with the length check of 6, requires the
                    // whole word to be two non-space characters, three digits and one non-space
                    // character: "CC531A" passes and "Toner" fails.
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



                // The lookup ignores case through ToLower, and unlisted part numbers keep the
                // earlier MaxCapacity. Example: "CC531A" gives 2800.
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

                // Unit 19 supplies copy Level into StatusRemain. Others use CalcStatusSupply with
                // the Level and MaxCapacity from the passes above.
                if (sply.Unit == 19)
                    sply.StatusRemain = sply.Level;
                else
                    // <STATUS> = (<ATUAL> / <MAXIMO>) * 100
                    sply.CalcStatusSupply();
            }

            #region SerialNumber
            // The first empty serial stops the loop, so later supplies get no serial set here.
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
                // Runs last and sets MaxCapacity and Level of every supply to -2; StatusRemain,
                // PartNumber and SerialNumber were derived earlier and keep their values.
                sapp.MaxCapacity = -2;
                sapp.Level = -2;
            }
            #endregion
        }

        /// <summary>
        /// OK
        /// </summary>
        /// <param name="supplyID"></param>
        /// <returns></returns>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                // The row number is placed before a trailing ".0". Any exception, including a null
                // response reaching ToString, returns an empty string, which ends the caller's
                // serial loop.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice).ToString();
            }
            catch
            { return ""; }
        }

        #endregion

        /// <summary>
        /// Assigned in the constructor and again at every LoadSuppliesList call; it is passed to
        /// HPXmlHelper and used for supply tracing.
        /// </summary>
        private TraceHelper _trace;
    }
}
