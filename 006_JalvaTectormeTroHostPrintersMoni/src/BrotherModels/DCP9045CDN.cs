/*
 * Reports the capabilities, supplies and page counters of one networked device by querying it over
 * SNMP through SnmpHelper and filling the PrinterDevice held in _printerDevice. The capability
 * overrides set fixed flags without querying anything. LoadSuppliesList reads a maintenance octet
 * string, normalises it into bytes and hands them to PrivateMibInfoMaintenance to parse, then
 * appends selected supplies after the ones the base class loads. LoadCountersList reads fixed
 * per-function counters, then walks a device-side table of typed counters until an index returns
 * nothing, turning each recognised type code into a Counter passed to Statistic.AddCounter.
 * IsColor is read during that walk, so the result depends on whether GetIsColor has already run.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Data;
using JalvaTec.Core.Net.Protocols.SNMP;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Inherits _printerDevice, OIDGeneral and the default supply and counter loading from
    /// BrotherStatistics, and overrides each step for this model.
    /// </summary>
    class DCP9045CDN : BrotherStatistics
    {
        #region Properties

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the device. Every override below reads and writes this same instance, so
        /// nothing is queried until a Get or Load method is called.
        /// </summary>
        public DCP9045CDN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;            
        }

        #endregion

        #region Methods

        /// <summary>
        /// The capability flags are fixed for this model rather than read from the device, so each
        /// of these five overrides just sets its flag to true.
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

        public override void LoadSuppliesList()
        {
            // The standard supplies are loaded first, and anything the maintenance parser yields
            // is appended to that list rather than replacing it.
            base.LoadSuppliesList();

            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // A blank reply means there is nothing to parse, so only the standard supplies are
            // kept.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            // Any failure while converting or parsing is swallowed. SuppliesList is left as the
            // standard load built it, possibly with some parsed entries already appended.
            try
            {
                string[] brInfoMaintenanceArray = null;

                // A reply that already contains " ff" or "-ff" (in any case) is taken as hex text.
                // Otherwise it is treated as raw characters and rendered as hex pairs first.
                if (!(brInfoMaintenance.ToLower().Contains(" ff") || brInfoMaintenance.ToLower().Contains("-ff")))
                {
                    // Code page 28591 (ISO-8859-1) maps each character to one byte of the same
                    // value. BitConverter.ToString then joins the bytes as upper-case hex pairs
                    // with hyphens, so characters 0x01 and 0x04 become "01-04".
                    brInfoMaintenance = BitConverter.ToString((Encoding.GetEncoding(28591)).GetBytes(brInfoMaintenance.Trim()));
                    // Turns 20 bytes that follow the 01-04, 01-03 and 01-02 markers into 00. The
                    // longest pattern of each group runs first. Run shortest-first, 01-04-20-20-20
                    // would become 01-04-00-20-20, and the longer patterns could no longer match.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20", "01-04-00-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20", "01-04-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20", "01-03-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                // Hyphenated text splits into its pairs. With no hyphen the result has a single
                // element, so the text is split on spaces instead; "01 04 FF" gives three pairs.
                brInfoMaintenanceArray = brInfoMaintenance.Trim().Split('-');

                if (brInfoMaintenanceArray.Length == 1)
                {
                    brInfoMaintenanceArray = brInfoMaintenance.Trim().Split(' ');
                }

                List<byte> sourceData = new List<byte>();

                foreach (string stringByte in brInfoMaintenanceArray)
                {
                    // Each piece must be a valid hex byte. An empty or malformed piece throws
                    // FormatException, which the catch below absorbs.
                    sourceData.Add(byte.Parse(stringByte, NumberStyles.HexNumber));
                }

                // DoParser must run before SuppliesList is read, because the parser fills that
                // list from the byte data.
                PrivateMibInfoMaintenance brPrivateMibInfoMaintenance = new PrivateMibInfoMaintenance(sourceData);

                brPrivateMibInfoMaintenance.DoParser();

                // Only black-and-white marker entries and entries whose description mentions
                // "laser" (in any case) are added. All other parsed supplies are dropped.
                foreach (Supply supply in brPrivateMibInfoMaintenance.SuppliesList)
                {
                    if (supply.Type == Host.Business.Supplies.SupplyType.BlackAndWhiteMarker)
                    {
                        _printerDevice.SuppliesList.Add(supply);
                    }

                    if (supply.Description.ToLower().Contains("laser"))
                    {
                        _printerDevice.SuppliesList.Add(supply);
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Does not call the base counter load. Every counter comes from the reads below, and each
        /// is handed to Statistic.AddCounter with this device.
        /// </summary>
        public override void LoadCountersList()
        {
            JalvaTec.tormeTro.Host.Business.Counters.Counter counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPages);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // The copier and printer counters come from the same table, at indexes 4-6 and 1-3.
            // Each group is read as total, colour and mono in index order.
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPageAsCopier);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPageAsPrinter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // The scanner counter has only a total (index 7) and a mono value (index 9). Color is
            // left as the Counter constructor sets it.
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPageAsScanner);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // The fax total is the sum of three readings, indexes 1 to 3 of a separate table.
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPageAsFax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);


            // Probes the type column from index 1 upward until a reply is empty, so maxCounter
            // ends on that first empty index. If indexes 1 to 5 answer and 6 is blank, maxCounter
            // is 6 and the loop below visits 1 to 5. A device with no rows still gives maxCounter
            // 1, and the loop is skipped.
            int maxCounter = 0;
            do
            {
                maxCounter++;

            } while (!string.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + maxCounter, _printerDevice).ToString()));

            int countertype = 0;

            for (int i = 1; i < maxCounter; i++)
            {
                // Each row's type code is read a second time. A reply that is not an integer skips
                // the row, and so does a code with no case below. Each matched value is read from
                // the same index of the neighbouring column (…52.1.1.3.i).
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i, _printerDevice).ToString(), out countertype))
                {
                    // Several codes map to one counter type; 26, 893 and 894 all give TotalMono. A
                    // device that reports more than one of them passes that type to
                    // Statistic.AddCounter more than once.
                    switch (countertype)
                    {
                        case 999:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.Total);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            // Mono copies Total only when the device is not colour. GetIsColor
                            // sets IsColor to true for this model, so once it has run, Mono keeps
                            // its constructor value in every case.
                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 26:
                        case 893:
                        case 894:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalMono);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 898:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalMono_Impressions_In_Print_Buffer_Ready_To_Be_Printed);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 27:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalColor);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 25:
                        case 910:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPrintedWithTwoFacesMono);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 46:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPrintedWithTwoFacesColor);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 45:
                        case 100:
                        case 899:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalColorImpressions);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 890:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPageCopyAsJob);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 891:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.Scanned);
                            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 2:
                        case 892:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalScanedColor);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 3:
                        case 909:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalScanedMono);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 1:
                        case 895:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPage);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 903:
                            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalEmailSent);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);

                            if (!_printerDevice.IsColor)
                                counter.Mono = counter.Total;

                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
