/*
 * Collects one device's usage counters over SNMP and records each one through
 * Statistic.AddCounter. The constructor stores the PrinterDevice in the inherited _printerDevice
 * field, and every read in LoadCountersList targets that device, so an instance needs its device
 * before counters are loaded. LoadCountersList first reads fixed OIDs for the total, mono, copier,
 * toner consumption, black and color counters. It then walks a ten-row table in which each row's
 * type code decides which counter that row's value becomes. Supply loading is handed unchanged to
 * the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.SnmpType;
using JalvaTec.tormeTro.Host.Business.LogonCredentials;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// Overrides LoadCountersList with its own set of reads and passes LoadSuppliesList straight
    /// through to KonicaStatistics.
    /// </summary>
    public class KonicaMono : KonicaStatistics
    {
        /// <summary>
        /// Only stores the device; no SNMP traffic happens until LoadCountersList is called.
        /// </summary>
        public KonicaMono(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }



        /// <summary>
        /// Before each block, counter is pointed at a new Counter, so no object already passed to
        /// AddCounter is changed by a later block.
        /// </summary>
        public override void LoadCountersList()
        {
            int TempValue;

            Counter counter = new Counter(CounterType.TOTAL_PRINTED_PAGES);
            // The chained assignment gives Total and Mono the same value, read from the OID held
            // in the inherited OIDGeneral.
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.DEVICE_MONO_COUNTER);
            // Two reads are summed into Mono and then copied to Total; for example, 1200 and 300
            // give Mono = Total = 1500.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.COPIER_COUNTER);
            // Only Total is set here, so Mono keeps whatever value a new Counter starts with.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // hasEcoPrint becomes true as soon as AddCounter returns true for any of the three
            // toner consumption counters below.
            bool hasEcoPrint = false;
            counter = new Counter(CounterType.TONER_CONSUMPTION_BLACK);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice);
            if (Statistic.AddCounter(_printerDevice, counter))
                hasEcoPrint = true;

            counter = new Counter(CounterType.TONER_CONSUMPTION_CYAN);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice);
            if (Statistic.AddCounter(_printerDevice, counter))
                hasEcoPrint = true;

            counter = new Counter(CounterType.TONER_CONSUMPTION_MAGENTA);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice);
            if (Statistic.AddCounter(_printerDevice, counter))
                hasEcoPrint = true;

            // The ECOPRINT reading is tried only when AddCounter returned false for all three
            // toner counters. It is added only when the response text parses as an integer greater
            // than zero, so a zero, negative or non-numeric reply leaves no ECOPRINT counter.
            if (!hasEcoPrint)
            {
                counter = new Counter(CounterType.ECOPRINT);
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(), out TempValue))
                {
                    if (TempValue > 0)
                    {
                        counter.Total = TempValue;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                }
            }

            // Sums rows 1 to 4 of the column whose OIDs end in .2 into one black count; for
            // example, 100, 50, 0 and 25 give Total = Mono = 175.
            counter = new Counter(CounterType.BLACK_COUNTER);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);


            // Reads the same four rows from the sibling OIDs ending in .1 to form the color total,
            // and Mono is set to that total as well.
            counter = new Counter(CounterType.COLOR_COUNTER);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            int parseResult = 0;
            // Probes rows 1 through 10. The code read from column .4.1.4.1.i chooses the counter
            // type, and the count comes from column .4.1.5.1.i at the same index, so the two OIDs
            // must share i. For example, if row 3 reports 259, the value at .4.1.5.1.3 becomes
            // TOTAL_EMAIL_PAGES.
            for (int i = 1; i <= 10; i++)
            {
                int _tempValue = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1." + i.ToString(), _printerDevice);
                if (int.TryParse(_tempValue.ToString(), out parseResult))
                {

                    switch (parseResult)
                    {
                        //Copy
                        case 1:
                            counter = new Counter(CounterType.TOTAL_COPIED_PAGES);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Fax
                        case 260:
                            counter = new Counter(CounterType.TOTAL_SCANNED_PAGES);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Scan to Email
                        case 259:
                            counter = new Counter(CounterType.TOTAL_EMAIL_PAGES);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Scan to Mail Box
                        case 261:
                            counter = new Counter(CounterType.TOTAL_SCAN_TO_FILE_PAGES);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Fax Receive
                        case 516:
                            counter = new Counter(CounterType.TOTAL_RECEIVED_NOT_PRINTED_FAXS);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Fax Output
                        case 517:
                            counter = new Counter(CounterType.TOTAL_TRANSMITED_FAXS);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //PC Recept Full Color
                        case 1541:
                            counter = new Counter(CounterType.PC_RECEIVED_COLOR_PAGES);
                            // This uses += instead of =, so Total ends up as the Counter's
                            // starting Total plus the read.
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //PC Recept Mono
                        case 1540:
                            // This is the second DEVICE_MONO_COUNTER handed to AddCounter in one
                            // run. The first came from the summed pair of reads near the top, and
                            // this one sets only Total, by adding to its starting value.
                            counter = new Counter(CounterType.DEVICE_MONO_COUNTER);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Public Box FN-02 (Full Color)
                        case 1551:
                            counter = new Counter(CounterType.TOTAL_PRINTED_FROM_PBOX);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Mono BP
                        case 1547:
                            counter = new Counter(CounterType.BLACK_PAGES);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Full Color
                        case 1559:
                            counter = new Counter(CounterType.COLOR_PAGES);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //PC Receip Single color
                        case 1553:
                            counter = new Counter(CounterType.MONO_COLOR_PAGES);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        // Inside the switch, continue applies to the enclosing for loop. An
                        // unlisted code therefore moves on to the next row without reading its
                        // value or adding a counter.
                        default:
                            continue;
                    }
                }
            }

        }

        /// <summary>
        /// Adds nothing of its own; the call is only forwarded to the base implementation.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
