/*
 * Collects one device's usage counters over SNMP and records each one through
 * Statistic.AddCounter; LoadSuppliesList is not overridden, so the base KonicaStatistics version
 * applies. The constructor stores the PrinterDevice in the inherited _printerDevice field, which
 * every read targets. LoadCountersList reads fixed OIDs for the total, black and color sums,
 * full-color, single print, developer, drum, copier and toner consumption counters. It then walks
 * a ten-row table in which each row's type code picks the counter that row's value feeds. Many
 * counters here set Mono equal to Total, unlike the matching steps in KonicaMono.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.LogonCredentials;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    ///Konica Bizhub c250.
    class Minolta250 : KonicaStatistics
    {

        /// <summary>
        /// Only stores the device; no SNMP request is made until LoadCountersList runs.
        /// </summary>
        public Minolta250(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The blocks do not depend on each other's data, with one exception: the three toner
        /// consumption blocks must run before the ECOPRINT block, because their AddCounter results
        /// decide whether it runs.
        /// </summary>
        public override void LoadCountersList()
        {
            int TempValue;
            Counter counter = new Counter(CounterType.TOTAL_PRINTED_PAGES);
            // Unlike KonicaMono, only Total is taken from OIDGeneral, and Mono is left at the
            // Counter's starting value.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Sums rows 1 to 4 of the column ending in .2; for example, 400, 0, 10 and 90 give
            // Total = Mono = 500.
            counter = new Counter(CounterType.BLACK_COUNTER);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);


            // Reads the same four rows from the sibling OIDs ending in .1 to form the color total,
            // and Mono mirrors it.
            counter = new Counter(CounterType.COLOR_COUNTER);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Full Color
            counter = new Counter(CounterType.FULL_COLOR_COUNTER);
            // += on a fresh Counter adds the read to whatever Total starts at, and Mono then
            // copies that sum. The reads under the .3.1 branch here and in the developer and drum
            // blocks use index 1, while the toner consumption reads below use index 0 in the same
            // branch.
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.BLACK_ONE_COLOR_COUNTER);
            // This block and the next one read, one each, the two OIDs that KonicaMono sums into
            // DEVICE_MONO_COUNTER, so each is kept as its own counter type here.
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.BLACK_PRINT_COUNTER);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Developer
            counter = new Counter(CounterType.TON_COUNTER_BLACK_1);
            // As with the full-color block, += applies to a fresh Counter, and Mono is set to the
            // resulting Total.
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.8.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Drum
            counter = new Counter(CounterType.TON_COUNTER_BLACK_2);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.COPIER_COUNTER);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // hasEcoPrint turns true when AddCounter returns true for any of the three toner
            // consumption counters that follow.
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

            // The ECOPRINT reading is attempted only when AddCounter returned false for all three
            // toner counters. It is recorded only when the response text parses as an integer
            // above zero, so zero, negative or non-numeric replies add nothing.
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

            int parseResult = 0;
            // Probes rows 1 to 10. Column .4.1.4.1.i gives the type code, and column .4.1.5.1.i at
            // the same index gives the count; for example, if row 5 reports 517, the value at
            // .4.1.5.1.5 becomes TOTAL_TRANSMITED_FAXS. Unlike KonicaMono, most cases here also
            // copy the count into Mono.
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
                            // The count is read into a local and then stored as the
                            // TOTAL_COPIED_PAGES counter's Total.
                            int _copyCounter = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            counter.Total = _copyCounter;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Fax
                        case 260:
                            counter = new Counter(CounterType.TOTAL_SCANNED_PAGES);
                            // The chained assignment stores one read in both Mono and Total, so
                            // the two always match for this counter.
                            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Scan to Email
                        case 259:
                            counter = new Counter(CounterType.TOTAL_EMAIL_PAGES);
                            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Scan to Mail Box
                        case 261:
                            counter = new Counter(CounterType.TOTAL_SCAN_TO_FILE_PAGES);
                            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Fax Receive
                        case 516:
                            counter = new Counter(CounterType.TOTAL_RECEIVED_NOT_PRINTED_FAXS);
                            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Fax Output
                        case 517:
                            counter = new Counter(CounterType.TOTAL_TRANSMITED_FAXS);
                            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //PC Recept Full Color
                        case 1541:
                            counter = new Counter(CounterType.PC_RECEIVED_COLOR_PAGES);
                            // += adds the read to the new Counter's starting Total, and Mono is
                            // not set in this case.
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //PC Recept Mono
                        case 1540:
                            // In this class DEVICE_MONO_COUNTER comes only from this table row,
                            // with just Total set, whereas KonicaMono also adds one built from
                            // fixed reads.
                            counter = new Counter(CounterType.DEVICE_MONO_COUNTER);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        ///Public Box FN-02 (Full Color)
                        case 1551:
                            // Only Total is set here, unlike the surrounding scan, fax and page
                            // cases, which also fill Mono.
                            counter = new Counter(CounterType.TOTAL_PRINTED_FROM_PBOX);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Black
                        case 1547:
                            counter = new Counter(CounterType.BLACK_PAGES);
                            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Full Color
                        case 1559:
                            counter = new Counter(CounterType.COLOR_PAGES);
                            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //PC Receip Single color
                        case 1553:
                            counter = new Counter(CounterType.MONO_COLOR_PAGES);
                            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice);
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        // continue targets the enclosing for loop, so a row with an unlisted code
                        // is skipped without reading its count or adding any counter.
                        default:
                            continue;
                    }
                }
            }
        }
    }
}
