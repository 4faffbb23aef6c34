/*
 * Collects capability flags, firmware, usage counters and supply data for one HP color laser
 * model, and writes all of it into the PrinterDevice held by the base class. Counters start from
 * the FutureSmart defaults. Impressions are then read from the device web page, with the lookup
 * path chosen by the page language, followed by SNMP mono/color counts, and duplex counters come
 * last. Supplies are found by walking description entries until a read fails or comes back empty.
 * Every later pass addresses a supply by its list position plus one, so list order must match the
 * device's supply numbering.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using HtmlAgilityPack;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Per-model statistics collector; each instance works only on the PrinterDevice given to its
    /// constructor.
    /// </summary>
    class HPColorLaserjetm651 : HPStatistics
    {
        /// <summary>
        /// Created fresh on each LoadSuppliesList call and tagged with the device address; only
        /// that method writes to it.
        /// </summary>
        private TraceHelper _trace;

        public HPColorLaserjetm651(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The capability flags below are fixed for this model rather than queried from the device.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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
            _printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            // The first two characters of the SNMP response text are dropped before returning; a
            // response shorter than two characters makes Remove throw, and the exception reaches
            // the caller.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString().Remove(0, 2);
        }

        public override void LoadCountersList()
        {
            (new HPFutureSmartDefault(_printerDevice)).LoadCountersList();

            // The CompleteImpressions counter is built from the web usage page rather than SNMP;
            // each case below builds the same A4 Total, Monochrome and Color lookups and differs
            // only in the print-section label of the path.
            Counter counterFromPTL = new Counter(CounterType.CompleteImpressions);
            HPCountersWebHelper countersWebHelper = new HPCountersWebHelper(_printerDevice);
            var idLanguage = countersWebHelper.LanguageIndex();
            int iCounterValue = 0, iCounterValueMono = 0, iCounterValueColor = 0;
            // An index outside 1 to 5 matches no case, so all three values stay 0 and the
            // CompleteImpressions counter is still added below.
            switch (idLanguage)
            {
                case 1:
                    iCounterValue = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimir." + HPWebCounterType.A4.ToString() + ".Total");
                    iCounterValueMono = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimir." + HPWebCounterType.A4.ToString() + ".Monochrome");
                    iCounterValueColor = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimir." + HPWebCounterType.A4.ToString() + ".Color");
                    break;

                case 2:
                    iCounterValue = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Print." + HPWebCounterType.A4.ToString() + ".Total");
                    iCounterValueMono = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Print." + HPWebCounterType.A4.ToString() + ".Monochrome");
                    iCounterValueColor = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Print." + HPWebCounterType.A4.ToString() + ".Color");
                    break;

                case 3:
                    iCounterValue = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Drucken." + HPWebCounterType.A4.ToString() + ".Total");
                    iCounterValueMono = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Drucken." + HPWebCounterType.A4.ToString() + ".Monochrome");
                    iCounterValueColor = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Drucken." + HPWebCounterType.A4.ToString() + ".Color");
                    break;

                case 4:
                    iCounterValue = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimer." + HPWebCounterType.A4.ToString() + ".Total");
                    iCounterValueMono = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimer." + HPWebCounterType.A4.ToString() + ".Monochrome");
                    iCounterValueColor = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimer." + HPWebCounterType.A4.ToString() + ".Color");
                    break;

                case 5:
                    iCounterValue = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Stampa." + HPWebCounterType.A4.ToString() + ".Total");
                    iCounterValueMono = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Stampa." + HPWebCounterType.A4.ToString() + ".Monochrome");
                    iCounterValueColor = countersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Stampa." + HPWebCounterType.A4.ToString() + ".Color");
                    break;
            }

            // The web values are added onto the counter created just above, then the counter is
            // handed to Statistic.AddCounter.
            counterFromPTL.Total += iCounterValue;
            counterFromPTL.Mono += iCounterValueMono;
            counterFromPTL.Color += iCounterValueColor;
            Statistic.AddCounter(_printerDevice, counterFromPTL);

            // Each of the three SNMP-based counters reads a mono OID and a color OID and sets
            // Total to their sum, e.g. Mono 1200 and Color 800 give Total 2000.
            Counter iCounter = new Counter(CounterType.ColorPages);
            iCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.27.0", _printerDevice);
            iCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.1.27.0", _printerDevice);
            iCounter.Total = iCounter.Mono + iCounter.Color;
            Statistic.AddCounter(_printerDevice, iCounter);

            iCounter = new Counter(CounterType.PrintedCopy);
            iCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.27.0", _printerDevice);
            iCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.27.0", _printerDevice);
            iCounter.Total = iCounter.Mono + iCounter.Color;
            Statistic.AddCounter(_printerDevice, iCounter);

            iCounter = new Counter(CounterType.OtherPages);
            iCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.27.0", _printerDevice);
            iCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.6.27.0", _printerDevice);
            iCounter.Total = iCounter.Mono + iCounter.Color;
            Statistic.AddCounter(_printerDevice, iCounter);

            // Iterates over a ToList copy so the removal does not change the sequence being
            // enumerated; the break means only the first Pages counter found is removed and any
            // further ones stay.
            foreach (var item in _printerDevice.CountersList.ToList())
            {
                if (item.Type.Equals(CounterType.Pages))
                {
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }

            (new HPDuplexEngine(_printerDevice)).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // A new trace is made per call, so its entries for this run carry the current
            // AddressName.
            _trace = new TraceHelper("Monitoration", _printerDevice.AddressName);

            int i = 1;

            // Supply numbers start at 1 and supplies are added in that order. The loop ends at the
            // first number whose read throws or yields an empty description, so a gap in the
            // numbering hides every later supply.
            while (true)
            {
                Supply supplyTemp = new Supply();

                try
                {
                    object sDes = SnmpHelper.GetResponse(oIDDescriptionInitial + i.ToString(), _printerDevice);
                    // Both plain string and OctetString responses are accepted, and the
                    // OctetString goes through hexToString. The same three character substitutions
                    // are applied in both branches. Any other response type leaves Description as
                    // the new Supply had it.
                    if (sDes is string)
                    {
                        supplyTemp.Description = sDes.ToString();
                        supplyTemp.Description = supplyTemp.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (sDes is OctetString)
                    {
                        if ((sDes as OctetString) != null)
                        {
                            supplyTemp.Description = hexToString(sDes);
                        }
                        supplyTemp.Description = supplyTemp.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                // An empty description is treated as the end of the supply table.
                if (supplyTemp.Description.Length == 0)
                {
                    break;
                }

                _trace.Write("Supply Description: " + supplyTemp.Description);

                Statistic.AddSupply(_printerDevice, supplyTemp);

                ++i;
            }

            // Each OID prefix in the passes below is completed with j + 1, so the supply at list
            // position j is read as device supply number j + 1.
            string sColorIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            for (int j = 0; j < _printerDevice.SuppliesList.Count; ++j)
            {
                Supply supplyTemp = _printerDevice.SuppliesList[j];
                // ClientControlID keeps an OID string, without the leading dot, for the same
                // supply number.
                supplyTemp.ColorantIndex = SnmpHelper.GetResponseInt32(sColorIndex + Convert.ToString(j + 1), _printerDevice);
                supplyTemp.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(j + 1);
            }

            string sColorValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int j = 0; j < _printerDevice.SuppliesList.Count; ++j)
            {
                Supply supplyTemp = _printerDevice.SuppliesList[j];
                // With colorant index 0 nothing is read; the color is guessed from keywords in the
                // description, including English, Spanish and Portuguese spellings, checked in the
                // order black, cyan, magenta, yellow. An unmatched description becomes "NoApply".
                if (supplyTemp.ColorantIndex == 0)
                {
                    if (supplyTemp.Description.ToLower().IndexOf("black") > -1 || supplyTemp.Description.ToLower().Contains("negro") || supplyTemp.Description.ToLower().Contains("preto"))
                    {
                        supplyTemp.ColorantValue = "black";
                    }
                    else if (supplyTemp.Description.ToLower().IndexOf("cyan") > -1 || supplyTemp.Description.ToLower().Contains("ciano"))
                    {
                        supplyTemp.ColorantValue = "cyan";
                    }
                    else if (supplyTemp.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supplyTemp.ColorantValue = "magenta";
                    }
                    else if (supplyTemp.Description.ToLower().IndexOf("yellow") > -1 || supplyTemp.Description.ToLower().Contains("amarillo") || supplyTemp.Description.ToLower().Contains("amarelo"))
                    {
                        supplyTemp.ColorantValue = "yellow";
                    }
                    else
                    {
                        supplyTemp.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    // Otherwise the colorant name is read by its index and normalized with the
                    // same keywords. If the read fails, the exception is swallowed and
                    // ColorantValue is left as it was.
                    try
                    {
                        supplyTemp.ColorantValue = SnmpHelper.GetResponse(sColorValue + supplyTemp.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
                        if (supplyTemp.ColorantValue.ToLower().IndexOf("black") > -1 || supplyTemp.ColorantValue.ToLower().Contains("negro") || supplyTemp.ColorantValue.ToLower().Contains("preto"))
                        {
                            supplyTemp.ColorantValue = "black";
                        }
                        else if (supplyTemp.ColorantValue.ToLower().IndexOf("cyan") > -1 || supplyTemp.ColorantValue.ToLower().Contains("ciano"))
                        {
                            supplyTemp.ColorantValue = "cyan";
                        }
                        else if (supplyTemp.ColorantValue.ToLower().IndexOf("magenta") > -1)
                        {
                            supplyTemp.ColorantValue = "magenta";
                        }
                        else if (supplyTemp.ColorantValue.ToLower().IndexOf("yellow") > -1 || supplyTemp.ColorantValue.ToLower().Contains("amarillo") || supplyTemp.ColorantValue.ToLower().Contains("amarelo"))
                        {
                            supplyTemp.ColorantValue = "yellow";
                        }
                        else
                        {
                            supplyTemp.ColorantValue = "NoApply";
                        }
                    }
                    catch
                    {
                    }
                }
            }

            string sCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string sLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string sType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string sUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int j = 0; j < _printerDevice.SuppliesList.Count; ++j)
            {
                Supply supplyTemp = _printerDevice.SuppliesList[j];
                supplyTemp.MaxCapacity = SnmpHelper.GetResponseInt32(sCapacity + Convert.ToString(j + 1), _printerDevice);
                _trace.Write("Supply MaxCapacity: " + supplyTemp.MaxCapacity);

                // Type is cast straight from the device's integer, so SupplyType values must line
                // up with the codes the device returns.
                supplyTemp.Type = (SupplyType)SnmpHelper.GetResponseInt32(sType + Convert.ToString(j + 1), _printerDevice);
                supplyTemp.Level = SnmpHelper.GetResponseInt32(sLevel + Convert.ToString(j + 1), _printerDevice);
                supplyTemp.Unit = SnmpHelper.GetResponseInt32(sUnit + Convert.ToString(j + 1), _printerDevice);
            }

            // Each supply is post-processed in this order: unit scaling, part-number parsing,
            // capacity override by part number, then status calculation. The override runs after
            // scaling, so a recognized part number replaces whatever capacity the scaling
            // produced.
            foreach (var item in _printerDevice.SuppliesList)
            {
                // For unit 13, both values are multiplied by 2.5 and rounded, e.g. MaxCapacity 400
                // becomes 1000. A conversion failure leaves that one value unchanged.
                if (item.Unit == 13)
                {
                    try
                    {
                        Double dCV = Convert.ToDouble(item.MaxCapacity) * 2.5;
                        item.MaxCapacity = Convert.ToInt32(dCV);
                    }
                    catch
                    {

                    }

                    try
                    {
                        Double dLV = Convert.ToDouble(item.Level) * 2.5;
                        item.Level = Convert.ToInt32(dLV);
                    }
                    catch
                    {

                    }
                }
                else if (item.Unit == 15)
                {
                    // For unit 15 with positive capacity, capacity is multiplied by 4 for black
                    // and by 7 for cyan, yellow or magenta, matched against the description in
                    // that order. Level is then taken as a percentage of the new capacity, e.g. a
                    // black supply with capacity 500 and level 50 becomes 2000 and 1000. A
                    // description matching no color keeps the values as read.
                    if (item.MaxCapacity > 0)
                    {
                        if (item.Description.ToLower().IndexOf("black") > -1)
                        {
                            item.MaxCapacity *= 4;
                            item.Level = (item.Level * item.MaxCapacity) / 100;
                        }
                        else if (item.Description.ToLower().IndexOf("cyan") > -1)
                        {
                            item.MaxCapacity *= 7;
                            item.Level = (item.Level * item.MaxCapacity) / 100;
                        }
                        else if (item.Description.ToLower().IndexOf("yellow") > -1)
                        {
                            item.MaxCapacity *= 7;
                            item.Level = (item.Level * item.MaxCapacity) / 100;
                        }
                        else if (item.Description.ToLower().IndexOf("magenta") > -1)
                        {
                            item.MaxCapacity *= 7;
                            item.Level = (item.Level * item.MaxCapacity) / 100;
                        }
                    }
                }
                else if (item.Unit == 18)
                {
                    // For unit 18, both values are divided by 2612.464 and rounded by
                    // Convert.ToInt32, e.g. 52249 gives 20.
                    Double parser = Convert.ToDouble(item.MaxCapacity) / Convert.ToDouble(2612.464);
                    item.MaxCapacity = Convert.ToInt32(parser);

                    parser = Convert.ToDouble(item.Level) / Convert.ToDouble(2612.464);
                    item.Level = Convert.ToInt32(parser);
                }
                else if (item.Unit == 19)
                {
                    // For unit 19, capacity is set to -2; these supplies later take Level directly
                    // as StatusRemain instead of going through CalcStatusSupply.
                    item.MaxCapacity = -2;
                }
                try
                {
                    // The part number is the last space-separated word of the description, e.g.
                    // "Black Cartridge CE255X" gives "CE255X". A description with no space makes
                    // idx -1, Substring throws and PartNumber becomes empty. A word longer than 8
                    // characters is rejected and also leaves PartNumber empty.
                    var idx = item.Description.LastIndexOf(" ");
                    var l = item.Description.Length - idx;

                    string result = item.Description.Substring(idx, l).Trim();
                    _trace.Write("PartNumber : " + result);

                    if (result.Length <= 8)
                    {
                        item.PartNumber = result.Trim();
                        _trace.Write("Adicionou o PartNumber : " + result);
                    }
                    else
                    {
                        _trace.Write("Não adicionou o PartNumber : " + result);
                        item.PartNumber = "";
                    }
                }
                catch
                {
                    item.PartNumber = "";
                }

                if (item.PartNumber.Length > 0)
                {
                    // A known part number, compared in lower case, replaces MaxCapacity with a
                    // fixed value; an unknown one keeps the capacity computed above.
                    switch (item.PartNumber.ToLower())
                    {
                        case "c4127x": item.MaxCapacity = 10000; break;
                        case "q1338a": item.MaxCapacity = 12000; break;
                        case "c8061x": item.MaxCapacity = 10000; break;
                        case "c8061a": item.MaxCapacity = 6000; break;
                        case "c7115a": item.MaxCapacity = 2500; break;
                        case "q2612a": item.MaxCapacity = 2000; break;
                        case "c4092a": item.MaxCapacity = 2500; break;
                        case "q2624a": item.MaxCapacity = 2500; break;
                        case "q5949a": item.MaxCapacity = 2500; break;
                        case "c7115x": item.MaxCapacity = 3500; break;
                        case "q2613a": item.MaxCapacity = 2500; break;
                        case "q2613x": item.MaxCapacity = 4000; break;
                        case "q5949x": item.MaxCapacity = 6000; break;
                        case "q7553a": item.MaxCapacity = 3000; break;
                        case "q7553x": item.MaxCapacity = 7000; break;
                        case "c4096a": item.MaxCapacity = 5000; break;
                        case "q2610a": item.MaxCapacity = 6000; break;
                        case "q6511a": item.MaxCapacity = 6000; break;
                        case "q6511x": item.MaxCapacity = 12000; break;
                        case "q7551a": item.MaxCapacity = 6500; break;
                        case "q7551x": item.MaxCapacity = 13000; break;
                        case "c3906a": item.MaxCapacity = 2500; break;
                        case "ce255a": item.MaxCapacity = 6000; break;
                        case "ce255x": item.MaxCapacity = 12000; break;
                        case "cc530a": item.MaxCapacity = 3500; break;
                        case "cc531a": item.MaxCapacity = 2800; break;
                        case "cc532a": item.MaxCapacity = 2800; break;
                        case "cc533a": item.MaxCapacity = 2800; break;
                        case "ce505a": item.MaxCapacity = 2300; break;
                        case "ce505x": item.MaxCapacity = 6500; break;
                    }
                }

                // Unit 19 copies Level into StatusRemain. Every other unit lets CalcStatusSupply
                // derive it from the capacity and level, which are final at this point.
                if (item.Unit == 19)
                {
                    item.StatusRemain = item.Level;
                }
                else
                {
                    item.CalcStatusSupply();
                }
            }

            // Serial numbers use the same position-plus-one numbering as the other passes.
            for (int j = 0; j < _printerDevice.SuppliesList.Count; ++j)
            {
                _printerDevice.SuppliesList[j].SerialNumber = GetSerialNumberFromSupply(j + 1);
            }

            // Maps four device-reported types onto other categories. None of the target types is
            // itself a source, so each supply changes at most once.
            foreach (var item in _printerDevice.SuppliesList)
            {
                if (item.Type == SupplyType.InkPotContainer)
                    item.Type = SupplyType.Ink;

                if (item.Type == SupplyType.Stapler)
                    item.Type = SupplyType.MaintenanceKit;

                if (item.Type == SupplyType.Toner)
                    item.Type = SupplyType.PrintCartridges;

                if (item.Type == SupplyType.TonnerCleaner)
                    item.Type = SupplyType.BlackPrintCartridge;
            }
        }

        /// <summary>
        /// Returns the response text without its first two characters, or an empty string if the
        /// read or the Substring throws.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID + ".0", _printerDevice).ToString().Substring(2);
            }
            catch
            {
                return "";
            }
        }
    }
}
