/*
 * Builds the full counter set for this colour multifunction model by walking a Samsung counter
 * table over SNMP instead of using SamsungDefaultEngine. It also formats firmware text and
 * classifies supplies by their description. LoadCountersList first adds a billing total from the
 * inherited OIDGeneral. Then, for each row index from 1 to 99, it reads the row's device, colour,
 * printing-type and page-type columns and routes the row's impression count into one or more of
 * twelve counters. After all totals are computed and the counters added, any ELECTRONIC_DOCUMENT
 * counter in CountersList has its colour figure overwritten from three fixed rows. Capability
 * flags are hard-coded to true.
 */
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    class Samsungx4220rx : SamsungStatistics
    {
        public Samsungx4220rx(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            // This flag is fixed at true without an SNMP query, like the other four capability
            // overrides in this class.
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
        /// Returns the version, revision and loader text joined by '¬', in that order, so anything
        /// splitting the result relies on that order.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                // Version, revision and loader come from indexes 1, 3 and 5 of the same column. If
                // a read returns null, ToString throws and the catch below returns an empty
                // string.
                string version = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.1",
            _printerDevice).ToString().Trim();
                string revision = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.3",
            _printerDevice).ToString();
                string loader = SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.5",
            _printerDevice).ToString();
                // Only the text after the last 'x' or 'X' is kept. For example, "abcX1.02" has its
                // last 'x' at index 3, so Substring(4) keeps "1.02". With no 'x', LastIndexOf
                // gives -1, and -1 + 1 = 0 keeps the whole string.
                version = version.Substring(version.ToLower().LastIndexOf('x') + 1).Trim();
                revision = revision.Substring(revision.ToLower().LastIndexOf('x') + 1).Trim();
                loader = loader.Substring(loader.ToLower().LastIndexOf('x') + 1).Trim();

                return version + "¬" + revision + "¬" + loader;
            }
            catch (Exception)
            {
                // Any exception from the three reads or from the string handling makes the whole
                // result empty rather than partial.
                return string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            // This counter is added first and independently of the table walk, so it is present
            // even when every row is skipped.
            Host.Business.Counters.Counter counterTotal = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.SYSTEM_TOTAL_BILLING);
            // Its single value becomes the billing Total; Mono and Color are not set here.
            counterTotal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTotal);


            // The five prefixes are columns 2, 3, 5, 6 and 7 of one table. Appending the row index
            // i addresses one cell, so the reads for one i all describe the same row.
            string oidDeviceType = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.2.1.";
            string oidPagesType = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.3.1.";
            string oidColor = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.5.1.";
            string oidTypePrinting = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.6.1.";
            string oidImpressions = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.";

            // There are twelve accumulators. The loop only adds to their Mono and Color, and each
            // Total is derived after the loop.
            Host.Business.Counters.Counter printCounter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.Print);
            Host.Business.Counters.Counter copyCounter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.Copy);
            Host.Business.Counters.Counter faxCounter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.Fax);
            Host.Business.Counters.Counter scanCounter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.SCAN);
            Host.Business.Counters.Counter saveToFile = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.SAVE_FILE);
            Host.Business.Counters.Counter electronicDocument = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.ELECTRONIC_DOCUMENT);
            Host.Business.Counters.Counter internalCounter = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.INTERNAL_PAGES);
            Host.Business.Counters.Counter coverPrint = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.COVER_SHEET);
            Host.Business.Counters.Counter electronicCabinet = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.ELECTRONIC_CABINET);
            Host.Business.Counters.Counter externalFax = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.EXTERNAL_FAX);
            Host.Business.Counters.Counter internetFaxTx = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.INTERNET_FAX_TX);
            Host.Business.Counters.Counter internetFaxRx = new Host.Business.Counters.Counter(Host.Business.Counters.CounterType.INTERNET_FAX_RX);

            // Rows 1 to 99 are visited. Four SNMP reads happen for every row, including rows that
            // are later skipped, while the impression column is read only inside a branch that
            // uses it.
            for (int i = 1; i < 100; i++)
            {
                int device = SnmpHelper.GetResponseInt32(oidDeviceType + i, _printerDevice);
                int color = SnmpHelper.GetResponseInt32(oidColor + i, _printerDevice);
                int type = SnmpHelper.GetResponseInt32(oidTypePrinting + i, _printerDevice);
                int printType = SnmpHelper.GetResponseInt32(oidPagesType + i, _printerDevice);
                // device picks the target counter, type 3 sends the count to Mono and type 1 to
                // Color, and printType 2 or 20 adds the same count a second time to some counters.
                // For devices 1, 2, 5 and 11, color 2 also routes the row into scanCounter; for
                // device 3, color 3 does. Rows whose values match no branch add nothing.
                switch (device)
                {
                    // Device values 4 and 7 to 10 are ignored, and so is any value without a case.
                    case 4:
                        continue;

                    case 7:
                        continue;

                    case 8:
                        continue;

                    case 9:
                        continue;

                    case 10:
                        continue;

                    // Device 1 rows feed printCounter. For example, with color 1, type 3,
                    // printType 2 and 5 impressions, printCounter.Mono gains 5 and then 5 more,
                    // and copyCounter.Mono and coverPrint.Mono gain 5 each.
                    case 1:
                        if (color == 1)
                        {
                            if (type == 3)
                            {
                                // Impressions are read once here, and the same value is reused for
                                // every counter the row feeds.
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                printCounter.Mono += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Mono += impressions;
                                    printCounter.Mono += impressions;
                                    coverPrint.Mono += impressions;
                                }
                            }
                            if (type == 1)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                printCounter.Color += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Color += impressions;
                                    printCounter.Color += impressions;
                                    coverPrint.Color += impressions;
                                }
                            }
                        }
                        else if (color == 2)
                        {
                            // With color 2, the row counts in scanCounter as well as printCounter.
                            // A printType 2 or 20 row adds its count twice to both, and once each
                            // to copyCounter and coverPrint.
                            if (type == 3)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                scanCounter.Mono += impressions;
                                printCounter.Mono += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Mono += impressions;
                                    scanCounter.Mono += impressions;
                                    printCounter.Mono += impressions;
                                    coverPrint.Mono += impressions;
                                }
                            }
                            if (type == 1)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                scanCounter.Color += impressions;
                                printCounter.Color += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Color += impressions;
                                    scanCounter.Color += impressions;
                                    printCounter.Color += impressions;
                                    coverPrint.Color += impressions;
                                }
                            }
                        }
                        continue;

                    // Device 2 rows feed faxCounter. A printType 2 or 20 row adds a second time
                    // there and once each to copyCounter and electronicCabinet. Color 2 also
                    // counts the row in scanCounter, twice for those printTypes.
                    case 2:
                        if (color == 1)
                        {
                            if (type == 3)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                faxCounter.Mono += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Mono += impressions;
                                    faxCounter.Mono += impressions;
                                    electronicCabinet.Mono += impressions;
                                }
                            }
                            if (type == 1)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                faxCounter.Color += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Color += impressions;
                                    faxCounter.Color += impressions;
                                    electronicCabinet.Color += impressions;
                                }
                            }
                        }
                        else if (color == 2)
                        {
                            if (type == 3)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                scanCounter.Mono += impressions;
                                faxCounter.Mono += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Mono += impressions;
                                    scanCounter.Mono += impressions;
                                    faxCounter.Mono += impressions;
                                    electronicCabinet.Mono += impressions;
                                }
                            }
                            if (type == 1)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                scanCounter.Color += impressions;
                                faxCounter.Color += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Color += impressions;
                                    scanCounter.Color += impressions;
                                    faxCounter.Color += impressions;
                                    electronicCabinet.Color += impressions;
                                }
                            }
                        }
                        continue;

                    // Device 3 rows feed saveToFile. With color 1, a printType 2 or 20 row goes
                    // twice into saveToFile and once into copyCounter. With color 3, the row goes
                    // once into saveToFile and once into scanCounter and, for those printTypes,
                    // once into copyCounter.
                    case 3:
                        if (color == 1)
                        {
                            if (type == 3)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                saveToFile.Mono += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Mono += impressions;
                                    saveToFile.Mono += impressions;
                                }
                            }
                            if (type == 1)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                saveToFile.Color += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Color += impressions;
                                    saveToFile.Color += impressions;
                                }
                            }
                        }
                        else if (color == 3)
                        {
                            // For device 3, color 3 rather than 2 selects the branch that includes
                            // scanCounter, so a device 3 row with color 2 adds nothing.
                            if (type == 3)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                scanCounter.Mono += impressions;
                                saveToFile.Mono += impressions;
                                if (printType == 2 || printType == 20)
                                    copyCounter.Mono += impressions;
                            }
                            if (type == 1)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                scanCounter.Color += impressions;
                                saveToFile.Color += impressions;
                                if (printType == 2 || printType == 20)
                                    copyCounter.Color += impressions;
                            }
                        }
                        continue;

                    // Device 5 rows feed internalCounter only, with no printType check; color 2
                    // also adds them to scanCounter.
                    case 5:
                        if (color == 1)
                        {
                            if (type == 3)
                                internalCounter.Mono += SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                            if (type == 1)
                                internalCounter.Color += SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                        }
                        else if (color == 2)
                        {
                            if (type == 3)
                            {
                                // These two lines each make their own SNMP read of the same cell,
                                // so the scan and internal figures come from separate responses.
                                scanCounter.Mono += SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                internalCounter.Mono += SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                            }
                            if (type == 1)
                            {
                                scanCounter.Color += SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                internalCounter.Color += SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                            }
                        }
                        continue;

                    // Device 6 rows feed electronicDocument, twice when printType is 2 or 20. Only
                    // color 2 rows also add once to copyCounter, and no device 6 row reaches
                    // scanCounter.
                    case 6:
                        if (color == 1)
                        {
                            if (type == 3)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                // The count is added again below for printType 2 or 20, so such a
                                // row of 7 impressions gives electronicDocument.Mono a total of
                                // 14.
                                electronicDocument.Mono += impressions;
                                if (printType == 2 || printType == 20)
                                    electronicDocument.Mono += impressions;
                            }
                            if (type == 1)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                electronicDocument.Color += impressions;
                                if (printType == 2 || printType == 20)
                                    electronicDocument.Color += impressions;
                            }
                        }
                        else if (color == 2)
                        {
                            if (type == 3)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                electronicDocument.Mono += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Mono += impressions;
                                    electronicDocument.Mono += impressions;
                                }
                            }
                            if (type == 1)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                electronicDocument.Color += impressions;
                                if (printType == 2 || printType == 20)
                                {
                                    copyCounter.Color += impressions;
                                    electronicDocument.Color += impressions;
                                }
                            }
                        }
                        continue;

                    // Device 11 rows feed externalFax with no printType check; color 2 also adds
                    // them to scanCounter.
                    case 11:
                        if (color == 1)
                        {
                            if (type == 3)
                                externalFax.Mono += SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                            if (type == 1)
                                externalFax.Color += SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                        }
                        else if (color == 2)
                        {
                            if (type == 3)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                scanCounter.Mono += impressions;
                                externalFax.Mono += impressions;
                            }
                            if (type == 1)
                            {
                                int impressions = SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                                scanCounter.Color += impressions;
                                externalFax.Color += impressions;
                            }
                        }
                        continue;

                    // Device 12 and device 21 rows both go to internetFaxTx when color is 1 or 2.
                    // Any other colour value adds nothing.
                    case 12:
                    case 21:
                        if (color == 1 || color == 2)
                        {
                            if (type == 3)
                                internetFaxTx.Mono += SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                            if (type == 1)
                                internetFaxTx.Color += SnmpHelper.GetResponseInt32(oidImpressions + i, _printerDevice);
                        }
                        continue;

                    default:
                        continue;
                }
            }

            // Totals are derived only after the whole walk, so each equals the Mono plus Color
            // accumulated over all 99 rows. For example, Mono 120 and Color 45 give 165.
            printCounter.Total = printCounter.Mono + printCounter.Color;
            faxCounter.Total = faxCounter.Mono + faxCounter.Color;
            scanCounter.Total = scanCounter.Mono + scanCounter.Color;
            saveToFile.Total = saveToFile.Mono + saveToFile.Color;
            electronicDocument.Total = electronicDocument.Mono + electronicDocument.Color;
            internalCounter.Total = internalCounter.Mono + internalCounter.Color;
            copyCounter.Total = copyCounter.Mono + copyCounter.Color;
            coverPrint.Total = coverPrint.Mono + coverPrint.Color;
            electronicCabinet.Total = electronicCabinet.Mono + electronicCabinet.Color;
            externalFax.Total = externalFax.Mono + externalFax.Color;
            internetFaxTx.Total = internetFaxTx.Mono + internetFaxTx.Color;
            internetFaxRx.Total = internetFaxRx.Mono + internetFaxRx.Color;
            // All twelve counters are added, including any that no row contributed to.
            Statistic.AddCounter(_printerDevice, printCounter);
            Statistic.AddCounter(_printerDevice, faxCounter);
            Statistic.AddCounter(_printerDevice, saveToFile);
            Statistic.AddCounter(_printerDevice, electronicDocument);
            Statistic.AddCounter(_printerDevice, scanCounter);
            Statistic.AddCounter(_printerDevice, copyCounter);
            Statistic.AddCounter(_printerDevice, internalCounter);
            Statistic.AddCounter(_printerDevice, coverPrint);
            Statistic.AddCounter(_printerDevice, electronicCabinet);
            Statistic.AddCounter(_printerDevice, externalFax);
            Statistic.AddCounter(_printerDevice, internetFaxTx);
            Statistic.AddCounter(_printerDevice, internetFaxRx);

            // This runs after the counters are added, so it can find the ELECTRONIC_DOCUMENT
            // counter by type in CountersList. It overwrites that counter's Color, discarding the
            // colour sum built from the device 6 rows, and keeps its Mono.
            foreach (Host.Business.Counters.Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == Host.Business.Counters.CounterType.ELECTRONIC_DOCUMENT)
                {
                    // For example, row 88 = 10, row 48 = 3 and row 40 = 2 give Color 10 × 2 + 3 +
                    // 2 = 25, and Total then becomes 25 plus Mono.
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.88", _printerDevice) * 2;
                    counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.48", _printerDevice);
                    counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.40", _printerDevice);
                    counter.Total = counter.Color + counter.Mono;
                }
            }
        }

        /// <summary>
        /// Runs the base supply load, then retypes entries by case-insensitive substring matches on
        /// Description. The checks run in order and the later match wins, so a description matching
        /// both a belt text and a roller text ends as ROLLER. Entries that match nothing keep the
        /// base type. Every Description has to be non-null, since calling ToLower on null throws.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Host.Business.Supplies.Supply supply in _printerDevice.SuppliesList)
            {
                // "transfer unit (belt cleaner)" does not contain "(belt)", so the two belt checks
                // never both match.
                if (supply.Description.ToLower().Contains("transfer unit (belt)"))
                    supply.Type = Host.Business.Supplies.SupplyType.ITB;

                if (supply.Description.ToLower().Contains("transfer unit (belt cleaner)"))
                    supply.Type = Host.Business.Supplies.SupplyType.ITB_CLEANER;

                if (supply.Description.ToLower().Contains("t2 roller") ||
                    supply.Description.ToLower().Contains("adf roller") ||
                    supply.Description.ToLower().Contains("adf retard pad") ||
                    supply.Description.ToLower().Contains("mp roller") ||
                    supply.Description.ToLower().Contains("tray 1 roller") ||
                    supply.Description.ToLower().Contains("tray 2 roller"))
                    supply.Type = Host.Business.Supplies.SupplyType.ROLLER;
            }
        }
    }
}
