/*
 * Reads firmware, page counters and supplies over SNMP and stores them on the PrinterDevice given
 * to the constructor. GetFirmwareVersion joins six labelled component versions into one string.
 * LoadCountersList builds a fresh local list from fixed OIDs and from a table of up to ten input
 * entries, each tagged by a numeric type code. It replaces the device's CountersList with that
 * list, then adds four counters that sum mono and colour reads. LoadSuppliesList runs the base
 * load, then inverts the levels of some waste-type supplies and re-types others by keywords in
 * their descriptions.
 */
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class KonicaMinoltaBizhubc220 : KonicaStatistics
    {
        #region Public Constructors

        public KonicaMinoltaBizhubc220(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Each part is its own SNMP read prefixed with a label. The six parts are joined with the
        /// ¬ character in a fixed order: boot program, subset, controller, scanner, printer, ADF.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                string MFPControllerBootProgram = "MFP Controller BOOT Program " +
                                                  SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.1", _printerDevice).ToString();
                string MFPControllerSubSet = "MFP Controller SubSet " +
                                             SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.2", _printerDevice).ToString();
                string MFPController = "MFP Controller " +
                                       SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.3", _printerDevice).ToString();
                string Scanner = "Scanner " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.19", _printerDevice).ToString();
                string Printer = "Printer " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.20", _printerDevice).ToString();
                string ADF = "ADF " + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.25", _printerDevice).ToString();

                // With placeholder reads A to F, the result is "MFP Controller BOOT Program A¬MFP
                // Controller SubSet B¬MFP Controller C¬Scanner D¬Printer E¬ADF F".
                return MFPControllerBootProgram + "¬" + MFPControllerSubSet + "¬" + MFPController + "¬" + Scanner +
                       "¬" + Printer + "¬" + ADF;
            }
            catch
            {
                // The catch takes any exception from the reads or the ToString calls, so one
                // failed component gives no partial string.
                return "";
            }
        }

        /// <summary>
        /// Works in two phases. Individual reads are collected into a local list that then replaces
        /// CountersList, and summed mono-plus-colour counters are then passed to
        /// Statistic.AddCounter.
        /// </summary>
        public override void LoadCountersList()
        {
            // Every counter gathered before the table loop goes into this local list, which later
            // replaces the device's CountersList as a whole.
            var counters = new List<Counter>();
            // valor is shared by every TryParse below. A failed parse sets it to 0, so the
            // positive checks treat unreadable values like zero.
            int valor = 0;
            // Total Page Count
            Counter counter = new Counter(CounterType.TotalCount);
            // TotalCount is added to the list whatever the read returns; only a positive parsed
            // value is stored in its Total.
            if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    counter.Total = valor;
                }
            }
            
            counters.Add(counter);

            // CopiedLarge
            counter = new Counter(CounterType.CopiedLarge);
            // CopiedLarge gathers three reads: Total from one OID, and Mono and Color from two
            // others, each kept only when positive.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    counter.Total = valor;
                }
            }
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1", _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    counter.Mono = valor;
                }
            }
            // Mono and Color are set independently of Total, so nothing here checks that they add
            // up to it.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1", _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    counter.Color = valor;
                }
            }

            // The counter is kept only when its Total is positive. Positive Mono or Color values
            // on their own, for example Total 0 with Mono 50, are dropped.
            if (counter.Total > 0) counters.Add(counter);


            // Becomes true when any of the three received-copy reads below is positive; the
            // Scanned read is then skipped.
            bool digitalCopyOid = false;

            //CopiedLargeReceived
            counter = new Counter(CounterType.CopiedLargeReceived);
            // A positive read adds the counter and sets digitalCopyOid. The monochrome and
            // full-colour variants that follow use the same pattern.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    digitalCopyOid = true;
                    counters.Add(counter);
                }
            }

            //CopiedMonochromeLargeReceived
            counter = new Counter(CounterType.CopiedMonochromeLargeReceived);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    digitalCopyOid = true;
                    counters.Add(counter);
                }
            }

            //CopiedFullColorLargeReceived
            counter = new Counter(CounterType.CopiedFullColorLargeReceived);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    digitalCopyOid = true;
                    counters.Add(counter);
                }
            }

            // Scanned is read only when none of the three received-copy reads was positive, and it
            // is added only with a positive Total.
            if (!digitalCopyOid)
            {
                //Scanned
                counter = new Counter(CounterType.Scanned);
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(), out valor))
                {
                    if (valor > 0)
                    {
                        counter.Total = valor;
                        counters.Add(counter);
                    }
                    
                }

            }

            //CopiedFullColor
            counter = new Counter(CounterType.CopiedFullColor);
            // CopiedFullColor, CopiedMonochrome, CopiedBigDimension1Sheet and Copy each take a
            // single read into Total and are added only when it is positive.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    counter.Total = valor;
                }
            }

            // Each of these checks uses counter.Total, which keeps its initial value when the read
            // fails to parse or is not positive.
            if (counter.Total > 0) counters.Add(counter);

            //CopiedMonochrome
            counter = new Counter(CounterType.CopiedMonochrome);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    counter.Total = valor;
                }

            }

            if (counter.Total > 0) counters.Add(counter);

            //CopiedBigDimension1Sheet
            counter = new Counter(CounterType.CopiedBigDimension1Sheet);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.8.1", _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    counter.Total = valor;
                }

            }

            if (counter.Total > 0) counters.Add(counter);

            //Copy
            counter = new Counter(CounterType.Copy);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.1", _printerDevice).ToString(), out valor))
            {
                if (valor > 0)
                {
                    counter.Total = valor;
                }

            }

            if (counter.Total > 0) counters.Add(counter);

            //******************************************************
            //Loop nos Input 
            //******************************************************
            for (int i = 1; i <= 10; i++)
            {
                //*****Obter as OID's de cada Input existente.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1." + i, _printerDevice).ToString(), out valor))
                {
                    // For each index i from 1 to 10, the code read from the .4.1.4.1.i OID chooses
                    // the counter type, and the value from the .4.1.5.1.i OID with the same index
                    // fills it. valor is reused, so inside a case the type code is overwritten by
                    // that value. Matching uses the integer's string form, so a reply of 0260
                    // parses to 260 and still matches "260". Indices whose code does not parse, or
                    // matches no case, add nothing.
                    switch (valor.ToString())
                    {
                        //Input BW Print
                        case "1":
                            // Every case builds a new counter, so two indices with the same type
                            // code add two counters of that type to the list.
                            counter = new Counter(CounterType.PrintingMonochrome);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total = valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }

                            break;
                        //Input Scanner
                        case "260":
                            // The scanner, copy, fax and page cases that follow use the same
                            // pattern: a new counter, a value read at the same index, and the
                            // counter kept only if positive.
                            counter = new Counter(CounterType.Scans);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total = valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }
                            break;
                        //Input Copied
                        case "259":
                            counter = new Counter(CounterType.Copies);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total = valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }
                            break;
                        //Input Fax RX
                        case "261":
                            counter = new Counter(CounterType.FaxReceived);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total = valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }
                            break;
                        //Input Print Black&White
                        case "516":
                            counter = new Counter(CounterType.PagesMonochrome);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total = valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }
                            break;
                        //Input Print Full Color
                        case "517":
                            counter = new Counter(CounterType.PagesFullColor);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total = valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }
                            break;
                        //Input Printed
                        case "1541":
                            counter = new Counter(CounterType.PrintedPages);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total += valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }
                            break;
                        //Input Digital Copied Large
                        case "1551":
                            counter = new Counter(CounterType.DigitalCopiedLarge);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total = valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }
                            break;
                        //Input Transmition Fax
                        case "1547":
                            counter = new Counter(CounterType.FaxTransmitted);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total = valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }
                            break;
                        //Input Digital Copied Large
                        case "1559":
                            counter = new Counter(CounterType.CopiedLarge1SidedPage);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total = valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }
                            break;
                        //Input Copied Monochrome
                        case "1553":
                            counter = new Counter(CounterType.CopiedMonochromeLarge1SidedPage);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor))
                            {
                                counter.Total = valor;
                                if (counter.Total > 0) counters.Add(counter);
                            }
                            break;
                    }

                }

            }

            // Everything CountersList held before this method is discarded here. The four summed
            // counters below are passed to Statistic.AddCounter only after this replacement.
            _printerDevice.CountersList = counters;

            // Total Printed (Color + Mono)
            counter = new Counter(CounterType.Printed);
            // Unlike the reads above, these use GetResponseInt32 with no positive check. Printed
            // sums one mono read with two colour reads: Mono 1000 with colours 200 and 50 gives
            // Color 250 and Total 1250.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            int color1 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            int color2 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice);
            counter.Color = color1 + color2;
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Total Copied (Color + Mono)
            counter = new Counter(CounterType.Copied);
            // Copied follows the same scheme with three colour reads: Color is their sum and Total
            // adds Mono to it.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            int color3 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            int color4 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice);
            int color5 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice);
            counter.Color = color3 + color4 + color5;
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Large Printed Count (Color + Mono)
            counter = new Counter(CounterType.PrintLarge);
            // PrintLarge repeats the Printed sum on a parallel set of OIDs, with two colour reads.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            int colorLarge2 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice);
            int colorLarge3 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.2", _printerDevice);
            counter.Color = colorLarge2 + colorLarge3;
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Large Copied Count (Color + Mono)
            counter = new Counter(CounterType.CopyLarge);
            // CopyLarge repeats the Copied sum: Color is colorLarge4 + colorLarge5 + colorLarge6,
            // and Total is Mono + Color.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            int colorLarge4 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice);
            int colorLarge5 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.1", _printerDevice);
            int colorLarge6 = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.1", _printerDevice);
            counter.Color = colorLarge4 + colorLarge5 + colorLarge6;
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            // The base load fills SuppliesList first; the loop only edits entries already there.
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // These four types have Level and StatusRemain flipped to 100 minus the value, so
                // Level 30 becomes 70 and 100 becomes 0. The check uses the type the base load
                // gave, before any keyword re-typing below.
                if(supply.Type == SupplyType.DrumCleaner || supply.Type == SupplyType.WasteBox || supply.Type ==  SupplyType.TonerCollectionContainer ||supply.Type ==  SupplyType.PrintHead)
                {
                    supply.StatusRemain = 100 - supply.StatusRemain;
                    supply.Level = 100 - supply.Level;
                }

                // The keyword checks ignore case and run in the order belt, roller, filter, so a
                // later match overrides an earlier one. A description containing both belt and
                // roller ends as MaintenanceKitMFP.
                if (supply.Description.ToLower().Contains("belt"))
                {
                    supply.Type = SupplyType.MaintenanceKitPrinter;
                }

                if (supply.Description.ToLower().Contains("roller"))
                {
                    supply.Type = SupplyType.MaintenanceKitMFP;
                }

                if (supply.Description.ToLower().Contains("filter"))
                {
                    supply.Type = SupplyType.Filter;
                }
            }
        }

        #endregion Public Methods
    }
}
