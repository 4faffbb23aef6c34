/*
 * Fills a PrinterDevice with the capabilities, firmware text, page counters and supply records of
 * one printer model. It reads SNMP values through SnmpHelper and page counts through
 * HPCountersWebHelper. Every method works on the inherited _printerDevice, so the constructor must
 * set it before anything else runs. LoadCountersList starts from the HPFutureSmartDefault
 * counters, adds A4 and A3 totals summed from the print and copy tables, drops one scanned-pages
 * counter, and then lets HPDuplexEngine add its counters. LoadSuppliesList walks the device's
 * supply indexes upward from 1, then fills each entry in several passes over the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV1.SnmpTypes;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Capabilities are fixed by the overrides below without querying the device: colour and duplex
    /// are on, and fax, scan and copier are off.
    /// </summary>
    class HPColorLaserJetM750 : HPStatistics
    {

        /// <summary>
        /// Created at the start of each LoadSuppliesList call, tagged with the device's
        /// AddressName; only that method writes to it.
        /// </summary>
        private TraceHelper _trace;
        /// <summary>
        /// The parameterless HPStatistics constructor runs first, then the device is stored; every
        /// override reads _printerDevice, so passing null makes later calls fail.
        /// </summary>
        public HPColorLaserJetM750(PrinterDevice printerDevice)
            : base()
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        /// <summary>
        /// Joins two SNMP values with "¬", putting the value at ...3.6.0 first and the one at
        /// ...3.5.0 second. Each reply is turned into text by hexToString and loses its first two
        /// characters. A reply shorter than two characters makes Remove throw, and nothing here
        /// catches that, so the exception reaches the caller.
        /// </summary>
        public override string GetFirmwareVersion()
        {

            return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2)
                + "¬"
                + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2);
        }

        public override void LoadCountersList()
        {
            // The default counters are loaded first, so the A4 and A3 counters are added on top of
            // them and the scanned-pages removal further down sees the whole list.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
            // Both counters start at zero and accumulate across every loop below, print and copy
            // alike, so each ends as the sum of all four section/size reads that match it.
            Counter cPaginasA4 = new Counter(CounterType.Paginas_A4);
            Counter cPaginasA3 = new Counter(CounterType.Paginas_A3);

            // UsePtBrHtml decides which key names are read: "Imprimir"/"Copiar" when true,
            // "Print"/"Copy" otherwise. The summing rules are the same in both branches.
            HPCountersWebHelper _hpCountersWebHelper = new HPCountersWebHelper(_printerDevice);

            if (_hpCountersWebHelper.UsePtBrHtml)
            {
                // Every HPWebCounterType value is read, but only A4 and A4Rotated feed the A4
                // counter and only A3 feeds the A3 counter. The numbers for any other enum value
                // are fetched and then dropped.
                foreach (HPWebCounterType printType in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    // Keys follow UsagePage.ImpressionsByMediaSizeTable.<section>.<enum member
                    // name>.<Total|Monochrome|Color>, with the enum member's name used exactly as
                    // ToString gives it.
                    int total = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimir." + printType.ToString() + ".Total");
                    int mono = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimir." + printType.ToString() + ".Monochrome");
                    int color = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Imprimir." + printType.ToString() + ".Color");

                    // A4 and A4Rotated are summed into one counter. For example, an A4 Total of
                    // 100 and an A4Rotated Total of 20 make the print pass add 120, and the copy
                    // pass then adds its own sums on top.
                    if (printType == HPWebCounterType.A4Rotated || printType == HPWebCounterType.A4)
                    {
                        cPaginasA4.Total += total;
                        cPaginasA4.Mono += mono;
                        cPaginasA4.Color += color;
                    }
                    if (printType == HPWebCounterType.A3)
                    {
                        cPaginasA3.Total += total;
                        cPaginasA3.Mono += mono;
                        cPaginasA3.Color += color;
                    }

                }
                // Copy counts go into the same two counters, so each counter ends as print plus
                // copy for its sizes.
                foreach (HPWebCounterType printType in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    int total = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copiar." + printType.ToString() + ".Total");
                    int mono = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copiar." + printType.ToString() + ".Monochrome");
                    int color = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copiar." + printType.ToString() + ".Color");

                    if (printType == HPWebCounterType.A4Rotated || printType == HPWebCounterType.A4)
                    {
                        cPaginasA4.Total += total;
                        cPaginasA4.Mono += mono;
                        cPaginasA4.Color += color;
                    }
                    if (printType == HPWebCounterType.A3)
                    {
                        cPaginasA3.Total += total;
                        cPaginasA3.Mono += mono;
                        cPaginasA3.Color += color;
                    }

                }
            }
            else
            {
                // Same two passes as above, using the "Print" and "Copy" section names.
                foreach (HPWebCounterType printType in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    int total = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Print." + printType.ToString() + ".Total");
                    int mono = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Print." + printType.ToString() + ".Monochrome");
                    int color = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Print." + printType.ToString() + ".Color");

                    if (printType == HPWebCounterType.A4Rotated || printType == HPWebCounterType.A4)
                    {
                        cPaginasA4.Total += total;
                        cPaginasA4.Mono += mono;
                        cPaginasA4.Color += color;
                    }
                    if (printType == HPWebCounterType.A3)
                    {
                        cPaginasA3.Total += total;
                        cPaginasA3.Mono += mono;
                        cPaginasA3.Color += color;
                    }

                }
                foreach (HPWebCounterType printType in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    int total = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copy." + printType.ToString() + ".Total");
                    int mono = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copy." + printType.ToString() + ".Monochrome");
                    int color = _hpCountersWebHelper.GetCounterValue("UsagePage.ImpressionsByMediaSizeTable.Copy." + printType.ToString() + ".Color");

                    if (printType == HPWebCounterType.A4Rotated || printType == HPWebCounterType.A4)
                    {
                        cPaginasA4.Total += total;
                        cPaginasA4.Mono += mono;
                        cPaginasA4.Color += color;
                    }
                    if (printType == HPWebCounterType.A3)
                    {
                        cPaginasA3.Total += total;
                        cPaginasA3.Mono += mono;
                        cPaginasA3.Color += color;
                    }

                }
            }

            // Added only after all passes, so each counter carries its complete sums.
            Statistic.AddCounter(_printerDevice, cPaginasA4);
            Statistic.AddCounter(_printerDevice, cPaginasA3);

            // Iterates a ToList copy because the live CountersList is changed inside the loop. The
            // break means only the first scanned-pages counter found is removed, and a list
            // without one is left as it is.
            foreach (Counter item in _printerDevice.CountersList.ToList())
            {
                if (item.Type.Equals(CounterType.Total_Paginas_Escaneadas))
                {
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }

            // Runs after the removal, so any counter it adds stays in the list.
            new HPDuplexEngine(_printerDevice).LoadCountersList();
        }


        /// <summary>
        /// Builds the supply list in passes that each rely on the previous one: discovery by
        /// description, colorant, then raw capacity/type/level/unit, then unit scaling, part-number
        /// capacity overrides and status, then serial numbers, then type corrections.
        /// </summary>
        public override void LoadSuppliesList()
        {
            _trace = new TraceHelper("Monitoration", _printerDevice.AddressName);


            // Device supply indexes start at 1, and list position i is later queried as index i +
            // 1.
            int SupplyIndex = 1;

            // Each prefix gets a supply index or colorant index appended to form a full OID.
            string oIDColorant = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            string oIDCCColorant = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            string oIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            do
            {
                Supply newSupply = new Supply();
                try
                {
                    // oIDDescriptionInitial comes from the base class. Whether a description
                    // exists at this index decides whether the scan goes on.
                    object oObject = SnmpHelper.GetResponse(oIDDescriptionInitial + SupplyIndex.ToString(), _printerDevice);
                    // Text replies are used as they are and OctetString replies are converted with
                    // hexToString; both then get the same character replacements.
                    if (oObject is string)
                    {
                        newSupply.Description = ((string)oObject).ToString();
                        newSupply.Description = newSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (oObject is OctetString)
                    {
                        if (oObject as OctetString != null)
                        {
                            newSupply.Description = hexToString(oObject);
                        }

                        newSupply.Description = newSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }

                }
                catch
                {
                    // Any failure, such as asking past the last supply index, ends the scan
                    // instead of failing the method, and supplies already found stay in the list.
                    break;
                }
                // An empty description also ends the scan, so the list holds indexes 1..n, where n
                // is the last index that returned text.
                if (newSupply.Description.Length == 0)
                {
                    break;
                }

                //Trace
                _trace.Write("Supply Description: " + newSupply.Description);

                // Add to list
                Statistic.AddSupply(_printerDevice, newSupply);

                SupplyIndex++;

            } while (true);


            // Position i in the list is taken as device index i + 1, matching the order in which
            // the loop above added supplies.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply newSupply = _printerDevice.SuppliesList[i];
                newSupply.ColorantIndex = SnmpHelper.GetResponseInt32(oIDColorant + System.Convert.ToString(i + 1), _printerDevice);
                // ClientControlID is stored as OID text without a leading dot for index i + 1.
                newSupply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + System.Convert.ToString(i + 1);

            }

            oIDCCColorant = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply newSupply = _printerDevice.SuppliesList[i];
                // With ColorantIndex 0 the colour is taken from the description instead of a
                // query. Checks run in order, so text naming both black and cyan becomes "black".
                if (newSupply.ColorantIndex == 0)
                {
                    // Matches English, Spanish and Portuguese colour words in lower case. For
                    // example, "Cartucho preto" gives "black", and a description with none of the
                    // listed words gives "NoApply".
                    if (newSupply.Description.ToLower().IndexOf("black") > -1 || newSupply.Description.ToLower().Contains("negro") || newSupply.Description.ToLower().Contains("preto"))
                    {
                        newSupply.ColorantValue = "black";
                    }
                    else
                        if (newSupply.Description.ToLower().IndexOf("cyan") > -1 || newSupply.Description.ToLower().Contains("ciano"))
                        {
                            newSupply.ColorantValue = "cyan";
                        }
                        else
                            if (newSupply.Description.ToLower().IndexOf("magenta") > -1)
                            {
                                newSupply.ColorantValue = "magenta";
                            }
                            else
                                if (newSupply.Description.ToLower().IndexOf("yellow") > -1 || newSupply.Description.ToLower().Contains("amarillo") || newSupply.Description.ToLower().Contains("amarelo"))
                                {
                                    newSupply.ColorantValue = "yellow";
                                }
                                else
                                {
                                    newSupply.ColorantValue = "NoApply";
                                }

                }
                else
                {
                    try
                    {

                        // The colorant text read at ColorantIndex is normalised with the same
                        // keyword checks. If the query or the text handling throws, the empty
                        // catch leaves ColorantValue as it was.
                        newSupply.ColorantValue = SnmpHelper.GetResponse(oIDCCColorant + newSupply.ColorantIndex.ToString(), _printerDevice).ToString().Trim();
                        if (newSupply.ColorantValue.ToLower().IndexOf("black") > -1 || newSupply.ColorantValue.ToLower().Contains("negro") || newSupply.ColorantValue.ToLower().Contains("preto"))
                        {
                            newSupply.ColorantValue = "black";
                        }
                        else
                            if (newSupply.ColorantValue.ToLower().IndexOf("cyan") > -1 || newSupply.ColorantValue.ToLower().Contains("ciano"))
                            {
                                newSupply.ColorantValue = "cyan";
                            }
                            else if (newSupply.ColorantValue.ToLower().IndexOf("magenta") > -1)
                            {
                                newSupply.ColorantValue = "magenta";
                            }
                            else if (newSupply.ColorantValue.ToLower().IndexOf("yellow") > -1 || newSupply.ColorantValue.ToLower().Contains("amarillo") || newSupply.ColorantValue.ToLower().Contains("amarelo"))
                            {
                                newSupply.ColorantValue = "yellow";
                            }
                            else
                            {
                                newSupply.ColorantValue = "NoApply";
                            }
                    }
                    catch
                    {
                    }
                }
            }

            oIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            oIDLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            oIDType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            oIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            // Four reads per supply at index i + 1. Type is a plain cast of the returned integer
            // to SupplyType, so a value with no enum member is kept as a bare number.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply newSupply = _printerDevice.SuppliesList[i];
                newSupply.MaxCapacity = SnmpHelper.GetResponseInt32(oIDMaxCapacity + System.Convert.ToString(i + 1), _printerDevice);
                _trace.Write("Supply MaxCapacity: " + newSupply.MaxCapacity);
                newSupply.Type = (SupplyType)SnmpHelper.GetResponseInt32(oIDType + System.Convert.ToString(i + 1), _printerDevice);
                newSupply.Level = SnmpHelper.GetResponseInt32(oIDLevel + System.Convert.ToString(i + 1), _printerDevice);
                newSupply.Unit = SnmpHelper.GetResponseInt32(oIDUnit + System.Convert.ToString(i + 1), _printerDevice);

            }

            foreach (Supply newSupply in _printerDevice.SuppliesList)
            {
                // Unit code 13 scales both values by 2.5, and Convert.ToInt32 rounds halves to
                // even. So a capacity of 400 becomes 1000 and a level of 5 becomes 12 (from 12.5).
                // A failed conversion leaves that value unscaled.
                if (newSupply.Unit == 13)
                {
                    try
                    {
                        double calc = System.Convert.ToDouble(newSupply.MaxCapacity) * 2.5;
                        newSupply.MaxCapacity = System.Convert.ToInt32(calc);
                    }
                    catch { }
                    try
                    {
                        double calc = System.Convert.ToDouble(newSupply.Level) * 2.5;
                        newSupply.Level = System.Convert.ToInt32(calc);
                    }
                    catch { }
                }
                else

                    if (newSupply.Unit == 15 && newSupply.MaxCapacity > 0)
                    {
                        // Unit code 15 with a positive capacity multiplies capacity by 4 for
                        // "black" and by 7 for cyan, yellow or magenta, then treats Level as a
                        // percent of the new capacity. For example, capacity 100 and level 50 on a
                        // black supply give 400 and 200. Integer division truncates, and
                        // descriptions with none of these English words stay unchanged.
                        if (newSupply.Description.ToLower().IndexOf("black") > -1)
                        {
                            newSupply.MaxCapacity = newSupply.MaxCapacity * 4;
                            newSupply.Level = newSupply.Level * newSupply.MaxCapacity / 100;
                        }
                        else
                            if (newSupply.Description.ToLower().IndexOf("cyan") > -1)
                            {
                                newSupply.MaxCapacity = newSupply.MaxCapacity * 7;
                                newSupply.Level = newSupply.Level * newSupply.MaxCapacity / 100;
                            }
                            else
                                if (newSupply.Description.ToLower().IndexOf("yellow") > -1)
                                {
                                    newSupply.MaxCapacity = newSupply.MaxCapacity * 7;
                                    newSupply.Level = newSupply.Level * newSupply.MaxCapacity / 100;
                                }
                                else
                                    if (newSupply.Description.ToLower().IndexOf("magenta") > -1)
                                    {
                                        newSupply.MaxCapacity = newSupply.MaxCapacity * 7;
                                        newSupply.Level = newSupply.Level * newSupply.MaxCapacity / 100;
                                    }

                    }
                    else if (newSupply.Unit == 18)
                    {
                        // Unit code 18 divides both capacity and level by 2612.464 and rounds, so
                        // 2612464 becomes 1000.
                        double unitConversion = System.Convert.ToDouble(newSupply.MaxCapacity) / 2612.464;
                        newSupply.MaxCapacity = System.Convert.ToInt32(unitConversion);

                        unitConversion = System.Convert.ToDouble(newSupply.Level) / 2612.464;
                        newSupply.Level = System.Convert.ToInt32(unitConversion);
                    }
                    else if (newSupply.Unit == 19)
                    {
                        // Unit code 19 sets capacity to -2; the status step below then copies
                        // Level into StatusRemain for this unit instead of calling
                        // CalcStatusSupply.
                        newSupply.MaxCapacity = -2;
                    }

                try
                {
                    // The part number is the last space-separated word of the description, so
                    // "Black Cartridge CE255X" gives "CE255X". With no space, LastIndexOf gives
                    // -1, Substring throws and the catch leaves an empty part number.
                    int buscaInicio = newSupply.Description.LastIndexOf(" ");
                    int buscaLenght = newSupply.Description.Length - buscaInicio;
                    string partNumber = newSupply.Description.Substring(buscaInicio, buscaLenght).Trim();

                    //Trace
                    _trace.Write("PartNumber : " + partNumber);

                    // Only words of up to 8 characters are kept; longer ones leave the part number
                    // empty.
                    if (partNumber.Length <= 8)
                    {
                        newSupply.PartNumber = partNumber.Trim();

                        //Trace
                        _trace.Write("Adicionou o PartNumber : " + partNumber);
                    }
                    else
                    {
                        //Trace
                        _trace.Write("Não adicionou o PartNumber : " + partNumber);
                        newSupply.PartNumber = "";
                    }
                }
                catch
                {
                    newSupply.PartNumber = "";
                }
                if (newSupply.PartNumber.Length > 0)
                {
                    // Matching uses the lower-cased part number, so "CE255X" hits "ce255x" and
                    // sets capacity 12000, replacing any value from the unit scaling above. Part
                    // numbers not listed keep the scaled capacity.
                    switch (newSupply.PartNumber.ToLower())
                    {
                        case "c4127x":
                            newSupply.MaxCapacity = 10000;
                            break;
                        case "q1338a":
                            newSupply.MaxCapacity = 12000;
                            break;
                        case "c8061x": 
                            newSupply.MaxCapacity = 10000;
                            break;
                        case "c8061a":
                           newSupply.MaxCapacity = 6000;
                            break;
                        case "c7115a":
                            newSupply.MaxCapacity = 2500;
                            break;
                        case "q2612a":
                            newSupply.MaxCapacity = 2000;
                            break;
                        case "c4092a":
                           newSupply.MaxCapacity = 2500;
                            break;
                        case "q2624a":
                            newSupply.MaxCapacity = 2500;
                            break;
                        case "q5949a":
                            newSupply.MaxCapacity = 2500;
                            break;
                        case "c7115x":
                            newSupply.MaxCapacity = 3500;
                            break;
                        case "q2613a":
                            newSupply.MaxCapacity = 2500;
                            break;
                        case "q2613x":
                            newSupply.MaxCapacity = 4000;
                            break;
                        case "q5949x":
                            newSupply.MaxCapacity = 6000;
                            break;
                        case "q7553a":
                            newSupply.MaxCapacity = 3000;
                            break;
                        case "q7553x":
                            newSupply.MaxCapacity = 7000;
                            break;
                        case "c4096a":
                            newSupply.MaxCapacity = 5000;
                            break;
                        case "q2610a":
                            newSupply.MaxCapacity = 6000;
                            break;
                        case "q6511a":
                           newSupply.MaxCapacity = 6000;
                            break;
                        case "q6511x":
                           newSupply.MaxCapacity = 12000;
                            break;
                        case "q7551a":
                            newSupply.MaxCapacity = 6500;
                            break;
                        case "q7551x":
                            newSupply.MaxCapacity = 13000;
                            break;
                        case "c3906a":
                            newSupply.MaxCapacity = 2500;
                            break;
                        case "ce255a":
                            newSupply.MaxCapacity = 6000;
                            break;
                        case "ce255x":
                            newSupply.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            newSupply.MaxCapacity = 3500;
                            break;
                        case "cc531a":
                            newSupply.MaxCapacity = 2800;
                            break;
                        case "cc532a":
                            newSupply.MaxCapacity = 2800;
                            break;
                        case "cc533a":
                            newSupply.MaxCapacity = 2800;
                            break;
                        case "ce505a":
                            newSupply.MaxCapacity = 2300;
                            break;
                        case "ce505x":
                            newSupply.MaxCapacity = 6500;
                            break;
                    }


                }

                // Runs after the table, so CalcStatusSupply sees the final MaxCapacity and Level.
                if (newSupply.Unit == 19)
                {
                    newSupply.StatusRemain = newSupply.Level;
                }
                else
                {
                    newSupply.CalcStatusSupply();
                }
            }

            //Serial Number
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                // The supply at list position i is asked for the serial number at device index i +
                // 1.
                _printerDevice.SuppliesList[i].SerialNumber = GetSerialNumberFromSupply(i + 1);
            }

            //Altera tipo de toners sem descrição amigável
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Corrections run in order and later matches win. A supply reported as Other
                // becomes WasteBarrel, but a description containing "unidade de coleta" then makes
                // it WasteCollector.
                if (item.Type == SupplyType.Other)
                {
                    item.Type = SupplyType.WasteBarrel;
                }

                if (item.Description.ToLower().Contains("kit de transf"))
                {
                    item.Type = SupplyType.TransferUnit;
                }

                if (item.Description.ToLower().Contains("kit do fusor"))
                {
                    item.Type = SupplyType.FuserKit;
                }
                if (item.Description.ToLower().Contains("unidade de coleta"))
                {
                    item.Type = SupplyType.WasteCollector;
                }
            }
        }
        /// <summary>
        /// Reads the serial number at the given 1-based supply index and drops the first two
        /// characters of the reply text. A failed query, or a reply shorter than two characters,
        /// yields an empty string.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            string oid = ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0"; //Serial Number
            try
            {
                return SnmpHelper.GetResponse(oid, _printerDevice).ToString().Substring(2);
            }
            catch
            {
                return "";
            }
        }
    }
}
