/*
 * Reads page, copy, fax, paper-size, scan and supply figures from a multifunction printer over
 * SNMP and stores them on the PrinterDevice given to the constructor. The capability getters mark
 * the device as duplex, color, copier, fax and scanner without asking it anything.
 * LoadCountersList walks several indexed SNMP tables and matches each row's type code against the
 * private enums. It builds Counter objects from the matches, hands them to Statistic.AddCounter
 * and then merges counters of equal type. LoadSuppliesList walks the supply table with get-next
 * requests to fill the device's supply list, and the helpers translate device codes and colorant
 * names into the host's SupplyType, CounterType and color names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Classe criada para refletir as alteraçÃµes na MIB para dispositivos que nÃ£o possuem mediou utilizado para impressÃ£o
    /// </summary>
    public class LexmarkPro5500 : LexmarkStatistics
    {
        /// <summary>
        /// Type codes read from the type column of the general page-count table; LoadCountersList
        /// acts only on TotalPicked, PrintColor, CopyColor, FaxMono and FaxColor and ignores every
        /// other code.
        /// </summary>
        private enum PaperGeneralCountType
        {
            TotalPicked = 0x01,
            TotalSafe = 0x02,
            TotalMonoSafe = 0x03,
            TotalColorSafe = 0x04,
            PrintNHold = 0x05,
            UsbDirect = 0x06,

            PrintTotal = 0x10,
            PrintMono = 0x11,
            PrintColor = 0x12,

            CopyTotal = 0x20,
            CopyMono = 0x21,
            CopyColor = 0x22,

            FaxTotal = 0x30,
            FaxMono = 0x31,
            FaxColor = 0x32,

            BlankTotal = 0x40,
            BlankPrint = 0x41,
            BlankCopy = 0x42,
            BlankFax = 0x43,

            PrinterPageCount = 0x50,
            ModularPageCount = 0x51

        }

        /// <summary>
        /// Unit codes from the same table's unit column; a row is used only when its unit also
        /// matches, Sheets for TotalPicked and Sides for the print, copy and fax rows.
        /// </summary>
        private enum PaperGeneralCountUnits
        {
            Unknown = 0x01,
            Other = 0x02,
            Items = 0x03,
            Sides = 0x04,
            Sheets = 0x05,

            Millimeters = 0x10,
            Centimeters = 0x11,
            Meters = 0x12,
            Inches = 0x13,
            Feet = 0x13,

            Grams = 0x15,
            Ounces = 0x16,

            Nanoseconds = 0x20,
            Microseconds = 0x21,
            Miliseconds = 0x22,
            Seconds = 0x23,
            Minutes = 0x24,
            Hours = 0x25,
            Days = 0x26,
            Weeks = 0x27,
            Months = 0x28,
            Years = 0x29

        }

        /// <summary>
        /// Type codes from the scan-count table. The low byte gives the job kind and the high byte
        /// the source: 0x00 for ADF, 0x01 for flatbed and 0x03 for duplex, so CopyFlatbed is
        /// 0x0101. LoadCountersList sums all three sources of a kind into one counter, and the
        /// mail, network and local host kinds share a single counter.
        /// </summary>
        private enum ScanCountType
        {
            CopyADF = 0x01,
            FaxADF = 0x02,
            ScanToMailADF = 0x03,
            ScanToNetAdf = 0x04,
            ScanToLocalHost = 0x05,

            CopyFlatbed = 0x0101,
            FaxFlatbed = 0x0102,
            ScanToMailFlatbed = 0x0103,
            ScanToNetFlatbed = 0x0104,
            ScanToLocalHostFlatbed = 0x0105,

            CopyDuplex = 0x0301,
            FaxDuplex = 0x0302,
            ScanToMailDuplex = 0x0303,
            ScanToNetDuplex = 0x0304,
            ScanToLocalHostDuplex = 0x0305,
        }

        /// <summary>
        /// Type codes from the general counters table; only FaxesSent is looked up, in the
        /// fax-count loop at the end of LoadCountersList.
        /// </summary>
        private enum GeneralCountersType
        {
            PorCount = 0x01,
            SleepCount = 0x02,
            HibernateCount = 0x03,
            PrintCalibrateCount = 0x04,

            PowerOnTime = 0x20,
            PowerActiveTime = 0x21,
            PowerIdleTime = 0x22,
            PowerSleepTime = 0x23,
            PowerHibernateTime = 0x24,
            PowerOffTime = 0x25,
            WarmUpTotalTime = 0x26,

            LifeTimeBlackCoverage = 0x40,
            LifeTimeCyanCoverage = 0x41,
            LifeTimeYellowCoverage = 0x42,
            LifeTimeMagentaCoverage = 0x43,

            FaxesSent = 0x60,
            PaperJams = 0x61,
            ScannerJams = 0x62,
            LoadPaperPrompts = 0x63,
            ChangePaperPrompts = 0x64,
            CoverOpens = 0x65,

            UsbInsertions = 0x80,
        }

        /// <summary>
        /// Keeps the device in the inherited _printerDevice field; every getter and loader below
        /// reads from and writes to this one object and dereferences it without a null check.
        /// </summary>
        public LexmarkPro5500(PrinterDevice printerDevice)
            : base()
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Pega se a impressora eh duplex
        /// </summary>
        public override void GetIsDuplex()
        {
            // Set unconditionally with no SNMP query, as in the other capability getters below.
            _printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Pega se a impressora eh color
        /// </summary>
        public override void GetIsColor()
        {
            // LoadCountersList reads the color column of the paper-size table only when IsColor is
            // true, so this must run before it for color counts to be collected.
            _printerDevice.IsColor = true;
        }

        /// <summary>
        /// Pega se a impressora eh copiadora
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Pega se a impressora eh fax
        /// </summary>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// Pega se a impressora eh scanner
        /// </summary>
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Pega a lista de contadores
        /// </summary>
        public override void LoadCountersList()
        {
            // Print counter: Color comes from the PrintColor row found in the loop, Mono from a
            // fixed row read after the loop, and Total is their sum.
            Counter pag = new Counter(CounterType.TotalPrintedSheets);

            Counter cop = new Counter(CounterType.Copy); ;
            Counter fax = new Counter(CounterType.Fax);
            // Filled only from a TotalPicked row reported in Sheets; if the table has no such row
            // it keeps the value a new Counter starts with.
            Counter inf = new Counter(CounterType.InformationPage);

            //Variable used to calculate the total quantity of pages printed in Duplex mode.
            Counter generalTotalCount = new Counter(CounterType.Trays);
            // Scalar read through the inherited OIDGeneral; the loop also uses it as the base from
            // which the information-page figure is derived.
            generalTotalCount.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            // Walks rows 1 to 99 of the general count table and stops at the first row whose type
            // column does not parse as an integer, which marks the end of the table.
            for (int i = 1; i < 100; i++)
            {
                string countType = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.2.1.1.2.1." + i.ToString(), _printerDevice).ToString(); ;
                int countTypeInt = 0;
                if (!int.TryParse(countType, out countTypeInt))
                    break;
                
                // Unit column of the same row; it is compared together with the type, so a known
                // type reported in another unit is skipped.
                int countUnit = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.3.1." + i.ToString(), _printerDevice);

                if (countTypeInt == (int)PaperGeneralCountType.TotalPicked && countUnit == (int)PaperGeneralCountUnits.Sheets)
                {
                    int safeCount = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i.ToString(), _printerDevice);
                    
                    // Worked case: a general total of 1000 and a TotalPicked count of 900 give
                    // (1000 - 900) * 2 = 200 information pages. A reading of 0 or less sets 0
                    // rather than doubling the whole general total.
                    if (safeCount > 0) 
                        inf.Total = (generalTotalCount.Total - safeCount) * 2; //Os itens em configuração são desconsiderados
                    else  inf.Total = 0;
                    
                }
                else if (countTypeInt == (int)PaperGeneralCountType.PrintColor && countUnit == (int)PaperGeneralCountUnits.Sides)
                {
                    pag.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i.ToString(), _printerDevice);
                }
                else if (countTypeInt == (int)PaperGeneralCountType.CopyColor && countUnit == (int)PaperGeneralCountUnits.Sides)
                {
                    cop.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i.ToString(), _printerDevice);
                }
                else if (countTypeInt == (int)PaperGeneralCountType.FaxMono && countUnit == (int)PaperGeneralCountUnits.Sides)
                {
                    fax.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i.ToString(), _printerDevice);
                }
                else if (countTypeInt == (int)PaperGeneralCountType.FaxColor && countUnit == (int)PaperGeneralCountUnits.Sides)
                {
                    fax.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i.ToString(), _printerDevice);
                }
            }

            // The Mono values for print, copy and fax come from fixed rows 9, 12 and 15 of the
            // value column, read whatever type codes those rows carry and regardless of the loop
            // above.
            pag.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.9", _printerDevice);
            pag.Total = pag.Mono + pag.Color;

            cop.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.12", _printerDevice);
            cop.Total = cop.Mono + cop.Color;

            fax.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.15", _printerDevice);
            fax.Total = fax.Mono + fax.Color;

            Statistic.AddCounter(_printerDevice, pag);
            Statistic.AddCounter(_printerDevice, cop);
            Statistic.AddCounter(_printerDevice, fax);
            Statistic.AddCounter(_printerDevice, inf);
            Statistic.AddCounter(_printerDevice, generalTotalCount);   //Destinado a ser o total de páginas impressas em modo Duplex

            // Walks rows 1 to 199 of the paper-size table. Unlike the loop above, a non-numeric
            // row is only skipped and does not end the walk, so all 199 rows are queried. Each
            // numeric size code becomes one counter.
            for (int i = 1; i < 200; i++)
            {
                int paperSize = 0;
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.2.2.1.2.1." + i.ToString(), _printerDevice).ToString(), out paperSize))
                {
                    // Several codes map to one type, since every unlisted code becomes
                    // PaperSizeOther and the envelope codes repeat, so this can yield more than
                    // one counter of a type; the merge below combines them.
                    Counter counter = new Counter(GetCounterTypeFromIDLexmark(paperSize));
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.6.1." + i.ToString(), _printerDevice);
                    

                    // Contador colorido eh opcional, depende do modelo
                    if (_printerDevice.IsColor)
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.7.1." + i.ToString(), _printerDevice);

                    counter.Total = counter.Mono + counter.Color;
                    
                    Statistic.AddCounter(_printerDevice, counter);
                }
            }

            //Soma os valores obtidos dos tipos de papel para corrigir impressões em modo Duplex para gráfico Nº de Páginas Impressas   
            List<Counter> newList = new List<Counter>();
            // For each counter, sums Mono, Color and Total of every counter in the list with the
            // same Type into a new Counter, so each entry of a type ends up with the same sums.
            // Example: two Letter counters with Mono 10 and 5 both become Letter with Mono 15.
            foreach (Counter countSum in _printerDevice.CountersList)
            {
                Counter newObject = new Counter();
                foreach (Counter count in _printerDevice.CountersList)
                {
                    if (countSum.Type == count.Type)
                    {
                        newObject.Type = countSum.Type;
                        newObject.Mono += count.Mono;
                        newObject.Color += count.Color;
                        newObject.Total += count.Total;
                    }
                }
                newList.Add(newObject);
            }
            // The list is replaced and only the first summed counter of each type is kept, so each
            // type appears once; counters added after this point are not merged.
            _printerDevice.CountersList = new List<Counter>();
            foreach (Counter counter01 in newList)
            {
                if (!_printerDevice.CountersList.Exists(e => e.Type == counter01.Type))
                {
                    _printerDevice.CountersList.Add(counter01);
                }
            }

            //Scanner counts
            Counter scanFax = new Counter(CounterType.Scan);
            // Copy, fax and the mail, network and local host scan kinds are each totalled across
            // their ADF, flatbed and duplex rows.
            Counter scanCopy = new Counter(CounterType.CopiesCount);
            Counter scanPrint = new Counter(CounterType.PrintsCount);

            // Walks rows 1 to 199 of the scan-count table and adds each row's value column to the
            // counter for its kind; codes outside ScanCountType are ignored. The walk ends at the
            // first non-numeric type.
            for (int i = 1; i < 200; i++)
            {
                int paperSize = 0;
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.3.1.1.2.1." + i.ToString(), _printerDevice).ToString(), out paperSize))
                {
                    if (paperSize == (int)ScanCountType.CopyADF ||
                        paperSize == (int)ScanCountType.CopyDuplex ||
                        paperSize == (int)ScanCountType.CopyFlatbed)
                    {
                        scanCopy.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i.ToString(), _printerDevice);
                    }
                    else if (paperSize == (int)ScanCountType.FaxADF ||
                            paperSize == (int)ScanCountType.FaxDuplex ||
                            paperSize == (int)ScanCountType.FaxFlatbed)
                    {
                        scanFax.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i.ToString(), _printerDevice);
                    }
                    else if (paperSize == (int)ScanCountType.ScanToLocalHost ||
                            paperSize == (int)ScanCountType.ScanToLocalHostDuplex ||
                            paperSize == (int)ScanCountType.ScanToLocalHostFlatbed ||
                            paperSize == (int)ScanCountType.ScanToMailADF ||
                            paperSize == (int)ScanCountType.ScanToMailDuplex ||
                            paperSize == (int)ScanCountType.ScanToMailFlatbed ||
                            paperSize == (int)ScanCountType.ScanToNetAdf ||
                            paperSize == (int)ScanCountType.ScanToNetDuplex ||
                            paperSize == (int)ScanCountType.ScanToNetFlatbed)
                    {
                        scanPrint.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i.ToString(), _printerDevice);
                    }
                }
                else if (i == 1)
                {
                    // Reached only when row 1 is already non-numeric, meaning the table is empty.
                    // Three scalar values are then summed into a ScanCommandsCount counter, and
                    // the copy, fax and scan counters are never added.
                    Counter scanCommands = new Counter(CounterType.ScanCommandsCount);

                    scanCommands.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.11.0", _printerDevice); 
                    scanCommands.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.12.0", _printerDevice); 
                    scanCommands.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.13.0", _printerDevice);

                    Statistic.AddCounter(_printerDevice, scanCommands);
                    break;
                }
                else
                {
                    // Reached at the first non-numeric row after row 1, so the three scan totals
                    // are added once, after all earlier rows have been summed.
                    Statistic.AddCounter(_printerDevice, scanPrint);
                    Statistic.AddCounter(_printerDevice, scanFax);
                    Statistic.AddCounter(_printerDevice, scanCopy);
                    break;
                }
            }

            //FaxCounts
            Counter faxCount = new Counter(CounterType.FaxSent);
            // Searches rows 1 to 29 of the general counters table for the FaxesSent type;
            // non-numeric rows are skipped rather than ending the search. If no row matches,
            // faxCount is still added with the Total a new Counter starts with.
            for (int i = 1; i < 30; i++)
            {
                int paperSize = 0;
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.1.1.1.2.1." + i.ToString(), _printerDevice).ToString(), out paperSize))
                {
                    if (paperSize == (int)GeneralCountersType.FaxesSent)
                    {
                        faxCount.Total =  SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.1.1.1.4.1." + i.ToString(), _printerDevice);
                        break;
                    }
                }
            }
            Statistic.AddCounter(_printerDevice, faxCount);
        }

        /// <summary>
        /// Pega a lista de suprimentos
        /// </summary>
        public override void LoadSuppliesList()
        {
            // A new list is created on each call, so a repeated load replaces the supplies instead
            // of appending to them.
            _printerDevice.SuppliesList = new List<Supply>();

            // Start OID for the get-next walk down the description column; GetNextResponse
            // advances it by ref to the OID actually returned.
            string supplyIndex = ".1.3.6.1.4.1.641.6.4.4.1.1.5.1";
            while (true)
            {
                Supply supplyIn = new Supply();

                supplyIn.Description = SnmpHelper.GetNextResponse(ref supplyIndex, _printerDevice).ToString();
                // The walk ends once the returned OID leaves this column; the trailing dot
                // restricts the match to OIDs under the column itself.
                if (!(supplyIndex.Contains("1.3.6.1.4.1.641.6.4.4.1.1.5.1.")))
                    break;

                // The last OID component is the row index, kept as ClientControlID and used to
                // read this supply's other columns. Example: an OID ending in .3 reads columns 3,
                // 4, 6, 14 and 16 of row 3.
                int currentIndex = Convert.ToInt32(supplyIndex.Substring(supplyIndex.LastIndexOf(".") + 1));
                supplyIn.ClientControlID = currentIndex.ToString();
                supplyIn.Type = ConvertSupplyType(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.3.1." + currentIndex.ToString(), _printerDevice));
                supplyIn.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.4.1." + currentIndex.ToString(), _printerDevice).ToString());
                supplyIn.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1." + currentIndex.ToString(), _printerDevice).ToString();
                supplyIn.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.14.1." + currentIndex.ToString(), _printerDevice);
                supplyIn.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.16.1." + currentIndex.ToString(), _printerDevice);
                // Called only after Level and MaxCapacity are set, so it runs on this row's
                // values.
                supplyIn.CalcStatusSupply();

                // A serial number reported as 0 is stored as an empty string.
                if (supplyIn.SerialNumber.Equals("0"))
                    supplyIn.SerialNumber = "";

                _printerDevice.SuppliesList.Add(supplyIn);
            }
        }

        /// <summary>
        /// Maps a colorant name to a fixed color name using case-insensitive substring tests in the
        /// order shown; the first match wins, so "Black Red" yields Black. Spanish and Portuguese
        /// spellings are also accepted for black, cyan and yellow, and anything unmatched yields
        /// NoApply.
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 ||
                lexColorValue.ToLower().Contains("negro") ||
                lexColorValue.ToLower().Contains("preto"))
                return "Black";
            else if (lexColorValue.ToLower().IndexOf("cyan") > -1 ||
                lexColorValue.ToLower().Contains("ciano"))
                return "Cyan";
            else if (lexColorValue.ToLower().IndexOf("magenta") > -1)
                return "Magenta";
            else if (lexColorValue.ToLower().IndexOf("yellow") > -1 ||
                lexColorValue.ToLower().Contains("amarillo") ||
                lexColorValue.ToLower().Contains("amarelo"))
                return "Yellow";
            else if (lexColorValue.ToLower().IndexOf("white") > -1)
                return "White";
            else if (lexColorValue.ToLower().IndexOf("red") > -1)
                return "Red";
            else if (lexColorValue.ToLower().IndexOf("green") > -1)
                return "Green";
            else if (lexColorValue.ToLower().IndexOf("blue") > -1)
                return "Blue";
            else
                return "NoApply";
        }

        /// <summary>
        /// Translates the supply table's type code to SupplyType. Codes 2, 5 and 12 all give
        /// TonerBottle, and any code outside 1 to 12, such as 0 or 99, falls back to Toner.
        /// </summary>
        private SupplyType ConvertSupplyType(int lexmarkSupplyTypeID)
        {
            switch (lexmarkSupplyTypeID)
            {
                case 1:
                    return SupplyType.Toner;
                case 2:
                    return SupplyType.TonerBottle;
                case 3:
                    return SupplyType.DrumUnitWaste;
                case 4:
                    return SupplyType.ImagingKit;
                case 5:
                    return SupplyType.TonerBottle;
                case 6:
                    return SupplyType.Unknown;
                case 7:
                    return SupplyType.ETCSupply;
                case 8:
                    return SupplyType.ColorTonerCartridge;
                case 9:
                    return SupplyType.AutoTokenCartridge;
                case 10:
                    return SupplyType.ClothTonerWiper;
                case 11:
                    return SupplyType.ColorFuserWiper;
                case 12:
                    return SupplyType.TonerBottle;
                default:
                    return SupplyType.Toner;
            }
        }

        /// <summary>
        /// Translates a paper-size code to a CounterType. Envelope codes come in three ranges (64
        /// to 86, 96 to 118 and 136 to 142) that map to the same envelope types, so 66 and 98 both
        /// give Envelope10. Any unlisted code, such as 1 or 200, gives PaperSizeOther.
        /// </summary>
        private static CounterType GetCounterTypeFromIDLexmark(int lemarkPaperSizeID)
        {
            switch (lemarkPaperSizeID)
            {
                case 3:
                    return CounterType.PaperSizeA3;
                case 4:
                    return CounterType.PaperSizeA4;
                case 8:
                    return CounterType.PaperSize11x17;
                case 9:
                    return CounterType.PaperSizeLetter;
                case 10:
                    return CounterType.PaperSizeLegal;
                case 11:
                    return CounterType.PaperSizeExecutive;
                case 12:
                    return CounterType.PaperSizeStatement;
                case 13:
                    return CounterType.PaperSizeLetter;
                case 14:
                    return CounterType.PaperSize32K;
                case 15:
                    return CounterType.PaperSizeISOC0;
                case 16:
                    return CounterType.PaperSizeISOC1;
                case 17:
                    return CounterType.PaperSizeISOC2;
                case 18:
                    return CounterType.PaperSizeISOC3;
                case 19:
                    return CounterType.PaperSizeISOC4;
                case 20:
                    return CounterType.PaperSizeISOC5;
                case 64:
                    return CounterType.Envelope;
                case 65:
                    return CounterType.Envelope9;
                case 66:
                    return CounterType.Envelope10;
                case 67:
                    return CounterType.Envelope12;
                case 68:
                    return CounterType.Envelope14;
                case 69:
                    return CounterType.Envelope17;
                case 70:
                    return CounterType.Envelope7_75;
                case 72:
                    return CounterType.EnvelopeCOM10;
                case 73:
                    return CounterType.EnvelopeMonarch;
                case 74:
                    return CounterType.EnvelopeB4;
                case 75:
                    return CounterType.EnvelopeB5;
                case 76:
                    return CounterType.EnvelopeC3;
                case 77:
                    return CounterType.EnvelopeC4;
                case 78:
                    return CounterType.EnvelopeC5;
                case 80:
                    return CounterType.EnvelopeC6;
                case 81:
                    return CounterType.EnvelopeC65;
                case 82:
                    return CounterType.EnvelopeDPL;
                case 83:
                    return CounterType.EnvelopeDinC;
                case 84:
                    return CounterType.EnvelopeFLIGHT;
                case 85:
                    return CounterType.Envelope8;
                case 86:
                    return CounterType.Envelope6_75;
                case 96:
                    return CounterType.Envelope;
                case 97:
                    return CounterType.Envelope9;
                case 98:
                    return CounterType.Envelope10;
                case 99:
                    return CounterType.Envelope12;
                case 100:
                    return CounterType.Envelope14;
                case 101:
                    return CounterType.Envelope17;
                case 102:
                    return CounterType.Envelope7_75;
                case 104:
                    return CounterType.EnvelopeCOM10;
                case 105:
                    return CounterType.EnvelopeMonarch;
                case 106:
                    return CounterType.EnvelopeB4;
                case 107:
                    return CounterType.EnvelopeB5;
                case 108:
                    return CounterType.EnvelopeC3;
                case 109:
                    return CounterType.EnvelopeC4;
                case 110:
                    return CounterType.EnvelopeC5;
                case 112:
                    return CounterType.EnvelopeC6;
                case 113:
                    return CounterType.EnvelopeC65;
                case 114:
                    return CounterType.EnvelopeDPL;
                case 115:
                    return CounterType.EnvelopeDinC;
                case 116:
                    return CounterType.EnvelopeFLIGHT;
                case 117:
                    return CounterType.Envelope8;
                case 118:
                    return CounterType.Envelope6_75;
                case 136:
                    return CounterType.EnvelopeCOM10;
                case 137:
                    return CounterType.EnvelopeMonarch;
                case 138:
                    return CounterType.EnvelopeB4;
                case 139:
                    return CounterType.EnvelopeB5;
                case 140:
                    return CounterType.EnvelopeC3;
                case 141:
                    return CounterType.EnvelopeC4;
                case 142:
                    return CounterType.EnvelopeC5;
                default:
                    return CounterType.PaperSizeOther;
            }
        }
    }
}
