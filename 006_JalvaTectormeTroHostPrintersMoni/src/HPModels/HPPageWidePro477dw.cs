/*
 * Collects device data for one printer model by mixing SNMP queries with three XML documents that
 * HPXmlHelper fetches once in the constructor. The capability flags are set to true without asking
 * the device. The firmware revision comes from the product configuration XML. Counters combine an
 * SNMP total with copy and A4-equivalent figures from the usage XML. Supplies are found by walking
 * SNMP description indexes and then filled in by ordered passes that treat list position s as
 * device index s+1: colorant, levels, part-number capacity overrides, remaining status and serial
 * numbers, with XML data matched on type and color last.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Globalization;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPPageWidePro477dw : HPStatistics
    {
        /// <summary>
        /// Product usage XML, read only by LoadCountersList.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// Consumable configuration XML, read at the end of LoadSuppliesList to attach serial and
        /// part numbers.
        /// </summary>
        private XmlDocument xmlDocConsumableConfigDyn;
        /// <summary>
        /// Product configuration XML, read only by GetFirmwareVersion.
        /// </summary>
        private XmlDocument xmlDocProductConfigDyn;

        /// <summary>
        /// All three documents are fetched here, once per instance, and later calls query these
        /// fields without fetching them again.
        /// </summary>
        public HPPageWidePro477dw(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            HPWebParser.HPXmlHelper xmlHelper = new HPWebParser.HPXmlHelper(_printerDevice);
            xmlDoc = xmlHelper.GetProductUsageDyn();
            xmlDocProductConfigDyn = xmlHelper.GetProductConfigDyn();
            xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }

        /// <summary>
        /// The capability getters set fixed true flags for this model instead of querying the
        /// device.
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

        /// <summary>
        /// Returns the Revision text of the last matching Version node, or the empty string when
        /// none matches. A Version without a Revision child makes SelectSingleNode return null, so
        /// reading InnerText throws.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string resp = string.Empty;

            // Both managers share the document's NameTable. The prefixes only need to map to the
            // namespace URIs in the document, not to the prefixes the device used.
            XmlNamespaceManager nsmanager = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmanager.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            nsmanager.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            nsmanager.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            XmlNamespaceManager nsmanagerDictionaries = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmanagerDictionaries.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            foreach (XmlNode node in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", nsmanager))
            {
                resp = node.SelectSingleNode("dd:Revision", nsmanagerDictionaries).InnerText;
            }

            return resp;
        }

        /// <summary>
        /// HPAccentCountersRule runs first on the same device, and the counters below are added
        /// after whatever it registers.
        /// </summary>
        public override void LoadCountersList()
        {
            new HPAccentCountersRule(_printerDevice).LoadCountersList();

            XmlNamespaceManager nsmanager = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmanager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsmanagerDictionaries = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmanagerDictionaries.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Todos os tipos de impressóes
            Counter counter = new Counter(CounterType.Total);
            // OIDGeneral is an inherited SNMP address, and its integer reply becomes the Total
            // counter with no mono/color split.
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral,_printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Total de copias realizadas
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmanager))
            {
                // Each PrinterSubunit adds one Copy counter and one A4Equivalent counter. The Copy
                // total is the sum of the two integer impression counts, so 1200 mono plus 300
                // color gives 1500. A missing element makes SelectSingleNode return null and the
                // method throws.
                counter = new Counter(CounterType.Copy);
                counter.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmanagerDictionaries).InnerText);
                counter.Color = Convert.ToInt32(node.SelectSingleNode("dd:ColorImpressions", nsmanagerDictionaries).InnerText);
                counter.Total = counter.Mono + counter.Color;
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.A4Equivalent);
                // A4-equivalent values are parsed as decimals with the invariant culture, so a dot
                // is the separator whatever the host locale, and the int cast then truncates:
                // 1534.75 becomes 1534. This total is read from the XML rather than summed, so it
                // need not equal Mono plus Color.
                counter.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmanagerDictionaries).InnerText, CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmanagerDictionaries).InnerText, CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmanagerDictionaries).InnerText, CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        /// <summary>
        /// The passes run in an order that matters: the description loop decides how many supplies
        /// exist, and every later pass addresses the device by list position plus one.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // SNMP indexes start at 1, and i advances only after a supply has been added.
            int i = 1;
            string tmp1, tmp2, tmp3, tmp4, tmp5;

            while (true)
            {
                Supply supply = new Supply();
                try
                {
                    // Carrega as descricoes dos suprimentos
                    object objDescription = SnmpHelper.GetResponse(oIDDescriptionInitial + i.ToString(), _printerDevice);
                    // A plain string reply is used as it is, while an OctetString reply goes
                    // through hexToString. In both cases the characters ?, ‡ and Æ are then
                    // replaced with ç, ç and ã.
                    if (objDescription is string)
                    {
                        supply.Description = objDescription.ToString();
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (objDescription is Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if (objDescription as Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            supply.Description = hexToString(objDescription);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }

                }
                catch
                {
                    // Any exception while querying or converting ends discovery, and the supplies
                    // already added are kept.
                    break;
                }

                // Caso a descricao seja vazia, chegou ao fim, caso contrario, devera percorrer a 
                if (supply.Description.Length == 0)
                {
                    break;
                }

                Statistic.AddSupply(_printerDevice, supply);
                i++;
            }

            // Passo 3
            tmp1 = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // Position s is paired with device index s+1. This pairing holds only when the loop
            // above added the supplies in index order to an otherwise empty list.
            for (int s = 0; s < _printerDevice.SuppliesList.Count; s++)
            {
                Supply supply = _printerDevice.SuppliesList[s];
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(tmp1 + Convert.ToString(s + 1), _printerDevice);
                // ClientControlID stores an OID string without a leading dot, unlike the query
                // prefixes in this method.
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(s + 1);
            }

            // Passo 4
            tmp2 = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            Supply supplyItem;
            for (int s = 0; s < _printerDevice.SuppliesList.Count; s++)
            {
                supplyItem = _printerDevice.SuppliesList[s];
                // With ColorantIndex 0 no colorant lookup is made, and the color is taken from
                // keywords in the description in English, Spanish or Portuguese. The checks run in
                // order, so a description containing both black and cyan becomes black, and
                // anything unmatched becomes NoApply.
                if (supplyItem.ColorantIndex == 0)
                {
                    if (supplyItem.Description.ToLower().IndexOf("black") > -1 || supplyItem.Description.ToLower().Contains("negro") || supplyItem.Description.ToLower().Contains("preto"))
                    {
                        supplyItem.ColorantValue = "black";
                    }
                    else if (supplyItem.Description.ToLower().IndexOf("cyan") > -1 || supplyItem.Description.ToLower().Contains("ciano"))
                    {
                        supplyItem.ColorantValue = "cyan";
                    }
                    else if (supplyItem.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supplyItem.ColorantValue = "magenta";
                    }
                    else if (supplyItem.Description.ToLower().IndexOf("yellow") > -1 || supplyItem.Description.ToLower().Contains("amarillo") || supplyItem.Description.ToLower().Contains("amarelo"))
                    {
                        supplyItem.ColorantValue = "yellow";
                    }
                    else
                    {
                        supplyItem.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    // Carrega a informacao sobre a cor do suprimento
                    try
                    {
                        // The colorant text is fetched by ColorantIndex, not by list position, and
                        // is then reduced to the same lowercase names, so a reply of "Cyan Ink"
                        // becomes cyan. A failed query or a null reply throws, the catch swallows
                        // it, and ColorantValue keeps its previous value.
                        supplyItem.ColorantValue = SnmpHelper.GetResponse(tmp2 + supplyItem.ColorantIndex.ToString(), _printerDevice).ToString().Trim();

                        // Atribui o tipo de cor
                        if (supplyItem.ColorantValue.ToLower().IndexOf("black") > -1 || supplyItem.ColorantValue.ToLower().Contains("negro") || supplyItem.ColorantValue.ToLower().Contains("preto"))
                        {
                            supplyItem.ColorantValue = "black";
                        }
                        else if (supplyItem.ColorantValue.ToLower().IndexOf("cyan") > -1 || supplyItem.ColorantValue.ToLower().Contains("ciano"))
                        {
                            supplyItem.ColorantValue = "cyan";
                        }
                        else if (supplyItem.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            supplyItem.ColorantValue = "magenta";
                        }
                        else if (supplyItem.ColorantValue.ToLower().IndexOf("yellow") > -1 || supplyItem.ColorantValue.ToLower().Contains("amarillo") || supplyItem.ColorantValue.ToLower().Contains("amarelo"))
                        {
                            supplyItem.ColorantValue = "yellow";
                        }
                        else
                        {
                            supplyItem.ColorantValue = "NoApply";
                        }
                    }
                    catch
                    { //Ignora, pois pode acontecer de não ser retornado nada pela lib snmp.
                    }
                }
            }

            // Passo 5 - Atribui o nivel inicial e atual do suprimento
            tmp3 = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            tmp4 = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            tmp5 = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string tmp6 = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (int s = 0; s < _printerDevice.SuppliesList.Count; s++)
            {
                Supply supply = _printerDevice.SuppliesList[s];
                // Capacity, type, level and unit are read from the same row index, and the integer
                // type reply is cast straight to SupplyType.
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(tmp3 + Convert.ToString(s + 1), _printerDevice);
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(tmp5 + Convert.ToString(s + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(tmp4 + Convert.ToString(s + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(tmp6 + Convert.ToString(s + 1), _printerDevice);
            }

            int startIndexOfPn, lengthOfPn;
            string strPn;

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                try
                {
                    // The part number is the last space-separated word of the description. It is
                    // kept only if it is six characters long and fits the pattern of two non-space
                    // characters, three digits and one non-space character, so "Cartridge Q2612A"
                    // yields Q2612A. A description with no space makes LastIndexOf return -1,
                    // Substring then throws, and the catch clears PartNumber.
                    startIndexOfPn = s.Description.LastIndexOf(" ");
                    lengthOfPn = s.Description.Length - startIndexOfPn;
                    strPn = s.Description.Substring(startIndexOfPn, lengthOfPn).Trim();
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");
                    if (r.IsMatch(strPn) && strPn.Length == 6)
                    {
                        s.PartNumber = strPn;
                    }
                    else
                    {
                        s.PartNumber = "";
                    }
                }
                catch
                {
                    s.PartNumber = "";
                }

                if (s.PartNumber.Length > 0)
                {
                    // Known part numbers, compared in lower case, replace the SNMP MaxCapacity
                    // with a fixed value before the status is worked out, so Q2612A gets 2000.
                    // Unknown part numbers keep the reported capacity.
                    switch (s.PartNumber.ToLower())
                    {
                        case "c4127x":
                            s.MaxCapacity = 10000;
                            break;
                        case "q1338a":
                            s.MaxCapacity = 12000;
                            break;
                        case "c8061x":
                            s.MaxCapacity = 10000;
                            break;
                        case "c8061a":
                            s.MaxCapacity = 6000;
                            break;
                        case "c7115a":
                            s.MaxCapacity = 2500;
                            break;
                        case "q2612a":
                            s.MaxCapacity = 2000;
                            break;
                        case "c4092a":
                            s.MaxCapacity = 2500;
                            break;
                        case "q2624a":
                            s.MaxCapacity = 2500;
                            break;
                        case "q5949a":
                            s.MaxCapacity = 2500;
                            break;
                        case "c7115x":
                            s.MaxCapacity = 3500;
                            break;
                        case "q2613a":
                            s.MaxCapacity = 2500;
                            break;
                        case "q2613x":
                            s.MaxCapacity = 4000;
                            break;
                        case "q5949x":
                            s.MaxCapacity = 6000;
                            break;
                        case "q7553a":
                            s.MaxCapacity = 3000;
                            break;
                        case "q7553x":
                            s.MaxCapacity = 7000;
                            break;
                        case "c4096a":
                            s.MaxCapacity = 5000;
                            break;
                        case "q2610a":
                            s.MaxCapacity = 6000;
                            break;
                        case "q6511a":
                            s.MaxCapacity = 6000;
                            break;
                        case "q6511x":
                            s.MaxCapacity = 12000;
                            break;
                        case "q7551a":
                            s.MaxCapacity = 6500;
                            break;
                        case "q7551x":
                            s.MaxCapacity = 13000;
                            break;
                        case "c3906a":
                            s.MaxCapacity = 2500;
                            break;
                        case "ce255a":
                            s.MaxCapacity = 6000;
                            break;
                        case "ce255x":
                            s.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            s.MaxCapacity = 3500;
                            break;
                        case "cc531a":
                            s.MaxCapacity = 2800;
                            break;
                        case "cc532a":
                            s.MaxCapacity = 2800;
                            break;
                        case "cc533a":
                            s.MaxCapacity = 2800;
                            break;
                        case "ce505a":
                            s.MaxCapacity = 2300;
                            break;
                        case "ce505x":
                            s.MaxCapacity = 6500;
                            break;
                        default:
                            break;
                    }
                }

                // For unit code 19 the level is copied straight into StatusRemain, and any other
                // unit goes through CalcStatusSupply.
                if (s.Unit == 19)
                { //As unidades são porcentagem
                    s.StatusRemain = s.Level;
                }
                else
                {
                    s.CalcStatusSupply();
                }
            }

            for (int i2 = 0; i2 < _printerDevice.SuppliesList.Count; i2++)
            {
                // Serial numbers again use list position plus one as the device index.
                _printerDevice.SuppliesList[i2].SerialNumber = this.GetSerialNumberFromSupply(i2 + 1);
            }

            // The whole XML pass sits under one catch-all. A missing node, which makes
            // SelectSingleNode return null, or a zero MaxCapacity in the division below silently
            // stops the rest of the pass, and matches already applied are kept.
            try
            {
                XmlNamespaceManager nsmanagerConsumables = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nsmanagerConsumables.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

                XmlNamespaceManager nsmanagerDictionaries = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nsmanagerDictionaries.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmanagerConsumables))
                {
                    // This temporary Supply only carries the XML entry's type and color for
                    // matching and is never added to the list.
                    Supply s = new Supply();
                    string consumableType = node.SelectSingleNode("dd:ConsumableTypeEnum", nsmanagerDictionaries).InnerText;
                    s.Description = consumableType;
                    // Only entries whose type text contains ink get SupplyType.Ink, and the others
                    // keep the new Supply's default Type.
                    if (consumableType.ToLower().Contains("ink"))
                    {
                        s.Type = SupplyType.Ink;
                    }

                    // Entries whose type text contains print get no serial number, part number or
                    // color. The label letters k, c, m and y map to color names, and any other
                    // letter sets no color.
                    if (!consumableType.ToLower().Contains("print"))
                    {
                        s.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmanagerDictionaries).InnerText;
                        s.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmanagerDictionaries).InnerText;

                        tmp1 = node.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsmanagerDictionaries).InnerText.ToLower();
                        switch (tmp1)
                        {
                            case "k":
                                s.ColorantValue = "Black";
                                break;
                            case "c":
                                s.ColorantValue = "Cyan";
                                break;
                            case "m":
                                s.ColorantValue = "Magenta";
                                break;
                            case "y":
                                s.ColorantValue = "Yellow";
                                break;
                        }
                    }

                    foreach (Supply sup in _printerDevice.SuppliesList)
                    {
                        // Supplies match on Type and on a case-insensitive color name, so the
                        // lowercase names from the SNMP passes pair with the capitalized names
                        // from the XML.
                        if (sup.Type == s.Type && sup.ColorantValue.ToLower() == s.ColorantValue.ToLower())
                        { //Mesmo tipo e cor.
                            sup.SerialNumber = s.SerialNumber;
                            sup.PartNumber = s.PartNumber;
                            // StatusRemain becomes an integer percentage of the SNMP level: Level
                            // 450 with MaxCapacity 1000 gives 45. The division uses whatever
                            // MaxCapacity is in place at that point, which may be a part-number
                            // override from above.
                            sup.StatusRemain = Convert.ToInt32((sup.Level * 100) / sup.MaxCapacity);
                            sup.MaxCapacity = -2;//-2 Não será importado.
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Queries a vendor OID built from the 1-based supply index and drops the first two
        /// characters of the reply. Any failure, including a reply shorter than two characters,
        /// returns the empty string.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice).ToString().Substring(2);
            }
            catch
            {
                return "";
            }
        }
    }
}
