/*
 * Reads one device model's data over SNMP and stores it on the PrinterDevice that the constructor
 * keeps in the inherited _printerDevice field. The capability flags are set to fixed values and
 * are not queried. The firmware text is built from several vendor SNMP values joined with "¬".
 * LoadCountersList does not call the base method: it builds every counter itself and registers
 * each one through Statistic.AddCounter. LoadSuppliesList lets the base class fill SuppliesList
 * first and then fills in missing part numbers, so it depends on that base call running before its
 * loop.
 */
#region Imports

using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Device statistics for one model that sets all five capability flags to true and reads its
    /// counters from fixed vendor SNMP paths.
    /// </summary>
    public class JalrovikTaskAlfa5551ci : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field. Every method below reads from or writes to
        /// that same object.
        /// </summary>
        public JalrovikTaskAlfa5551ci(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Queries twelve suffixes under one prefix and joins the answers with "¬". Suffix 9 and
        /// suffixes 11 to 14 are not in the list, so each position in the result stands for a fixed
        /// suffix.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            const string oidGeneral = ".1.3.6.1.4.1.1347.42.5.4.1.5.";
            var         oids       = new List<int>();
            oids.Add(1);
            oids.Add(2);
            oids.Add(3);
            oids.Add(4);
            oids.Add(5);
            oids.Add(6);
            oids.Add(7);
            oids.Add(8);
            oids.Add(10);
            oids.Add(15);
            oids.Add(16);
            oids.Add(17);

            var firmwareVersion = "";
            // A separator is added even after an empty answer, so the position of each value in
            // the joined text stays the same.
            foreach (var oid in oids)
                firmwareVersion += SnmpHelper.GetResponse(oidGeneral + oid, _printerDevice) + "¬";
            
            // Drops the trailing "¬" left by the loop. Twelve values give eleven separators. The
            // list is never empty, so the string always has at least one character to remove.
            firmwareVersion = firmwareVersion.Remove(firmwareVersion.Length - 1, 1);
            return firmwareVersion;
        }

        /// <summary>
        /// The capability flags are constants for this model and need no SNMP call. The same holds
        /// for the four methods that follow.
        /// </summary>
        public override void GetIsCopier()
        {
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
        /// Each block creates a Counter of one type, fills Total and, where there is one, the mono
        /// and colour split from SNMP, then adds it. The blocks do not depend on each other, except
        /// that the service rows depend on the probe below.
        /// </summary>
        public override void LoadCountersList()
        {
            //Printer
            var countPrints = new Counter(CounterType.PrinterPrints);
            // OIDGeneral is inherited. Only Total is read for print jobs, with no mono or colour
            // split.
            countPrints.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, countPrints);

            //Copier
            var countCopier = new Counter(CounterType.Copier);
            // In the copier, total and scanner blocks, suffix 1 is mono, and suffixes 3 and 2 are
            // added together as colour.
            countCopier.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);

            countCopier.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            countCopier.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);

            // Total is derived from the split and not read from the device. Example: mono 100,
            // suffix 3 = 40, suffix 2 = 10 gives Color 50 and Total 150.
            countCopier.Total = countCopier.Mono + countCopier.Color;
            Statistic.AddCounter(_printerDevice, countCopier);

            //Total
            var countTotal = new Counter(CounterType.Total);
            countTotal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);

            countTotal.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            countTotal.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);

            // Same derivation as the copier, using the column that ends in .1.1.1.x.
            countTotal.Total = countTotal.Mono + countTotal.Color;
            Statistic.AddCounter(_printerDevice, countTotal);

            //Scanner
            var countScanner = new Counter(CounterType.PagesScanAndEmails);
            countScanner.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);

            countScanner.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
            countScanner.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);

            // Same derivation again, using the .1.1.3.x column.
            countScanner.Total = countScanner.Mono + countScanner.Color;
            // Mono is then overwritten with the combined total, while Color keeps only its colour
            // part. Example: mono 100 and colour 50 leave Mono 150 and Color 50.
            countScanner.Mono = countScanner.Total;
            Statistic.AddCounter(_printerDevice, countScanner);

            //Faxes
            var countFaxes = new Counter(CounterType.TransmissionFAX);
            // Fax transmissions are read into Total alone.
            countFaxes.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, countFaxes);

            //pagesPrinted
            var objTotalPages = new Counter(CounterType.PagesePringed);
            objTotalPages.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, objTotalPages);

            //PagesPrinted and Printed-Black
            var objTotalChrPages = new Counter(CounterType.PrintedBlackAndChr);
            // PrintedBlackAndChr is the sum of two separate readings, suffix 4 and suffix 1, under
            // the same column.
            objTotalChrPages.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            objTotalChrPages.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, objTotalChrPages);

            //Service Level 1

            var serviceLevel1 = 0;
            // Picks the service table layout. If row 11 of column 6 parses as an integer, the
            // device is taken to have twelve rows. Otherwise it is taken to have nine, and the
            // same counter types are mapped to different rows. The parsed value itself is only
            // used for this test.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(),
                             out serviceLevel1))
            {
                // In this layout, row n of column 6 is the total, row n of column 7 is the final
                // Mono value and row n of column 8 is Color. Rows 1 to 10 map in order to
                // Service1, Serv2Feed, Serv3Feed, Serv4Feed, Serv5Feed, Serv6Message, Serv7Feed,
                // Serv8Color, Serv9Black and Serv7Message.
                var objCounter = new Counter(CounterType.Service1);
                objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                objCounter.Mono = objCounter.Total;
                objCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                objCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter);

                var objCounter2 = new Counter(CounterType.Serv2Feed);
                objCounter2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                objCounter2.Mono = objCounter2.Total;
                objCounter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                objCounter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter2);

                var objCounter3 = new Counter(CounterType.Serv3Feed);
                objCounter3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                objCounter3.Mono = objCounter3.Total;
                objCounter3.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                objCounter3.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter3);

                var objCounter4 = new Counter(CounterType.Serv4Feed);
                objCounter4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                objCounter4.Mono = objCounter4.Total;
                objCounter4.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                objCounter4.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter4);

                var objCounter5 = new Counter(CounterType.Serv5Feed);
                objCounter5.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                objCounter5.Mono = objCounter5.Total;
                objCounter5.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                objCounter5.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter5);

                var objCounter6 = new Counter(CounterType.Serv6Message);
                objCounter6.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                objCounter6.Mono = objCounter6.Total;
                objCounter6.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                objCounter6.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter6);

                var objCounter7 = new Counter(CounterType.Serv7Feed);
                objCounter7.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                objCounter7.Mono = objCounter7.Total;
                objCounter7.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                objCounter7.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter7);

                var objCounter8 = new Counter(CounterType.Serv8Color);
                objCounter8.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                objCounter8.Mono = objCounter8.Total;
                objCounter8.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                objCounter8.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter8);

                var objCounter9 = new Counter(CounterType.Serv9Black);
                objCounter9.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                objCounter9.Mono = objCounter9.Total;
                objCounter9.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                objCounter9.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter9);

                var objCounter10 = new Counter(CounterType.Serv7Message);
                objCounter10.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                objCounter10.Mono = objCounter10.Total;
                objCounter10.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                objCounter10.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter10);

                // FedMech adds rows 11 and 12 in every column. Example: totals 300 and 20 give 300
                // + 20 = 320. The Mono and Color columns are summed the same way.
                var objFedMech = new Counter(CounterType.FedMech);
                objFedMech.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                objFedMech.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                objFedMech.Mono = objFedMech.Total;
                objFedMech.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                objFedMech.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                objFedMech.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                objFedMech.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                Statistic.AddCounter(_printerDevice, objFedMech);
            }
            else
            {
                // Nine-row layout: rows 1 to 7 map to Serv3Feed, Serv4Feed, Serv5Feed,
                // Serv6Message, Serv8Color, Serv9Black and Serv7Message. Service1, Serv2Feed and
                // Serv7Feed are not produced in this branch, so a given type reads a different row
                // here than in the twelve-row branch.
                var objCounter = new Counter(CounterType.Serv3Feed);
                objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                objCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                objCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter);

                var objCounter2 = new Counter(CounterType.Serv4Feed);
                objCounter2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                objCounter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                objCounter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter2);

                var objCounter3 = new Counter(CounterType.Serv5Feed);
                objCounter3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                objCounter3.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                objCounter3.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter3);

                var objCounter4 = new Counter(CounterType.Serv6Message);
                objCounter4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                objCounter4.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                objCounter4.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter4);

                var objCounter5 = new Counter(CounterType.Serv8Color);
                objCounter5.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                objCounter5.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                objCounter5.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter5);

                var objCounter6 = new Counter(CounterType.Serv9Black);
                objCounter6.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                objCounter6.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                objCounter6.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter6);

                var objCounter7 = new Counter(CounterType.Serv7Message);
                objCounter7.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                objCounter7.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                objCounter7.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, objCounter7);

                // Here FedMech adds rows 8 and 9, in each of the three columns.
                var objFedMech = new Counter(CounterType.FedMech);
                objFedMech.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                objFedMech.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                objFedMech.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                objFedMech.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                objFedMech.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                objFedMech.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, objFedMech);
            }

            //Pages Scaned
            var objPagesScaned = new Counter(CounterType.PagesScaned);
            objPagesScaned.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, objPagesScaned);

            //Pages Scaned Black&Und
            var objPagesScanedBlackUnd = new Counter(CounterType.PagesScanedBlackUnd);
            // Column 2, field 2 of the scan table. Each pair of counters here reads fields 1 and 2
            // of columns 1 to 3.
            objPagesScanedBlackUnd.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2",
                                                                       _printerDevice);
            Statistic.AddCounter(_printerDevice, objPagesScanedBlackUnd);

            //Pages Scaned Color
            var objPagesScanedColor = new Counter(CounterType.PagesScanedColor);
            objPagesScanedColor.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, objPagesScanedColor);

            //ScanMedia Scanned Black&Und
            var objScanMediaScanedBlackUnd = new Counter(CounterType.ScanMediaScanedBlackUnd);
            // ScanMedia counters read field 1 of the same scan table columns that the page
            // counters above read field 2 of.
            objScanMediaScanedBlackUnd.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1",
                                                                           _printerDevice);
            Statistic.AddCounter(_printerDevice, objScanMediaScanedBlackUnd);

            //ScanMedia Scanned Color
            var objScanMediaScanedColor = new Counter(CounterType.ScanMediaScanedColor);
            objScanMediaScanedColor.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1",
                                                                       _printerDevice);
            Statistic.AddCounter(_printerDevice, objScanMediaScanedColor);

            //ScanMedia Printed Black&Und
            var objScanMediaPrintedBlackUnd = new Counter(CounterType.ScanMediaPrintedBlackUnd);
            objScanMediaPrintedBlackUnd.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1",
                _printerDevice);
            Statistic.AddCounter(_printerDevice, objScanMediaPrintedBlackUnd);

            //Pages Copy Switch
            var objPagesCopySwitch = new Counter(CounterType.PagesCopySwitch);
            // The same copy-switch path is read by the other two models in this folder.
            objPagesCopySwitch.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, objPagesCopySwitch);
        }

        /// <summary>
        /// The base call fills SuppliesList first. The loop only changes supplies already in that
        /// list.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // The match ignores case, and an existing part number is never overwritten.
                // Example: description "ABC tk" with an empty part number becomes part number "ABC
                // tk".
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                    supply.PartNumber = supply.Description;
            }
        }
    }
}
