/*
 * Builds counters for one model by walking a per-job table over SNMP instead of reading lifetime
 * counters, and extracts toner serial numbers from supply descriptions. LoadCountersList first
 * stores the general impressions total. It then reads the job type, status, color mode, duplex
 * flag and page count for table rows 1 through 99. Pages are summed into seven counters by job
 * type, status and color mode. Totals are derived from the mono and color sums only after the
 * walk, and then all seven counters are added to the device.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using Snmp = JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohMFPType104 : RicohStatistics
    {
        public RicohMFPType104(PrinterDevice pd)
            : base () 
        {
            this._printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            // The base counter loader is never called, so the list holds only what this method
            // adds.
            Counter c = new Counter(CounterType.Totals_Impressions);
            // Only Total is set for the impressions counter, from the OIDGeneral value the class
            // inherits.
            c.Total = Snmp.SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            //monitee .1.3.6.1.4.1.236.11.5.11.53.11.2.1
            String jobNumberMonitee = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.2.1.";
            String jobTypeMonitee = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.3.1.";
            String statusMonitee = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.5.1.";
            String colorModeMonitee = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.6.1.";
            String sizeMonitee = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.";

            // Each counter is stored under the CounterType passed here, not under its variable
            // name. The variable names describe the role each plays in the sums below.
            Counter COPIES = new Counter(CounterType.BlackAndWhite);
            Counter DUPLEX = new Counter(CounterType.Copies_Colors_Mono__Toners_5);
            Counter PRINTS = new Counter(CounterType.Scans);
            Counter STATUS_2 = new Counter(CounterType.Prints_Colors_Mono__Toners_12);
            Counter FAXES = new Counter(CounterType.Printer);
            Counter LISTS = new Counter(CounterType.Lists);
            Counter SCANS = new Counter(CounterType.Prints_Shorts_Mono__Toners_4);

            // Rows 1 to 99 are read, so each call makes at least 396 SNMP requests, plus one
            // page-count request per matched entry. A row is summed only if its values match one
            // of the cases below.
            for (Int32 pageNumber = 1; pageNumber < 100; pageNumber++)
            {
                // The job type comes from the jobNumberMonitee column and the duplex flag from the
                // jobTypeMonitee column. The trailing remarks give the meaning of the values that
                // the switch tests.
                Int32 jobType = Snmp.SnmpHelper.GetResponseInt32(jobNumberMonitee + pageNumber, this._printerDevice); //copier, printer, fax, scan
                Int32 status = Snmp.SnmpHelper.GetResponseInt32(statusMonitee + pageNumber, this._printerDevice); //status
                Int32 colorMode = Snmp.SnmpHelper.GetResponseInt32(colorModeMonitee + pageNumber, this._printerDevice); //3 mono, 1 full color
                Int32 duplexMode = Snmp.SnmpHelper.GetResponseInt32(jobTypeMonitee + pageNumber, this._printerDevice); //2 duplex

                // Job types 1, 2, 3, 5 and 6 feed COPIES, PRINTS, FAXES, SCANS and LISTS. Any
                // other job type adds nothing, and so does any status or color mode that is not
                // tested.
                switch (jobType)
                {
                    // Status 1 adds pages to the job counter only, and status 2 adds them to
                    // STATUS_2 as well. Color mode 3 goes to Mono and color mode 1 to Color.
                    // Duplex mode 2 also adds the same pages to DUPLEX.
                    case 1:
                        if (status == 1)
                        {
                            if (colorMode == 3)
                            {
                                // The page count is fetched only after a row has matched, so an
                                // unmatched row costs just the four reads above.
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                COPIES.Mono += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Mono += pages;
                                }
                            }
                            if (colorMode == 1)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                COPIES.Color += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Color += pages;
                                }
                            }
                        }
                        // Example: a row with status 2, color mode 3, duplex mode 2 and 4 pages
                        // adds 4 to STATUS_2.Mono, COPIES.Mono and DUPLEX.Mono.
                        if (status == 2)
                        {
                            if (colorMode == 3)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                STATUS_2.Mono += pages;
                                COPIES.Mono += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Mono += pages;
                                }
                            }
                            if (colorMode == 1)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                STATUS_2.Color += pages;
                                COPIES.Color += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Color += pages;
                                }
                            }
                        }
                        break;

                    // Follows the same pattern as copies, summing into PRINTS.
                    case 2:
                        if (status == 1)
                        {
                            if (colorMode == 3)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                PRINTS.Mono += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Mono += pages;
                                }
                            }
                            if (colorMode == 1)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                PRINTS.Color += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Color += pages;
                                }
                            }
                        }
                        // Print rows use status 2 for the second branch, as copies and lists do.
                        if (status == 2)
                        {
                            if (colorMode == 3)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                STATUS_2.Mono += pages;
                                PRINTS.Mono += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Mono += pages;
                                }
                            }
                            if (colorMode == 1)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                STATUS_2.Color += pages;
                                PRINTS.Color += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Color += pages;
                                }
                            }
                        }
                        break;

                    // For this job type the second branch tests status 3 instead of 2, so a fax
                    // row with status 2 adds nothing.
                    case 3:
                        if (status == 1)
                        {
                            if (colorMode == 3)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                FAXES.Mono += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Mono += pages;
                                }
                            }
                            if (colorMode == 1)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                FAXES.Color += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Color += pages;
                                }
                            }
                        }
                        // Status 3 fax rows are the ones added to STATUS_2.
                        if (status == 3)
                        {
                            if (colorMode == 3)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                STATUS_2.Mono += pages;
                                FAXES.Mono += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Mono += pages;
                                }
                            }
                            if (colorMode == 1)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                STATUS_2.Color += pages;
                                FAXES.Color += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Color += pages;
                                }
                            }
                        }
                        break;

                    // Scan rows never add to DUPLEX, whatever the duplex mode reads.
                    case 5:
                        if (status == 1)
                        {
                            if (colorMode == 3)
                            {
                                // Pages are added straight from the read, with no local variable,
                                // so each scan branch issues its own request.
                                SCANS.Mono += Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                            }
                            if (colorMode == 1)
                            {
                                SCANS.Color += Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                            }
                        }
                        if (status == 2)
                        {
                            if (colorMode == 3)
                            {
                                // The page count is read twice here, once for each counter, so the
                                // two additions come from separate requests and can differ if the
                                // row changes between them.
                                STATUS_2.Mono += Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                SCANS.Mono += Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                            }
                            if (colorMode == 1)
                            {
                                STATUS_2.Color += Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                SCANS.Color += Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                            }
                        }
                        break;

                    // Follows the same pattern as copies, summing into LISTS.
                    case 6:
                        if (status == 1)
                        {
                            if (colorMode == 3)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                LISTS.Mono += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Mono += pages;
                                }
                            }
                            if (colorMode == 1)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                LISTS.Color += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Color += pages;
                                }
                            }
                        }
                        if (status == 2)
                        {
                            if (colorMode == 3)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                STATUS_2.Mono += pages;
                                LISTS.Mono += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Mono += pages;
                                }
                            }
                            if (colorMode == 1)
                            {
                                Int32 pages = Snmp.SnmpHelper.GetResponseInt32(sizeMonitee + pageNumber, this._printerDevice);
                                STATUS_2.Color += pages;
                                LISTS.Color += pages;
                                if (duplexMode == 2)
                                {
                                    DUPLEX.Color += pages;
                                }
                            }
                        }
                        break;
                }
            }
            // Totals are computed only here, after every row has been summed; for example, COPIES
            // with Mono 120 and Color 30 gets Total 150.
            COPIES.Total = COPIES.Mono + COPIES.Color;
            PRINTS.Total = PRINTS.Mono + PRINTS.Color;
            STATUS_2.Total = STATUS_2.Mono + STATUS_2.Color;
            FAXES.Total = FAXES.Mono + FAXES.Color;
            LISTS.Total = LISTS.Mono + LISTS.Color;
            SCANS.Total = SCANS.Mono + SCANS.Color;
            DUPLEX.Total = DUPLEX.Mono + DUPLEX.Color;

            // The counters are added in this fixed order, and each is added even when all its sums
            // are zero.
            Statistic.AddCounter(this._printerDevice, COPIES);
            Statistic.AddCounter(this._printerDevice, PRINTS);
            Statistic.AddCounter(this._printerDevice, FAXES);
            Statistic.AddCounter(this._printerDevice, LISTS);
            Statistic.AddCounter(this._printerDevice, STATUS_2);
            Statistic.AddCounter(this._printerDevice, DUPLEX);
            Statistic.AddCounter(this._printerDevice, SCANS);
        }

        /// <summary>
        /// Runs after the base supply load, so descriptions are already filled in; this pass sets
        /// only SerialNumber.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                // Only toner cartridges whose description contains "s/n" in any letter case are
                // parsed; all others keep the serial number the base set.
                if (s.Type == SupplyType.TonerCartridge && s.Description.ToLower().Contains("s/n"))
                {
                    // The serial number is everything after the first '-': "Toner S/N-AB123" gives
                    // id 9, and the substring from index 10 with length 5 is "AB123".
                    int id = s.Description.IndexOf('-');

                    // With no '-' the serial number is left unchanged, and a '-' as the last
                    // character gives an empty serial number.
                    if (id > -1)
                    {
                        s.SerialNumber = s.Description.Substring(id + 1, s.Description.Length - (id + 1));
                    }
                }
            }
        }  
    }
}
