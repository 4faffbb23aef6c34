/*
 * Collects page, consumable, scan and fax counters for one printer over SNMP and registers them
 * against that device through Statistic.AddCounter. The constructor stores the device, and
 * LoadCountersList then walks several device tables row by row. For each row it reads an ID (and,
 * for pages, a unit) from one column and the value from another column at the same row index. It
 * maps each ID through the private enums or the ID-to-type switch to a Counter. Page and
 * consumable counters are registered first. The device's counter list is then rebuilt with one
 * summed counter per type, and only after that are scan and fax counters added.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System.Collections.Generic;
 
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels {
    class MinoltaBizhub3320 : KonicaStatistics {
        /// <summary>
        /// The device given here is the only target of every SNMP read and every AddCounter call in
        /// LoadCountersList, so it is set before that method can do anything useful.
        /// </summary>
        public MinoltaBizhub3320(PrinterDevice printerDevice) {
            _printerDevice = printerDevice;
        }
 
        /// <summary>
        /// Order matters: the consolidation step in the middle rebuilds the device's CountersList
        /// from the counters present at that moment. Only page and consumable counters are merged
        /// per type; scan and fax counters registered afterwards stay as added.
        /// </summary>
        public override void LoadCountersList() {
            // ---------------------------- //
            //           PAGE COUNTING      //
            // ---------------------------- //
            Counter printCounter     = new Counter(CounterType.CPL);
            Counter copyCounter      = new Counter(CounterType.CPY);
            Counter faxCounter       = new Counter(CounterType.Fax);
            // Filled only from a TotalPicked row measured in Sheets. That row's value is
            // subtracted from the general total and the difference is doubled, e.g. general 5000
            // and row value 3000 give (5000 - 3000) * 2 = 4000. If no such row exists, the counter
            // is registered as constructed.
            Counter printTotalCoutner= new Counter(CounterType.IMP);
            Counter printGeneralCounter = new Counter(CounterType.IMP_GeneralMinolta);

            // Read before the row loop because the TotalPicked branch subtracts its row value from
            // this total.
            printGeneralCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            // Rows 1 to 99 of the page table; the loop ends at the first row whose ID column does
            // not parse as an integer, so a device with fewer rows stops early.
            for (int i = 1; i < 100; ++i) {
                //Service ID
                var paperServiceID = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.2.1.1.2.1." + i.ToString(), _printerDevice).ToString();

                int resultServiceID = 0;
                int resultUnitID;

                if(!int.TryParse(paperServiceID, out resultServiceID))
                    break; //If not exist, so exists no more columns, break from loop

                //Unit of Service
                resultUnitID = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.3.1." + i.ToString(), _printerDevice);

                // Same row index i in the value column; the ID and unit read above decide which
                // counter, if any, this value goes into.
                var counterOid = ".1.3.6.1.4.1.641.6.4.2.1.1.4.1." + i.ToString();

                // For these int-based enums GetHashCode returns the underlying int value, so each
                // test compares the row's numeric ID and unit with the enum constants. A row must
                // match both: ID 17 with unit 4 (Sides) feeds printCounter.Mono, while ID 17 with
                // unit 5 matches no branch and is ignored.
                if (resultServiceID == PaperGeneralCountType.TotalPicked.GetHashCode()
                    && resultUnitID == PaperGeneralCountUnits.Sheets.GetHashCode()) {
                    //Calculate Total Pages Printed:
                    //Pagnation count is allocated on (2) two columns.
                    printTotalCoutner.Total = (printGeneralCounter.Total -
                                               SnmpHelper.GetResponseInt32(counterOid, _printerDevice)) * 2;
                }
                else if (resultServiceID == PaperGeneralCountType.PrintMono.GetHashCode()
                         && resultUnitID == PaperGeneralCountUnits.Sides.GetHashCode()) {
                    // Mono fields use += so several matching rows add up; the PrintMono row and
                    // the BlankPrint row further down both feed printCounter.Mono.
                    printCounter.Mono += SnmpHelper.GetResponseInt32(counterOid, _printerDevice);
                }
                else if (resultServiceID == PaperGeneralCountType.PrintColor.GetHashCode()
                         && resultUnitID == PaperGeneralCountUnits.Sides.GetHashCode()) {
                    // Color fields are assigned rather than added, so if more than one
                    // PrintColor/Sides row appeared, the value of the last one read would be kept.
                    printCounter.Color = SnmpHelper.GetResponseInt32(counterOid, _printerDevice);
                }
                else if (resultServiceID == PaperGeneralCountType.CopyMono.GetHashCode()
                         && resultUnitID == PaperGeneralCountUnits.Sides.GetHashCode()) {
                    // The BlankCopy row below also adds into copyCounter.Mono, so copy mono is the
                    // sum of both rows.
                    copyCounter.Mono += SnmpHelper.GetResponseInt32(counterOid, _printerDevice);
                }
                else if (resultServiceID == PaperGeneralCountType.CopyColor.GetHashCode()
                         && resultUnitID == PaperGeneralCountUnits.Sides.GetHashCode()) {
                    copyCounter.Color = SnmpHelper.GetResponseInt32(counterOid, _printerDevice);
                }
                else if (resultServiceID == PaperGeneralCountType.FaxMono.GetHashCode()
                         && resultUnitID == PaperGeneralCountUnits.Sides.GetHashCode()) {
                    // The BlankFax row below also adds into faxCounter.Mono.
                    faxCounter.Mono += SnmpHelper.GetResponseInt32(counterOid, _printerDevice);
                }
                else if (resultServiceID == PaperGeneralCountType.FaxColor.GetHashCode()
                         && resultUnitID == PaperGeneralCountUnits.Sides.GetHashCode()) {
                    faxCounter.Color = SnmpHelper.GetResponseInt32(counterOid, _printerDevice);
                }
                else if (resultServiceID == PaperGeneralCountType.BlankPrint.GetHashCode()
                         && resultUnitID == PaperGeneralCountUnits.Sides.GetHashCode()) {
                    // Blank print sides count as print mono, e.g. 200 mono sides plus 10 blank
                    // print sides give printCounter.Mono = 210.
                    printCounter.Mono += SnmpHelper.GetResponseInt32(counterOid, _printerDevice);
                }
                else if (resultServiceID == PaperGeneralCountType.BlankCopy.GetHashCode()
                         && resultUnitID == PaperGeneralCountUnits.Sides.GetHashCode()) {
                    copyCounter.Mono += SnmpHelper.GetResponseInt32(counterOid, _printerDevice);
                }
                else if (resultServiceID == PaperGeneralCountType.BlankFax.GetHashCode()
                         && resultUnitID == PaperGeneralCountUnits.Sides.GetHashCode()) {
                    faxCounter.Mono += SnmpHelper.GetResponseInt32(counterOid, _printerDevice);
                }

                } // .. For - for routine
            
            // Totals are derived only after the loop, from Mono plus Color, e.g. Mono 1200 and
            // Color 300 give 1500.
            printCounter.Total  = printCounter.Mono + printCounter.Color;
            copyCounter.Total   = copyCounter.Mono + copyCounter.Color;
            faxCounter.Total    = faxCounter.Mono + faxCounter.Color;



            // Five page counters are registered here, including printGeneralCounter, whose Total
            // holds the raw general value read at the start.
            Statistic.AddCounter(_printerDevice, printCounter);

            Statistic.AddCounter(_printerDevice, copyCounter);

            Statistic.AddCounter(_printerDevice, faxCounter);

            Statistic.AddCounter(_printerDevice, printTotalCoutner);

            Statistic.AddCounter(_printerDevice, printGeneralCounter);
            

            // ---------------------------- //
            //         CARTIDGES COUNTING   //
            // ---------------------------- //
            for (int i = 1; i < 200; ++i) {
                // Rows 1 to 199 of the consumable table; unlike the page loop, a non-numeric ID
                // just skips that row and the loop carries on to row 199.
                int resultIDCartrige = 0;
                
                //Cartridge ID
                var paperIDCartrige = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.2.2.1.2.1." + i.ToString(), _printerDevice).ToString();
                
                //Get ID and compare
                if (int.TryParse(paperIDCartrige, out resultIDCartrige)) {
                    //Create a Countner by ID found
                    Counter printCartriges = new Counter(GetCounterTypeFromIDLexmark(resultIDCartrige));
                    

                    //Total Count of this Consumable
                    printCartriges.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.6.1." + i.ToString(), _printerDevice);
                    // The color column is read only for color devices; on a mono device Color
                    // keeps its constructed value and Total is Mono plus that value.
                    if(_printerDevice.IsColor)//Check if the device is COLOR
                        printCartriges.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.7.1." + i.ToString(), _printerDevice);

                    printCartriges.Total = printCartriges.Mono + printCartriges.Color;

                    //Add this Counter only
                    Statistic.AddCounter(_printerDevice, printCartriges);
                }
            }

            //Consolidate the counters of the same type into a single counter.
            List<Counter> listConsolTemp = new List<Counter>();
            // For each counter, sums Mono, Color and Total of every counter with the same Type,
            // itself included, so duplicates produce identical summed entries. For example, two
            // Black counters with Mono 100 and 50 each yield a Black entry with Mono 150. The work
            // grows with the square of the list length.
            foreach (var consolItem in _printerDevice.CountersList) {
                // Type is set only inside the match, which always happens at least once because
                // consolItem matches itself.
                var raw = new Counter();
                foreach (var item in _printerDevice.CountersList) {
                    if (consolItem.Type == item.Type) {
                        raw.Type = consolItem.Type;
                        raw.Mono += item.Mono;
                        raw.Color += item.Color;
                        raw.Total += item.Total;
                    }
                }

                listConsolTemp.Add(raw);
            }

            // The list is replaced with a new empty one, then the first summed entry of each Type
            // is copied from listConsolTemp. Entries of the same type are identical, so which one
            // is kept does not change the result.
            _printerDevice.CountersList = new List<Counter>();
            //Keep only one counter per type
            foreach (var counter in listConsolTemp) {
                //Check if this type already exists inside of our global counters list
                if (!_printerDevice.CountersList.Exists(e => e.Type == counter.Type))
                    _printerDevice.CountersList.Add(counter); //Missing? - So add it.
            }

            // ---------------------------- //
            //         SCAN COUNTING        //
            // ---------------------------- //
            Counter scanToTrash = new Counter(CounterType.GED);
            // scanToTrash (GED) collects the fax scan rows, this counter collects the copy scan
            // rows, and scanToEmail collects all scan-to-mail, network and local-host rows.
            Counter scanToCopy = new Counter(CounterType.DIG);
            Counter scanToEmail = new Counter(CounterType.ENVIO);

            // Walks up to 199 rows of the scan table and ends at the first row whose ID does not
            // parse; what gets registered depends on the row where that happens.
            for (int i = 1; i < 200; ++i) {
                int resultScanType;
                //Service ID
                var scanType =
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.3.1.1.2.1." + i.ToString(), _printerDevice).ToString();
                // Rows whose ID matches none of the listed ScanCountType values are read but not
                // counted.
                if (int.TryParse(scanType, out resultScanType)) {
                    //Copy
                    if (resultScanType == ScanCountType.CopyADF.GetHashCode()
                        || resultScanType == ScanCountType.CopyDuplex.GetHashCode()
                        || resultScanType == ScanCountType.CopyFlatbed.GetHashCode()) {
                        // Copy rows from ADF, flatbed and duplex all add into one total, e.g. 400
                        // + 100 + 50 = 550.
                        scanToCopy.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i.ToString(), _printerDevice);
                    }
                    //Fax
                    else if (resultScanType == ScanCountType.FaxADF.GetHashCode()
                             || resultScanType == ScanCountType.FaxDuplex.GetHashCode()
                             || resultScanType == ScanCountType.FaxFlatbed.GetHashCode()){
                        scanToTrash.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i.ToString(), _printerDevice);
                    }
                    //Email (MailTo)
                    else if (resultScanType == ScanCountType.ScanToLocalHost.GetHashCode()
                             || resultScanType == ScanCountType.ScanToLocalHostDuplex.GetHashCode()
                             || resultScanType == ScanCountType.ScanToLocalHostFlatbed.GetHashCode()
                             || resultScanType == ScanCountType.ScanToMailADF.GetHashCode()
                             || resultScanType == ScanCountType.ScanToMailDuplex.GetHashCode()
                             || resultScanType == ScanCountType.ScanToMailFlatbed.GetHashCode()
                             || resultScanType == ScanCountType.ScanToNetAdf.GetHashCode()
                             || resultScanType == ScanCountType.ScanToNetDuplex.GetHashCode()
                             || resultScanType == ScanCountType.ScanToNetFlatbed.GetHashCode() ) {
                        scanToEmail.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i.ToString(), _printerDevice);
                    }
                } else {
                    //-----------Move scan total -----------
                    if (i == 1) {
                        // If even row 1 has no numeric ID, a single GED_DIG counter is built from
                        // the sum of three scalar values and registered. The three per-destination
                        // counters are then not registered.
                        Counter scanTotal = new Counter(CounterType.GED_DIG);
                        scanTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.11.0", _printerDevice);
                        scanTotal.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.12.0", _printerDevice);
                        scanTotal.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.13.0", _printerDevice);
                        Statistic.AddCounter(_printerDevice, scanTotal);
                        break;
                    }

                    // Reached when a later row fails to parse; the three per-destination counters
                    // are registered only here. If all 199 rows parse, the loop finishes without
                    // registering any scan counter.
                    Statistic.AddCounter(_printerDevice, scanToEmail);
                    Statistic.AddCounter(_printerDevice, scanToTrash);
                    Statistic.AddCounter(_printerDevice, scanToCopy);

                    break;
                }
            }

            //-----------Fax Sent ------------
            Counter faxSent = new Counter(CounterType.ENVIO_FAX);
            // Searches up to 29 rows of the general counters table for the FaxesSent ID and stops
            // at the first match.
            for (int i = 1; i < 30; ++i) {
                int resultGeneric;
                //Service ID
                var sentFax = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.1.1.1.2.1." + i.ToString(), _printerDevice).ToString();
                //Jobs ID
                if (int.TryParse(sentFax, out resultGeneric)) {
                    // Rows with other IDs or non-numeric IDs are skipped without ending the loop.
                    if (resultGeneric == GeneralCountersType.FaxesSent.GetHashCode()) {
                        faxSent.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.1.1.1.4.1." + i.ToString(), _printerDevice);
                        break;
                    }
                }
            }
            // Registered whether or not a FaxesSent row was found; without a match it keeps the
            // Total it was constructed with.
            Statistic.AddCounter(_printerDevice, faxSent);
        }

        /// <summary>
        /// Maps a consumable-table ID to a CounterType. The 64–86 and 96–118 ranges map to the same
        /// size types, e.g. 67 and 99 both give IMP_SIZE_LETTER_A4, and 136–142 reuse the B5-to-C5
        /// types. IDs 9 and 13 both give Black. Any ID not listed, such as 71 or 79, gives Unknown.
        /// </summary>
        private static CounterType GetCounterTypeFromIDLexmark(int lemarkPaperSizeID) {
            switch (lemarkPaperSizeID) {
                case 3:  return CounterType.IMP_SHEETS ;
                case 4:  return CounterType.IMP_SHEETS_MONO;

                //CARTRIDGE STATUS CODE
                case 8:  return CounterType.Waste;
                case 9:  return CounterType.Black;
                case 10: return CounterType.Cyan;
                case 11: return CounterType.Yellow;
                case 12: return CounterType.Magenta;
                case 13: return CounterType.Black;
                case 14: return CounterType.BlackFilm;
                case 15: return CounterType.FuserKit;
                case 16: return CounterType.TransferKit;
                case 17: return CounterType.MaintenanceKit;
                case 18: return CounterType.DrumCartridge;
                case 19: return CounterType.ImagingUnit;
                case 20: return CounterType.DeveloperUnit;

                //SIZE UNIT LETTER
                case 64: return CounterType.IMP_SIZE_LETTER;
                case 65: return CounterType.IMP_SIZE_LETTER_LEGAL;
                case 66: return CounterType.IMP_SIZE_LETTER_STATEMENT;
                case 67: return CounterType.IMP_SIZE_LETTER_A4;
                case 68: return CounterType.IMP_SIZE_LETTER_A5;
                case 69: return CounterType.IMP_SIZE_LETTER_A6;
                case 70: return CounterType.IMP_SIZE_LETTER_EXECUTIVE;

                case 72: return CounterType.IMP_SIZE_LETTER_B5;
                case 73: return CounterType.IMP_SIZE_LETTER_S_BUSINESS;
                case 74: return CounterType.IMP_SIZE_LETTER_S_PERSONAL;
                case 75: return CounterType.IMP_SIZE_LETTER_S_B6;

                case 76: return CounterType.IMP_SIZE_LETTER_ENVELOPE_C4;
                case 77: return CounterType.IMP_SIZE_LETTER_ENVELOPE_10;
                case 78: return CounterType.IMP_SIZE_LETTER_ENVELOPE_c5;
                case 80: return CounterType.IMP_SIZE_LETTER_ENVELOPE_C6;
                case 81: return CounterType.IMP_SIZE_LETTER_POSTCARD;
                case 82: return CounterType.IMP_SIZE_LETTER_POSTCARD_DOUBLE;
                case 83: return CounterType.IMP_SIZE_LETTER_ENVELOPE_MONARCH;
                case 84: return CounterType.IMP_SIZE_LETTER_ENVELOPE_DL;
                case 85: return CounterType.IMP_SIZE_LETTER_ENVELOPE_C65 ;
                case 86: return CounterType.IMP_SIZE_LETTER_MAX;

                //SIZE UNIT LEGAL
                case 96:  return CounterType.IMP_SIZE_LETTER;
                case 97:  return CounterType.IMP_SIZE_LETTER_LEGAL;
                case 98:  return CounterType.IMP_SIZE_LETTER_STATEMENT;
                case 99:  return CounterType.IMP_SIZE_LETTER_A4;
                case 100: return CounterType.IMP_SIZE_LETTER_A5;
                case 101: return CounterType.IMP_SIZE_LETTER_A6;
                case 102: return CounterType.IMP_SIZE_LETTER_EXECUTIVE;

                case 104: return CounterType.IMP_SIZE_LETTER_B5;
                case 105: return CounterType.IMP_SIZE_LETTER_S_BUSINESS;
                case 106: return CounterType.IMP_SIZE_LETTER_S_PERSONAL;
                case 107: return CounterType.IMP_SIZE_LETTER_S_B6;

                case 108: return CounterType.IMP_SIZE_LETTER_ENVELOPE_C4;
                case 109: return CounterType.IMP_SIZE_LETTER_ENVELOPE_10;
                case 110: return CounterType.IMP_SIZE_LETTER_ENVELOPE_c5;
                case 112: return CounterType.IMP_SIZE_LETTER_ENVELOPE_C6;
                case 113: return CounterType.IMP_SIZE_LETTER_POSTCARD;
                case 114: return CounterType.IMP_SIZE_LETTER_POSTCARD_DOUBLE;
                case 115: return CounterType.IMP_SIZE_LETTER_ENVELOPE_MONARCH;
                case 116: return CounterType.IMP_SIZE_LETTER_ENVELOPE_DL;
                case 117: return CounterType.IMP_SIZE_LETTER_ENVELOPE_C65 ;
                case 118: return CounterType.IMP_SIZE_LETTER_MAX;

                //PAGE: MAXIMUM
                case 136: return CounterType.IMP_SIZE_LETTER_B5;
                case 137: return CounterType.IMP_SIZE_LETTER_S_BUSINESS;
                case 138: return CounterType.IMP_SIZE_LETTER_S_PERSONAL;
                case 139: return CounterType.IMP_SIZE_LETTER_S_B6;

                case 140: return CounterType.IMP_SIZE_LETTER_ENVELOPE_C4;
                case 141: return CounterType.IMP_SIZE_LETTER_ENVELOPE_10;
                case 142: return CounterType.IMP_SIZE_LETTER_ENVELOPE_c5;
                default : return CounterType.Unknown;
        } //end SWITCH
    } //end FUNCTION

        /// <summary>
        /// Only FaxesSent is used, matched against the ID column of the general counters table by
        /// its integer value.
        /// </summary>
        private enum GeneralCountersType {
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
        /// IDs of the page table. LoadCountersList acts on TotalPicked, the mono and color print,
        /// copy and fax IDs, and the three blank IDs; the remaining entries, including the Total
        /// ones, match no branch.
        /// </summary>
        private enum PaperGeneralCountType {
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
        /// Only Sides and Sheets take part in matching: Sheets for the TotalPicked row, Sides for
        /// every other page row.
        /// </summary>
        private enum PaperGeneralCountUnits {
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

        /// <summary>
        /// All fifteen IDs are tested in the scan loop: three feed the copy counter, three the fax
        /// counter and nine the email counter.
        /// </summary>
        private enum ScanCountType {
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
    }
}
