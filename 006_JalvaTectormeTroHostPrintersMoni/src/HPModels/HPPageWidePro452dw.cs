/*
 * Collects page counters and supply status for one printer model by combining two XML documents
 * fetched from the device with SNMP queries. The constructor fetches a product-usage document and
 * a consumable-configuration document once through HPXmlHelper. LoadCountersList reads the first
 * document and LoadSuppliesList the second, so both loads work from data captured at construction.
 * LoadSuppliesList builds the supply list in passes that must run in order: it enumerates
 * descriptions by SNMP, then fills colour, capacity, level, unit, part number and serial number by
 * list position, and finally overlays serial and part numbers from the XML. The capability flags
 * are fixed values written onto the shared printer device object.
 */
using System;
using System.Linq;
using System.Xml;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Overrides the HPStatistics hooks for this model, and writes every result into the
    /// _printerDevice it is given.
    /// </summary>
    class HPPageWidePro452dw : HPStatistics
    {
        /// <summary>
        /// Read only by LoadCountersList; its elements are queried with the pudyn and dd namespace
        /// prefixes.
        /// </summary>
        private XmlDocument xmlDoc;                     // xml document with counters data, retrieved from device.
        /// <summary>
        /// Read only by the XML pass at the end of LoadSuppliesList, with the ccdyn and dd
        /// namespace prefixes.
        /// </summary>
        private XmlDocument xmlDocConsumableConfigDyn;  // xml document with supplies information, retrieved from device.

        public HPPageWidePro452dw(Host.Business.PrinterDevice printerDevice)
        {
           
            // The device must be stored before the helper is built, because the helper receives
            // _printerDevice and both documents are fetched immediately. Later reloads reuse these
            // two documents rather than fetching them again.
            _printerDevice = printerDevice;
            HPXmlHelper xmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = xmlHelper.GetProductUsageDyn();
            xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }

        /// <summary>
        /// This function will return device's firmware version.
        /// </summary>
        /// <returns>Returns device's firmware version.</returns>
        public override string GetFirmwareVersion()
        {
            // The SNMP response object is turned into text with ToString, so any failure inside
            // GetResponse reaches the caller unhandled.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString();
        }

        /// <summary>
        /// This function will check if device is a copier.
        /// We have defined that each model will have default setting of not being a copier, with exceptions for each specific model.
        /// </summary>
        /// <returns>Returns true, if device is copier and false, if not.</returns>
        public override void GetIsCopier()
        {
            // These capability setters do not query the device: each writes a constant for this
            // model onto _printerDevice.
            _printerDevice.IsCopier = false;
        }

        /// <summary>
        /// This function will check if device has fax.
        /// We have defined that each model will have default setting of not being a fax, with exceptions for each specific model.
        /// </summary>
        /// <returns>Returns true, if device has fax and false, if not.</returns>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        /// <summary>
        /// This function will check if device is a color printer.
        /// We have defined that each model will have default setting of being a color printer, with exceptions for each specific model.
        /// </summary>
        /// <returns>Returns true, if device has the color function available and false, if not.</returns>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        /// <summary>
        /// This function will check if device has duplex function.
        /// We have defined that each model will have default setting of having duplex function, with exceptions for each specific model.
        /// </summary>
        /// <returns>Returns true, if device has duplex function and false, if not.</returns>
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// This function will check if device can scan.
        /// We have defined that each model will have default setting of not being able to scan, with exceptions for each specific model.
        /// </summary>
        /// <returns>Returns true, if device can scan and false, if not.</returns>
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// This function retrieves all counters from device and adds them to Statistics counters collection.
        /// </summary>
        public override void LoadCountersList()
        {
            // The base loading runs first. The loop below then zeroes the first Pages_Color_01_10
            // counter found in CountersList, and the counters read from XML are added after that.
            base.LoadCountersList();

            foreach (JalvaTec.tormeTro.Host.Business.Counters.Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == JalvaTec.tormeTro.Host.Business.Counters.CounterType.Pages_Color_01_10)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                    // Only the first matching counter is zeroed. If none exists, the loop ends
                    // without effect.
                    break;
                }
            }

            // Both managers share the document's NameTable but each maps a single prefix. Paths
            // that start with pudyn must use nsmgr, and the dd-relative lookups inside a subunit
            // must use nsmgr2.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgr2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // One set of counters is produced for each PrinterSubunit element. A missing child
            // node makes SelectSingleNode return null, and the InnerText access then throws out of
            // this method.
            XmlNodeList subunits = xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgr);
            foreach (XmlNode subunit in subunits)
            {
                JalvaTec.tormeTro.Host.Business.Counters.Counter counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Pages_Explanation_13_09);
                        
                // Convert.ToInt32 on a string parses with the current culture and throws
                // FormatException on non-integer text, so these three fields must hold whole
                // numbers.
                counter.Total = Convert.ToInt32(subunit.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                counter.Mono = Convert.ToInt32(subunit.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                counter.Color = Convert.ToInt32(subunit.SelectSingleNode("dd:ColorImpressions", nsmgr2).InnerText);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.Pages_Scanned_17_06);

                // The A4-equivalent values are parsed as doubles with the invariant culture, so
                // the dot is always the decimal separator, and then truncated by the int cast. For
                // example, "1534.75" becomes 1534.
                counter.Total = (int)Convert.ToDouble(subunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(subunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Color = (int)Convert.ToDouble(subunit.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsmgr2).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counter);

                // Only Total is set for the duplex counter, taken from DuplexSheets; Mono and
                // Color keep the Counter defaults.
                counter = new Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Impressions_duplex_10_0C);
                counter.Total = Convert.ToInt32(subunit.SelectSingleNode("dd:DuplexSheets", nsmgr2).InnerText);
                Statistic.AddCounter(_printerDevice, counter);
              
                // The path is absolute, so it selects UsageByMedia entries starting from the
                // document root rather than relative to the current subunit node.
                XmlNodeList usageByMediaList = subunit.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", nsmgr);
                foreach (XmlNode mediaSize in usageByMediaList)
                {
                    // The media name is lower-cased before matching, so differences in case on the
                    // device side still hit the three labels below. Any other media size is
                    // ignored.
                    string mediaSizeName = mediaSize.SelectSingleNode("dd:MediaSizeName",nsmgr2).InnerText.ToLower();
                    switch(mediaSizeName) {
                        case "na_letter_8.5x11in":
                            counter = new Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Print_media_Letter_1_11);
                            counter.Total = Convert.ToInt32(mediaSize.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(mediaSize.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = Convert.ToInt32(mediaSize.SelectSingleNode("dd:ColorImpressions", nsmgr2).InnerText);
                            // Media counters with a zero Total are skipped, so sizes the device
                            // lists but never printed on add nothing.
                            if (counter.Total > 0)
                                Statistic.AddCounter(_printerDevice, counter);
                        break;

                        case "na_legal_8.5x14in":
                        counter = new Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Print_media_Legal_8);
                            counter.Total = Convert.ToInt32(mediaSize.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(mediaSize.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = Convert.ToInt32(mediaSize.SelectSingleNode("dd:ColorImpressions", nsmgr2).InnerText);
                            if (counter.Total > 0)
                                Statistic.AddCounter(_printerDevice, counter);
                        break;

                        case "iso_a4_210x297mm":
                            counter = new Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Print_media_A4_1_6);
                            counter.Total = Convert.ToInt32(mediaSize.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                            counter.Mono = Convert.ToInt32(mediaSize.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                            counter.Color = Convert.ToInt32(mediaSize.SelectSingleNode("dd:ColorImpressions", nsmgr2).InnerText);
                            if (counter.Total > 0)
                                Statistic.AddCounter(_printerDevice, counter);
                        break;
                    }
                }                
               

            }

        }

       /// <summary>
       /// This function retrieves all supplies from device and adds them to Statistics supplies collection.
       /// </summary>
       public override void LoadSuppliesList()
        {
            {
                // Supply indices are 1-based. Each pass queries the description OID prefix plus
                // the index, and the loop ends on the first exception or on an empty description.
                int supplyCounter = 1;
                while (true)
                {
                    Supply supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply();
                    try
                    {
                        // GetResponse can return a plain string or an OctetString, and the two
                        // branches below turn either form into Description.
                        object obj = SnmpHelper.GetResponse(oIDDescriptionInitial + supplyCounter.ToString(), _printerDevice);

                        if (obj is string)
                        {
                            supply.Description = obj.ToString();
                            // The same character substitutions are applied in both branches: "?"
                            // and "‡" become "ç", and "Æ" becomes "ã".
                            supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        }
                        else if (obj is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                        {
                            // An OctetString response is converted by hexToString before the same
                            // substitutions run.
                            if (obj as OctetString != null)
                                supply.Description = hexToString(obj);
                            supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        }
                        // The index advances only after a successful query. A throwing query exits
                        // through the catch, and the partly built supply is not added.
                        supplyCounter++;
                    }
                    catch
                    {
                        break;
                    }

                    // An empty description is the other end marker, so a gap in the device's
                    // supply table stops enumeration there.
                    if (supply.Description.Length == 0)
                        break;

                    Statistic.AddSupply(_printerDevice, supply);
                }
            }

            // The list position i maps to SNMP index i + 1. This relies on SuppliesList being in
            // the same order as the enumeration above.
            string colorantIndexOID = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(colorantIndexOID + System.Convert.ToString(i + 1), _printerDevice);
                // ClientControlID stores an OID string per supply, built from the same i + 1 index
                // and written without a leading dot.
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + System.Convert.ToString(i+1);
            }



            string colorantValueOID = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                // A ColorantIndex of 0 gives no colorant row to look up, so the colour is guessed
                // from words in the description instead. The checks run in order black, cyan,
                // magenta, yellow, covering English, Spanish and Portuguese words. For example,
                // "Cartucho Negro" matches "negro" and becomes "black", and an unmatched
                // description becomes "NoApply".
                if (supply.ColorantIndex == 0)
                {
                    if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                        supply.ColorantValue = "black";
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                        supply.ColorantValue = "cyan";
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        supply.ColorantValue = "magenta";
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo"))
                        supply.ColorantValue = "yellow";
                    else
                        supply.ColorantValue = "NoApply";

                    // This skips the SNMP lookup below, which needs a nonzero colorant index.
                    continue;
                }

                try
                {
                    // The colorant name is read from the row that ColorantIndex points to, not
                    // from the supply's own index, then normalised with the same ordered word
                    // tests. An exception is swallowed, and the supply keeps whatever
                    // ColorantValue it already had.
                    supply.ColorantValue = SnmpHelper.GetResponse(colorantValueOID + supply.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
                    if (supply.ColorantValue.ToLower().IndexOf("black") > -1 || supply.ColorantValue.ToLower().Contains("negro") || supply.ColorantValue.ToLower().Contains("preto"))
                        supply.ColorantValue = "black";
                    else if (supply.ColorantValue.ToLower().IndexOf("cyan") > -1 || supply.ColorantValue.ToLower().Contains("ciano"))
                        supply.ColorantValue = "cyan";
                    else if (supply.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        supply.ColorantValue = "magenta";
                    else if (supply.ColorantValue.ToLower().IndexOf("yellow") > -1 || supply.ColorantValue.ToLower().Contains("amarillo") || supply.ColorantValue.ToLower().Contains("amarelo"))
                        supply.ColorantValue = "yellow";
                    else
                        supply.ColorantValue = "NoApply";
                }
                catch { }
            }

            string maxCapacityOID = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string levelOID = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string typeOID = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string unitOID = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            // Each supply gets four readings by position: max capacity, type (cast to SupplyType),
            // level and unit. MaxCapacity may be overwritten below by the part-number table.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(maxCapacityOID + Convert.ToString(i + 1), _printerDevice);
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(typeOID + Convert.ToString(i + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(levelOID + Convert.ToString(i + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(unitOID + Convert.ToString(i + 1), _printerDevice);
            }

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                try
                {
                    // The part number is taken as the last space-separated word of the
                    // description. For example, "Black Cartridge XY123Z" gives index 15 and length
                    // 7, so Substring returns " XY123Z" and Trim gives "XY123Z". A description
                    // with no space gives index -1, Substring throws, and the catch clears
                    // PartNumber.
                    int index = supply.Description.LastIndexOf(" ");
                    int length = supply.Description.Length - index;
                    string partNumber = supply.Description.Substring(index, length).Trim();

                    System.Text.RegularExpressions.Regex rg = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");
                    // The pattern needs two non-space characters, three digits and one non-space
                    // character. The length check then rejects longer words that merely contain
                    // such a run.
                    if (rg.IsMatch(partNumber) && partNumber.Length == 6)
                    {
                        supply.PartNumber = partNumber;
                    }
                    else
                        supply.PartNumber = "";
                }
                catch
                {
                    supply.PartNumber = "";
                }

                if (supply.PartNumber.Length > 0)
                {
                    // For known part numbers, a fixed capacity replaces the MaxCapacity read by
                    // SNMP. Unknown part numbers keep the device value.
                    switch (supply.PartNumber.ToLower())
                    {
                        // 10000 Black High Yield Crtg C4127X 
                        case "c4127x":
                            supply.MaxCapacity = 10000;
                            break;

                        // 12000 Black Return High Yield Inkjet Crtg Q1338A
                        case "q1338a":
                            supply.MaxCapacity = 12000;
                            break;
                        
                        // 10000 Black High Yield Crtg C8061X
                        case "c8061x":
                            supply.MaxCapacity = 10000;
                            break;

                        // 6000 Black Crtg C8061A
                        case "c8061a":
                            supply.MaxCapacity = 6000;
                            break;

                        // 2500 Black Crtg C7115A
                        case "c7115a":
                            supply.MaxCapacity = 2500;
                            break;

                        // 2000 Black Crtg Q2612A
                        case "q2612a":
                            supply.MaxCapacity = 2000;
                            break;

                        // 2500 Black Crtg C4092A
                        case "c4092a":
                            supply.MaxCapacity = 2500;
                            break;

                        // 2500 Black Crtg Q2624A
                        case "q2624a":
                            supply.MaxCapacity = 2500;
                            break;
                        
                        // 2500 Black Crtg Q5949A
                        case "q5949a":
                            supply.MaxCapacity = 2500;
                            break;

                        // 3500 Black Crtg C7115X
                        case "c7115x":
                            supply.MaxCapacity = 3500;
                            break;

                        // 2500 Black Crtg Q2613A
                        case "q2613a":
                            supply.MaxCapacity = 2500;
                            break;

                        // 4000 Black Crtg Q2613X
                        case "q2613x":
                            supply.MaxCapacity = 4000;
                            break;

                        // 6000 Black Crtg Q5949X
                        case "q5949x":
                            supply.MaxCapacity = 6000;
                            break;
                       
                        // 3000 Black Crtg Q7553A
                        case "q7553a":
                            supply.MaxCapacity = 3000;
                            break;

                        // 7000 Black Crtg Q7553X
                        case "q7553x":
                            supply.MaxCapacity = 7000;
                            break;
                        // 5000 Black Crtg C4096A
                        case "c4096a":
                            supply.MaxCapacity = 5000;
                            break;

                        // 6000 Black Crtg Q2610A
                        case "q2610a":
                            supply.MaxCapacity = 6000;
                            break;
                        
                        // 6000 Black Original HP 49A Toner Cartridge Q6511A
                        case "q6511a":
                            supply.MaxCapacity = 6000;
                            break;
                        
                        // 12000 Black Crtg Q6511X
                        case "q6511x":
                            supply.MaxCapacity = 12000;
                            break;
                        
                        // 6500 Black Crtg Q7551A
                        case "q7551a":
                            supply.MaxCapacity = 6500;
                            break;

                        // 13000 Black Crtg Q7551X
                        case "q7551x":
                            supply.MaxCapacity = 13000;
                            break;
                        
                        // 2500 Black Print Cartridge C3906A
                        case "c3906a":
                            supply.MaxCapacity = 2500;
                            break;


                        // 6000 Black Crtg CE255A
                        case "ce255a":
                            supply.MaxCapacity = 6000;
                            break;

                        // 12000 Black High Yield Print Cartridge Crtg CE255X
                        case "ce255x":
                            supply.MaxCapacity = 12000;
                            break;
                        
                        // 3500 Yellow Crtg CC530A
                        case "cc530a":
                            supply.MaxCapacity = 3500;
                            break;

                        // 2800 Cyan Crtg CC531A
                        case "cc531a":
                            supply.MaxCapacity = 2800;
                            break;
                       
                        // 2800 Yellow Crtg CC532A
                        case "cc532a":
                            supply.MaxCapacity = 2800;
                            break;

                        // 2800 Magenta Crtg CC533A
                        case "cc533a":
                            supply.MaxCapacity = 2800;
                            break;

                        // 2300 Black Crtg CE505
                        case "ce505a":
                            supply.MaxCapacity = 2300;
                            break;

                        // 6500 Black Crtg CE505X
                        case "ce505x":
                            supply.MaxCapacity = 6500;
                            break;

                    }
                }
                // When Unit is 19, Level is copied straight into StatusRemain. Every other unit
                // goes through CalcStatusSupply, which runs after MaxCapacity may have been
                // replaced above.
                if (supply.Unit == 19)
                {
                    supply.StatusRemain = supply.Level;
                }
                else
                    supply.CalcStatusSupply();
            }

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                // Serial numbers are fetched by the same 1-based position used for the other
                // per-supply SNMP reads.
                _printerDevice.SuppliesList[i].SerialNumber = GetSerialNumberFromSupply(i + 1);
            }

            // supplies information retrieved from xml string.
            try
            {
                // This whole pass is wrapped in a catch that ignores every exception. A missing
                // node stops processing of the remaining entries, but updates already made to
                // earlier supplies are kept.
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nsmgr.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

                XmlNamespaceManager nsmgr2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                XmlNodeList consumableInfoList = xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmgr);
                foreach (XmlNode consumableInfo in consumableInfoList)
                {
                    JalvaTec.tormeTro.Host.Business.Supplies.Supply supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply();

                    // The consumable type string becomes the temporary supply's Description. It
                    // also drives the Ink type and decides whether serial, part and colour are
                    // read.
                    string consumableTypeEnum = consumableInfo.SelectSingleNode("dd:ConsumableTypeEnum", nsmgr2).InnerText;
                    supply.Description = consumableTypeEnum;
                    if (consumableTypeEnum.ToLower().Contains("ink"))
                        supply.Type = SupplyType.Ink;
                    // Entries whose type contains "print" skip the serial, part and colour reads,
                    // so their temporary supply keeps the Supply defaults for those fields.
                    if (!consumableTypeEnum.ToLower().Contains("print"))
                    {
                        supply.SerialNumber = consumableInfo.SelectSingleNode("dd:SerialNumber", nsmgr2).InnerText;
                        supply.PartNumber = consumableInfo.SelectSingleNode("dd:ProductNumber", nsmgr2).InnerText;
                        
                        // The icon label letter is lower-cased and mapped to a capitalised colour
                        // name. Any other label leaves ColorantValue at its default.
                        switch (consumableInfo.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsmgr2).InnerText.ToLower())
                        {
                            case "k":
                                supply.ColorantValue = "Black";
                                break;
                            case "c":
                                supply.ColorantValue = "Cyan";
                                break;
                            case "m":
                                supply.ColorantValue = "Magenta";
                                break;
                            case "y":
                                supply.ColorantValue = "Yellow";
                                break;
                        }
                    }

                    foreach (Supply localSupply in _printerDevice.SuppliesList)
                    {
                        // The colour comparison is case-insensitive, so "Black" from the XML
                        // matches "black" set by the SNMP passes. Every local supply with the same
                        // Type and colour is updated, not just the first one.
                        if (localSupply.Type == supply.Type &&
                            localSupply.ColorantValue.ToLower() == supply.ColorantValue.ToLower())
                        {
                            localSupply.SerialNumber = supply.SerialNumber;
                            localSupply.PartNumber = supply.PartNumber;
                            // StatusRemain must be computed before MaxCapacity is overwritten on
                            // the next line. For example, Level 300 with MaxCapacity 1200 gives
                            // 300 * 100 / 1200 = 25, using integer division.
                            localSupply.StatusRemain = Convert.ToInt32((localSupply.Level * 100) / localSupply.MaxCapacity);
                            // After the percentage is stored, MaxCapacity is set to the fixed
                            // value -2 for each matched supply.
                            localSupply.MaxCapacity = -2;
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// This function gets the serial number of a supply provided by the supply identifier.
        /// </summary>
        /// <param name="supplyID">
        /// supplyID : Index, on the JalvaTec.tormeTro.Host.Business.Supplies.Supply object, for the supply we want the serial number.
        /// </param>
        /// <returns>
        /// Returns the serial number of the desired supply, if any and "" (empty string) if none.
        /// </returns>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                // The first two characters of the response text are dropped. A response shorter
                // than two characters makes Substring throw, and that case, like any SNMP failure,
                // returns an empty string.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice).ToString().Substring(2);
            }
            catch
            {
                return "";
            }
        }


    }
}
