/*
 * Reads counters and supplies from a printer over SNMP and stores them on the PrinterDevice given
 * to the constructor, which every method reads and writes through _printerDevice. LoadCountersList
 * runs in a fixed order. It reads three device tables, merges counters that share a type, adds the
 * faxes-sent total and LexmarkScan's counters, then removes four counter types, so reordering
 * these steps changes what survives. LoadSuppliesList walks the supply table with get-next and
 * turns each row into a Supply, using the private helpers to map its type and colorant. Duplex and
 * fax support are set to fixed values instead of being queried.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Model-specific reader. _printerDevice and OIDGeneral are not declared here and come from the
    /// LexmarkStatistics hierarchy.
    /// </summary>
    internal class LexmarkMX711 : LexmarkStatistics
    {
        #region constructors

        /// <summary>
        /// Only stores the device. The load methods dereference _printerDevice, so it must not be
        /// null when they run.
        /// </summary>
        public LexmarkMX711(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion
        #region methods

        /// <summary>
        /// Builds counters in phases: page counts by job type, counts per paper size, a merge by
        /// type, the faxes-sent total, scan counters, and then a pruning pass.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counterPrintPages = new Counter(CounterType.PrintedPages);
            Counter counterCopyPages = new Counter(CounterType.CopyPages);
            Counter counterFaxPages = new Counter(CounterType.FaxPages);
            Counter counterPrintedOfCopies = new Counter(CounterType.PrintsOfCopies);
            Counter totalOfPapersPickedCounter = new Counter(CounterType.TotalPapersPicked);

            // Read before the loop because the TotalSafe case subtracts its value from this total.
            totalOfPapersPickedCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            // Walks rows 1 to 99 of one table. The same index i reads the row's type (OID ending
            // .2.1.i), unit (.3.1.i) and value (.4.1.i).
            for (int i = 1; i < 100; i++)
            {
                string countTypeStr = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.2.1.1.2.1." + i, _printerDevice).ToString();
                int countTypeInt = 0;

                //Validation made to prevent invalid OIDs
                if (!int.TryParse(countTypeStr, out countTypeInt))
                {
                    // Stops at the first row whose type reply is not an integer. If row 7 fails,
                    // rows 8 to 99 are never read.
                    break;
                }

                // Each count type only counts when its unit matches. Print, copy and fax rows need
                // sides, and total safe needs sheets, so the same type reported in another unit
                // is skipped.
                int paperUnit = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.3.1." + i, _printerDevice);

                // Types with no case here, such as the totals 16, 32 and 48, fall to default and
                // are ignored. Totals are rebuilt from their mono and color parts after the loop.
                switch (countTypeInt)
                {
                    case (int)PaperGeneralCountType.TotalSafe:
                        if (paperUnit == (int)PaperGeneralCountUnits.Sheets)
                        {
                            int minusSafeValue = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i, _printerDevice);
                            if (minusSafeValue > 0)
                            {
                                // Prints of copies is the picked sheets minus the safe sheets,
                                // doubled. With 5000 picked and 4200 safe it is (5000 - 4200) * 2
                                // = 1600.
                                counterPrintedOfCopies.Total = (totalOfPapersPickedCounter.Total - minusSafeValue) * 2;
                            }
                            else
                            {
                                // A safe count of zero or less gives 0 instead of the doubled
                                // picked total. With no TotalSafe row in sheets, Total stays as
                                // the Counter constructor left it.
                                counterPrintedOfCopies.Total = 0;
                            }
                        }
                        break;
                    case (int)PaperGeneralCountType.PrintMono:
                        if (paperUnit == (int)PaperGeneralCountUnits.Sides)
                        {
                            // Mono uses += because the BlankPrint row also adds to it. With
                            // PrintMono 1000 and BlankPrint 20, Mono ends at 1020.
                            counterPrintPages.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i, _printerDevice);
                        }
                        break;
                    case (int)PaperGeneralCountType.PrintColor:
                        if (paperUnit == (int)PaperGeneralCountUnits.Sides)
                        {
                            // Color is assigned, not added, so a later PrintColor row in sides
                            // replaces an earlier one.
                            counterPrintPages.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i, _printerDevice);
                        }
                        break;
                    case (int)PaperGeneralCountType.CopyMono:
                        if (paperUnit == (int)PaperGeneralCountUnits.Sides)
                        {
                            // Copy and fax rows follow the same pattern: mono values add up with
                            // their blank rows, and color values are assigned.
                            counterCopyPages.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i, _printerDevice);
                        }
                        break;
                    case (int)PaperGeneralCountType.CopyColor:
                        if (paperUnit == (int)PaperGeneralCountUnits.Sides)
                        {
                            counterCopyPages.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i, _printerDevice);
                        }
                        break;
                    case (int)PaperGeneralCountType.FaxMono:
                        if (paperUnit == (int)PaperGeneralCountUnits.Sides)
                        {
                            counterFaxPages.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i, _printerDevice);
                        }
                        break;
                    case (int)PaperGeneralCountType.FaxColor:
                        if (paperUnit == (int)PaperGeneralCountUnits.Sides)
                        {
                            counterFaxPages.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i, _printerDevice);
                        }
                        break;
                    case (int)PaperGeneralCountType.BlankPrint:
                        if (paperUnit == (int)PaperGeneralCountUnits.Sides)
                        {
                            // Blank print sides are counted as mono print pages. BlankCopy and
                            // BlankFax feed copy and fax mono in the same way.
                            counterPrintPages.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i, _printerDevice);
                        }
                        break;
                    case (int)PaperGeneralCountType.BlankCopy:
                        if (paperUnit == (int)PaperGeneralCountUnits.Sides)
                        {
                            counterCopyPages.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i, _printerDevice);
                        }
                        break;
                    case (int)PaperGeneralCountType.BlankFax:
                        if (paperUnit == (int)PaperGeneralCountUnits.Sides)
                        {
                            counterFaxPages.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i, _printerDevice);
                        }
                        break;
                    default:
                        break;
                }
			}

            // Each total is the sum of its parts. Mono 1020 plus Color 300 gives 1320.
            counterPrintPages.Total = counterPrintPages.Mono + counterPrintPages.Color;
            counterCopyPages.Total = counterCopyPages.Mono + counterCopyPages.Color;
            counterFaxPages.Total = counterFaxPages.Mono + counterFaxPages.Color;

            // These are added before the size loop and the merge below, so they take part in that
            // merge.
            Statistic.AddCounter(_printerDevice, counterPrintPages);
            Statistic.AddCounter(_printerDevice, counterCopyPages);
            Statistic.AddCounter(_printerDevice, counterFaxPages);
            Statistic.AddCounter(_printerDevice, counterPrintedOfCopies);
            Statistic.AddCounter(_printerDevice, totalOfPapersPickedCounter);


            int countTypeGeneralInt;
            // Size table, rows 1 to 199. Unlike the first loop, a non-integer row is skipped and
            // the loop goes on.
            for (int i = 1; i < 200; i++)
            {
                countTypeGeneralInt = 0;
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.2.2.1.2.1." + i, _printerDevice).ToString(), out countTypeGeneralInt))
                {
                    // The row's ID picks the counter type. Several IDs map to the same type, and
                    // unknown IDs map to NumberA4, so one type can appear more than once.
                    Counter counterGeneral = new Counter((CounterType) GetCounterTypeFromIDLexmark(countTypeGeneralInt));
                    counterGeneral.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.6.1." + i, _printerDevice);
                    // Color is read only for color devices. Otherwise it keeps its constructor
                    // value, which the total below then adds.
                    if (_printerDevice.IsColor)
                    {
                        counterGeneral.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.7.1." + i, _printerDevice);
                    }
                    counterGeneral.Total = counterGeneral.Mono + counterGeneral.Color;
                    Statistic.AddCounter(_printerDevice, counterGeneral);
                }
            }


            //Critério de adição
            List<Counter> lstCountersTemp = new List<Counter>();
            // Merge step. For each counter it sums every counter of the same type, itself
            // included. Two Letter counters with Mono 100 and 50 each produce a Letter sum with
            // Mono 150.
            foreach (Counter counter01 in _printerDevice.CountersList)
            {
                Counter counter2 = new Counter();
                foreach (Counter counter02 in _printerDevice.CountersList)
                {
                    if (counter01.Type == counter02.Type)
                    {
                        // Type is set only inside the match, but each counter matches itself, so
                        // every sum gets a type.
                        counter2.Type = counter01.Type;
                        counter2.Mono = counter2.Mono + counter02.Mono;
                        counter2.Color = counter2.Color + counter02.Color;
                        counter2.Total = counter2.Total + counter02.Total;
                    }
                }
                lstCountersTemp.Add(counter2);
            }
            // Replaces the list and keeps only the first sum per type, so each type appears once,
            // in order of first appearance.
            _printerDevice.CountersList = new List<Counter>();
            foreach (Counter counter01 in lstCountersTemp)
            {
                if (!_printerDevice.CountersList.Exists(e => e.Type == counter01.Type))
                {
                    _printerDevice.CountersList.Add(counter01);
                }
            }

            // Created after the merge, so this counter and the scan counters below are not merged.
            Counter counterTotalFaxesSent = new Counter(CounterType.TotalFaxesSent);
            // Searches rows 1 to 29 for the FaxesSent type and stops at the first match. If no row
            // matches, the counter is still added with its constructor Total.
            for (int i = 1; i < 30; i++)
            {
                countTypeGeneralInt = 0;
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.1.1.1.2.1." + i, _printerDevice).ToString(), out countTypeGeneralInt))
                {
                    if (countTypeGeneralInt == (int)GeneralCountersType.FaxesSent)
                    {
                        counterTotalFaxesSent.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.1.1.1.4.1." + i, _printerDevice);
                        break;
                    }
                }
            }
            Statistic.AddCounter(_printerDevice, counterTotalFaxesSent);

            // Runs against the same device before the pruning pass, so any of the four types below
            // that exist by then are removed.
            LexmarkScan lexmarkScan = new LexmarkScan(_printerDevice);
            lexmarkScan.LoadCountersList();

            // Iterates over a copy because removing from a List while enumerating it throws
            // InvalidOperationException.
            List<Counter> lstCountersTemp2 = new List<Counter>(_printerDevice.CountersList);

            foreach (Counter counter in lstCountersTemp2)
            {
                // Removes every counter of these four types. Each duplicate appears in the copy,
                // so each one is removed.
                if (counter.Type == CounterType.CopyPages_Autodocflatbed
                    || counter.Type == CounterType.FaxPages_Autodocflatbed
                    || counter.Type == CounterType.ScanPages_Autodocflatbed
                    || counter.Type == CounterType.NewPrintedPages)
                {
                    _printerDevice.CountersList.Remove(counter);
                }
            }
        }

        /// <summary>
        /// Rebuilds the supply list from scratch on each call, discarding earlier entries.
        /// </summary>
        public override void LoadSuppliesList()
        {
            _printerDevice.SuppliesList = new List<Supply>();
            // Starts at the column OID with no row index, so the first get-next lands on the first
            // row of that column.
            string nextOIDSupply = ".1.3.6.1.4.1.641.6.4.4.1.1.5.1";
            while (true)
            {
                Supply supply = new Supply();
                // GetNextResponse moves nextOIDSupply forward by ref. Description is read before
                // the check, so the value from an OID outside the column is dropped along with
                // this Supply.
                supply.Description = SnmpHelper.GetNextResponse(ref nextOIDSupply, _printerDevice).ToString();
                // The walk ends once the returned OID no longer contains the column prefix with
                // its trailing dot.
                if (!nextOIDSupply.Contains("1.3.6.1.4.1.641.6.4.4.1.1.5.1."))
                {
                    break;
                }
                else
                {
                    #region ClientControlID
                    // The row index is the last OID segment. For an OID ending .5.1.3 it is 3. A
                    // non-numeric segment makes Convert.ToInt32 throw.
                    int IndexSupply = Convert.ToInt32(nextOIDSupply.Substring(nextOIDSupply.LastIndexOf(".") + 1));
                    supply.ClientControlID = IndexSupply.ToString();
                    #endregion

                    #region Type
                    // Every other field is read from its own column with the same row index.
                    supply.Type = ConvertSupplyType(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.3.1." + IndexSupply.ToString(), _printerDevice));
                    #endregion


                    #region ColorantValue
                    supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.4.1." + IndexSupply.ToString(), _printerDevice).ToString());
                    #endregion


                    #region SerialNumber
                    supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1." + IndexSupply.ToString(), _printerDevice).ToString();
                    #endregion


                    #region MaxCapacity                    
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.14.1." + IndexSupply.ToString(), _printerDevice);
                    #endregion


                    #region Level                    
                    supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.4.1.1.16.1." + IndexSupply.ToString(), _printerDevice);
                    #endregion
					// Runs after MaxCapacity and Level are set and before the serial is
					// normalised.
					supply.CalcStatusSupply();

                    // A serial of "0" is stored as empty.
                    if (supply.SerialNumber.Equals("0"))
                    {
                        supply.SerialNumber = "";
                    }

                    _printerDevice.SuppliesList.Add(supply);
                }
            }
            // Runs after all rows are read and overrides the device-reported type by description.
            // The adf/roller check comes second, so "maintenance roller" ends as Roll.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if ((supply.Description.ToLower().Contains("maintenance") || supply.Description.ToLower().Contains("manutenção")))
                {
                    supply.Type = SupplyType.FixingAssembly;
                }

                if ((supply.Description.ToLower().Contains("adf") || supply.Description.ToLower().Contains("roller")))
                {
                    supply.Type = SupplyType.Roll;
                }
            }
        }
        
        /// <summary>
        /// Always reports duplex without querying the device.
        /// </summary>
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Always reports no fax, although LoadCountersList still reads fax counters.
        /// </summary>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        /// <summary>
        /// Matches names case-insensitively and returns the first color found, checking in the
        /// order below. "Toner Amarelo" gives Yellow, and a text with both "black" and "cyan" gives
        /// Black. Unmatched text gives "NoApply".
        /// </summary>
        private string GetColorantValue(string lexColorValue)
        {
            if (lexColorValue.ToLower().IndexOf("black") > -1 ||
                lexColorValue.ToLower().Contains("negro")     ||
                lexColorValue.ToLower().Contains("preto"))
            {
                return "Black";
            }
            else if (lexColorValue.ToLower().IndexOf("cyan") > -1 ||
                lexColorValue.ToLower().Contains("ciano"))
            {
                return "Cyan";
            }
            else if (lexColorValue.ToLower().IndexOf("magenta") > -1)
            {
                return "Magenta";
            }
            else if (lexColorValue.ToLower().IndexOf("yellow") > -1                 ||
                     lexColorValue.ToLower().Contains("amarillo")                   ||
                     lexColorValue.ToLower().Contains("amarelo"))
            {
                return "Yellow";
            }
            else if (lexColorValue.ToLower().IndexOf("white") > -1)
            {
                return "White";
            }
            else if (lexColorValue.ToLower().IndexOf("red") > -1)
            {
                return "Red";
            }
            else if (lexColorValue.ToLower().IndexOf("green") > -1)
            {
                return "Green";
            }
            else if (lexColorValue.ToLower().IndexOf("blue") > -1)
            {
                return "Blue";
            }
            else
            {
                return "NoApply";
            }
        }

        /// <summary>
        /// Maps the device's numeric supply type. IDs 2, 5 and 12 all give WasteToner, and any
        /// unlisted ID, such as 13, gives TonerCartridge.
        /// </summary>
        private SupplyType ConvertSupplyType(int lexmarkSupplyTypeID)
        {
            switch (lexmarkSupplyTypeID)
            {
                case 1:                 
                    return SupplyType.TonerCartridge;
                case 2:
                    return SupplyType.WasteToner;
                case 3:
                    return SupplyType.PhotoDrum;
                case 4:
                    return SupplyType.PhotoConductor;
                case 5:
                    return SupplyType.WasteToner;
                case 6:
                    return SupplyType.developUnit;
                case 7:
                    return SupplyType.Other;
                case 8:
                    return SupplyType.Toner;
                case 9:
                    return SupplyType.Transfer;
                case 10:
                    return SupplyType.Ink;
                case 11:
                    return SupplyType.Maintenance;
                case 12:
                    return SupplyType.WasteToner;
                default:
                    return SupplyType.TonerCartridge;
            }
        }

        /// <summary>
        /// Type IDs of the general-counter table. Only FaxesSent is compared in this class.
        /// </summary>
        private enum GeneralCountersType
        {
            PorCount = 1,
            SleepCount = 2,
            HibernateCount = 3,
            PrintCalibrateCount = 4,            
            PowerOnTime = 32,
            PowerActiveTime = 33,
            PowerIdleTime = 34,
            PowerSleepTime = 35,
            PowerHibernateTime = 36,
            PowerOffTime = 37,
            WarmUpTotalTime = 38,
            LifeTimeBlackCoverage = 64,
            LifeTimeCyanCoverage = 65,
            LifeTimeYellowCoverage = 66,
            LifeTimeMagentaCoverage = 67,
            FaxesSent = 96,
            PaperJams = 97,
            ScannerJams = 98,
            LoadPaperPrompts = 99,
            ChangePaperPrompts = 100,
            CoverOpens = 101,
            UsbInsertions = 128
		}

        /// <summary>
        /// Values of the type column in the first table of LoadCountersList. Only the types with
        /// switch cases there are used.
        /// </summary>
        private enum PaperGeneralCountType
        {
            TotalPicked = 1,
            TotalSafe = 2,
            TotalMonoSafe = 3,
            TotalColorSafe = 4,
            PrintNHold = 5,
            UsbDirect = 6,
            PrintTotal = 16,
            PrintMono = 17,
            PrintColor = 18,
            CopyTotal = 32,
            CopyMono = 33,
            CopyColor = 34,
            FaxTotal = 48,
            FaxMono = 49,
            FaxColor = 50,
            BlankTotal = 64,
            BlankPrint = 65,
            BlankCopy = 66,
            BlankFax = 67,
            PrinterPageCount = 80,
            ModularPageCount = 81
        }

        /// <summary>
        /// Values of the unit column. LoadCountersList checks only Sides and Sheets.
        /// </summary>
        private enum PaperGeneralCountUnits
        {
            Unknown = 1,
            Other = 2,
            Items = 3,
            Sides = 4,
            Sheets = 5,
            Millimeters = 16,
            Centimeters = 17,
            Meters = 18,
            Inches = 19,
            Feet = 19,
            Grams = 21,
            Ounces = 22,
            Nanoseconds = 32,
            Microseconds = 33,
            Miliseconds = 34,
            Seconds = 35,
            Minutes = 36,
            Hours = 37,
            Days = 38,
            Weeks = 39,
            Months = 40,
            Years = 41
        }

        private enum ScanCountType
        {
            CopyADF = 1,
            FaxADF = 2,
            ScanToMailADF = 3,
            ScanToNetAdf = 4,
            ScanToLocalHost = 5,
            CopyFlatbed = 257,
            FaxFlatbed = 258,
            ScanToMailFlatbed = 259,
            ScanToNetFlatbed = 260,
            ScanToLocalHostFlatbed = 261,
            CopyDuplex = 769,
            FaxDuplex = 770,
            ScanToMailDuplex = 771,
            ScanToNetDuplex = 772,
            ScanToLocalHostDuplex = 773
        }

        /// <summary>
        /// Maps size-table IDs to counter types many-to-one, for example 64 and 96 both give
        /// Number11x17_Autodoc. Any unlisted ID, such as 5, counts as NumberA4.
        /// </summary>
        private static CounterType GetCounterTypeFromIDLexmark(int lemarkPaperSizeID)
        {
            switch (lemarkPaperSizeID)
            {
                case 3:
                    return CounterType.Number11x17;
                case 4:
                    return CounterType.NumberA3;
                case 8:
                    return CounterType.Letter;
                case 9:
                    return CounterType.Legal;
                case 10:
                    return CounterType.Executive;
                case 11:
                    return CounterType.Statement;
                case 12:
                    return CounterType.Folio;
                case 13:
                    return CounterType.Legal;
                case 14:
                    return CounterType.Number12x18;
                case 15:
                    return CounterType.NumberB5;
                case 16:
                    return CounterType.NumberB0;
                case 17:
                    return CounterType.NumberISOB1;
                case 18:
                    return CounterType.NumberB2;
                case 19:
                    return CounterType.NumberISOB3;
                case 20:
                    return CounterType.NumberISOB4;
                case 64:
                    return CounterType.Number11x17_Autodoc;
                case 65:
                    return CounterType.NumberA3_Autodoc;
                case 66:
                    return CounterType.NumberA4_Autodoc;
                case 67:
                    return CounterType.Letter_Autodoc;
                case 68:
                    return CounterType.Legal_autodoc;
                case 69:
                    return CounterType.Statement_autodoc;
                case 70:
                    return CounterType.NumberA4_autodoc;
                case 72:
                    return CounterType.Folio_autodoc;
                case 73:
                    return CounterType.Number12x18_autodoc;
                case 74:
                    return CounterType.NumberB5_autodoc;
                case 75:
                    return CounterType.NumberB0_Autodoc;
                case 76:
                    return CounterType.NumberISOB1_autodoc;
                case 77:
                    return CounterType.NumberB2_autodoc;
                case 78:
                    return CounterType.NumberISOB3_autodoc;
                case 80:
                    return CounterType.NumberISOB4_Autodoc;
                case 81:
                    return CounterType.AnyCustomPaperLength;
                case 82:
                    return CounterType.Number100x148_Autodoc;
                case 83:
                    return CounterType.Number148x200_Autodoc;
                case 84:
                    return CounterType.Number100x146_Autodoc;
                case 85:
                    return CounterType.Number100x150_Autodoc;
                case 86:
                    return CounterType.Number130x200_Autodoc;
                case 96:
                    return CounterType.Number11x17_Autodoc;
                case 97:
                    return CounterType.NumberA3_Autodoc;
                case 98:
                    return CounterType.NumberA4_Autodoc;
                case 99:
                    return CounterType.Letter_Autodoc;
                case 100:
                    return CounterType.Legal_autodoc;
                case 101:
                    return CounterType.Statement_autodoc;
                case 102:
                    return CounterType.NumberA4_autodoc;
                case 104:
                    return CounterType.Folio_autodoc;
                case 105:
                    return CounterType.Number12x18_autodoc;
                case 106:
                    return CounterType.NumberB5_autodoc;
                case 107:
                    return CounterType.NumberB0_Autodoc;
                case 108:
                    return CounterType.NumberISOB1_autodoc;
                case 109:
                    return CounterType.NumberB2_autodoc;
                case 110:
                    return CounterType.NumberISOB3_autodoc;
                case 112:
                    return CounterType.NumberISOB4_Autodoc;
                case 113:
                    return CounterType.AnyCustomPaperLength;
                case 114:
                    return CounterType.Number100x148_Autodoc;
                case 115:
                    return CounterType.Number148x200_Autodoc;
                case 116:
                    return CounterType.Number100x146_Autodoc;
                case 117:
                    return CounterType.Number100x150_Autodoc;
                case 118:
                    return CounterType.Number130x200_Autodoc;
                case 136:
                    return CounterType.Folio_autodoc;
                case 137:
                    return CounterType.Number12x18_autodoc;
                case 138:
                    return CounterType.NumberB5_autodoc;
                case 139:
                    return CounterType.NumberB0_Autodoc;
                case 140:
                    return CounterType.NumberISOB1_autodoc;
                case 141:
                    return CounterType.NumberB2_autodoc;
                case 142:
                    return CounterType.NumberISOB3_autodoc;
                default:
                    return CounterType.NumberA4;
            }
        }
        #endregion
    }
}
