/*
 * Collects SNMP statistics for one Brother model and writes everything onto the PrinterDevice
 * given to the constructor, held in the inherited _printerDevice field. The firmware is a single
 * cleaned vendor string, and the capability flags are set to true without querying the device.
 * Supplies are decoded from a maintenance blob through PrivateMibInfoMaintenance and replace the
 * device's supply list outright; the base loader is used only when the response is empty. Counters
 * are built from scratch here, each one created, filled from vendor OIDs and registered through
 * Statistic.AddCounter, and the base counter loader is never called.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class MFCL8610CDW : BrotherStatistics
    {
        public MFCL8610CDW(PrinterDevice printerDevice)
        {
            // Stores the device in the inherited field that every override below reads from and
            // writes to.
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Reads only one firmware OID, and the result is that cleaned value alone, not
            // combined with the base firmware.
            string firmwareString = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.10", this._printerDevice).ToString();
            try
            {
                // Keeps the text from the first '=' on, turns quotes and '=' into spaces and
                // trims, so 'x = "1.2"' yields '1.2'. With no '=', IndexOf returns -1 and Remove
                // throws, so the catch returns the raw text unchanged.
                return firmwareString.Remove(0, firmwareString.IndexOf('=')).Replace('"', ' ').Replace('=', ' ').Trim();
            }
            catch
            {
                return firmwareString;
            }
        }

        /// <summary>
        /// The capability overrides below set their flag to true unconditionally instead of reading
        /// it from the device.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            string brInfoMaintenance;

            brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", this._printerDevice).ToString();

            // An empty or whitespace-only maintenance response hands supply loading entirely to
            // the base class.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] brInfoValues = null;

                // Text that already contains ' ff' or '-ff' is taken as hex byte text; anything
                // else is treated as raw bytes and converted below.
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    // Each character becomes one byte under ISO-8859-1 (code page 28591), and
                    // BitConverter renders the bytes as dash-separated hex pairs.
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));
                    // The 0x20 (space) bytes that follow 01-04, 01-03 or 01-02 are rewritten as
                    // 00, longest pattern first, so '01-04-20-20-20' becomes '01-04-00-00-00'.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                brInfoValues = brInfoMaintenance.Trim().Split(new char[] { '-' });

                // A single token means the text had no dash, so it is split on spaces instead.
                if (brInfoValues.Length == 1)
                {
                    brInfoValues = brInfoMaintenance.Trim().Split(new char[] { ' ' });
                }

                List<byte> bytesMaintenance = new List<byte>();

                foreach (string info in brInfoValues)
                {
                    // A token that is not a valid hex byte, including an empty one from doubled
                    // separators, throws and ends in the catch below.
                    bytesMaintenance.Add(byte.Parse(info, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance mibInfoMaintenance = new PrivateMibInfoMaintenance(bytesMaintenance);
                mibInfoMaintenance.DoParser();

                // Iterates a copy so that entries can be removed inside the loop. Descriptions
                // with 'ink' or 'unit' are dropped, and the later type checks win, so 'belt'
                // together with 'laser' gives Reader.
                foreach (Supply supply in new List<Supply>(mibInfoMaintenance.SuppliesList))
                {
                    if (supply.Description.ToLower().Contains("ink") || supply.Description.ToLower().Contains("unit"))
                    {
                        mibInfoMaintenance.SuppliesList.Remove(supply);
                    }

                    if (supply.Description.ToLower().Contains("belt"))
                    {
                        supply.Type = SupplyType.TransferBelt;
                    }

                    if (supply.Description.ToLower().Contains("laser"))
                    {
                        supply.Type = SupplyType.Reader;
                    }
                    if (supply.Description.ToLower().Contains("pf kit"))
                    {
                        supply.Type = SupplyType.FeedRoller;
                    }
                }

                // The parsed list replaces the device's supplies directly, so every capacity and
                // status comes from the parser alone.
                this._printerDevice.SuppliesList = mibInfoMaintenance.SuppliesList;

            }
            catch (Exception exC)
            {
                // The rethrown message carries the current response text, possibly already in hex
                // form, plus the inner message and stack trace text.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + exC.Message + " Stack trace: " + exC.StackTrace);
            }

        }

        public override void LoadCountersList()
        {
            // OIDGeneral is inherited; its single value becomes the total of a PagePrinted counter
            // with no color or mono split.
            Counter totalPagesInColorAndBlackCounter = new Counter(CounterType.PagePrinted);
            totalPagesInColorAndBlackCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            // Each counter is fully filled before Statistic.AddCounter is called for it.
            Statistic.AddCounter(this._printerDevice, totalPagesInColorAndBlackCounter);

            // The print, copy, scan and scan-job counters each read three consecutive OIDs for
            // total, color and mono: .1 to .3, .7 to .9, .13 to .15 and .17 to .19.
            Counter printTotalsAndFormatsCounter = new Counter(CounterType.Print);
            printTotalsAndFormatsCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", this._printerDevice);
            printTotalsAndFormatsCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", this._printerDevice);
            printTotalsAndFormatsCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, printTotalsAndFormatsCounter);

            Counter copiesTotalsAndFormatsCounter = new Counter(CounterType.Copy);
            copiesTotalsAndFormatsCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", this._printerDevice);
            copiesTotalsAndFormatsCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", this._printerDevice);
            copiesTotalsAndFormatsCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, copiesTotalsAndFormatsCounter);

            Counter scanQuantityAndImagesCounter = new Counter(CounterType.Scann);
            scanQuantityAndImagesCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.13", this._printerDevice);
            scanQuantityAndImagesCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.14", this._printerDevice);
            scanQuantityAndImagesCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.15", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, scanQuantityAndImagesCounter);

            Counter scanDocsAndJobsCounter = new Counter(CounterType.ScannerJobs);
            scanDocsAndJobsCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.17", this._printerDevice);
            scanDocsAndJobsCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.18", this._printerDevice);
            scanDocsAndJobsCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.19", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, scanDocsAndJobsCounter);

            Counter blankPagesCounter = new Counter(CounterType.ScannerLayouts);
            // Blank pages, max per job and fax read only a total, from the entries .1, .2 and .3
            // of the 54.2.2.1.3 subtree.
            blankPagesCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, blankPagesCounter);

            Counter maxPerJobCounter = new Counter(CounterType.MaxPerJob);
            maxPerJobCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, maxPerJobCounter);

            Counter faxCounter = new Counter(CounterType.Fax);
            faxCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, faxCounter);

            Counter pagesPerOneSidePrintedCounter = new Counter(CounterType.PagesForOneSidePrinted);
            // Each field is the sum of two OIDs six apart: total is .4 plus .10, color is .5 plus
            // .11 and mono is .6 plus .12. If they return 100 and 20, the total is 120.
            pagesPerOneSidePrintedCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", this._printerDevice)
                                                    + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.10", this._printerDevice);
            pagesPerOneSidePrintedCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", this._printerDevice)
                                                    + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.11", this._printerDevice);
            pagesPerOneSidePrintedCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", this._printerDevice)
                                                    + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.12", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, pagesPerOneSidePrintedCounter);
        }
    }

}
