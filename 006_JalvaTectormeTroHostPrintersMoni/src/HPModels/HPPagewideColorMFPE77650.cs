/*
 * Describes a color model with fixed capability flags, takes supply part numbers from the last
 * word of each description and builds counters from SNMP replies. Several counters arrive as raw
 * byte arrays, which GetValueFromByteArray turns into floating-point numbers and then integers.
 * The mono and color values of three scan and send counters are added into running totals that
 * become the TotalCopied counter, so those reads must happen before it is built. The container
 * counter combines one total with a weighted sum of three mono readings.
 */
#region Using
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Globalization;
#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPPagewideColorMFPE77650 : HPStatistics
    {
        public HPPagewideColorMFPE77650(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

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
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {

                try
                {
                    // The part number is the text after the last space, trimmed. For "Ink X123Y",
                    // LastIndexOf gives 3 and length gives 6, so Substring(3, 6) is " X123Y" and
                    // trims to "X123Y". A description without a space makes first -1, Substring
                    // throws, and the catch clears PartNumber.
                    int first = supply.Description.LastIndexOf(" ");
                    int last = supply.Description.Length - first;
                    string partNumber = supply.Description.Substring(first, last).Trim();

                    // A word of nine characters or fewer is kept unless it contains "none", in
                    // which case PartNumber keeps whatever it held. A longer word counts as no
                    // part number.
                    if (partNumber.Length <= 9)
                    {
                        if (!partNumber.ToLower().Contains("none"))
                        {
                            supply.PartNumber = partNumber;
                        }
                    }
                    else
                    {
                        supply.PartNumber = "";
                    }


                }
                catch
                {
                    supply.PartNumber = "";
                }

                // Placed outside the try, so Other is retyped to MaintenanceKit even when
                // part-number parsing failed.
                if (supply.Type == SupplyType.Other)
                {
                    supply.Type = SupplyType.MaintenanceKit;
                }
            }

        }


        /// <summary>
        /// A null reply gives 0. Otherwise the whole array is reversed, and BitConverter.ToSingle
        /// reads its first four bytes in the machine's byte order. A four-byte reply 41 20 00 00
        /// becomes 10.0f on a little-endian host and then 10. Convert.ToInt32 rounds to the nearest
        /// integer, and a reply of fewer than four bytes makes ToSingle throw.
        /// </summary>
        private int GetValueFromByteArray(string oid)
        {
            int value = 0;

            byte[] result = (byte[])SnmpHelper.GetResponseArray(oid, _printerDevice);

            if (result != null)
            {
                Array.Reverse(result, 0, result.Length);
                value = Convert.ToInt32(BitConverter.ToSingle(result, 0), CultureInfo.InvariantCulture);
            }

            return value;
        }

        public override void LoadCountersList()
        {
            // Running sums of the mono and color values read below; they feed TotalCopied.
            int valueMonoTemp = 0;
            int valueColorTemp = 0;

            Counter columnTotal = new Counter(CounterType.Total15);

            columnTotal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, columnTotal);

            //ScanJobs-Copied
            Counter scanJobsCopiedCounter = new Counter(CounterType.ScanJobsCopied);

            scanJobsCopiedCounter.Mono = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.1.0");
            valueMonoTemp = valueMonoTemp + scanJobsCopiedCounter.Mono;
            scanJobsCopiedCounter.Color = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.2.1.0");
            valueColorTemp = valueColorTemp + scanJobsCopiedCounter.Color;
            scanJobsCopiedCounter.Total = scanJobsCopiedCounter.Mono + scanJobsCopiedCounter.Color;

            Statistic.AddCounter(_printerDevice, scanJobsCopiedCounter);

            //ScanJobsRetrieved-Copied
            Counter scanJobsRetrievedCopiedCounter = new Counter(CounterType.ScanJobsRetrievedCopied);

            scanJobsRetrievedCopiedCounter.Mono = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.2.0");
            valueMonoTemp = valueMonoTemp + scanJobsRetrievedCopiedCounter.Mono;
            scanJobsRetrievedCopiedCounter.Color = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.2.2.0");
            valueColorTemp = valueColorTemp + scanJobsRetrievedCopiedCounter.Color;
            scanJobsRetrievedCopiedCounter.Total = scanJobsRetrievedCopiedCounter.Mono + scanJobsRetrievedCopiedCounter.Color;

            Statistic.AddCounter(_printerDevice, scanJobsRetrievedCopiedCounter);

            //TotalSent
            Counter totalSentCounter = new Counter(CounterType.TotalSent);

            // TotalSent has only a mono reading, so it adds to valueMonoTemp alone.
            totalSentCounter.Mono = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.3.0");
            totalSentCounter.Total = totalSentCounter.Mono;

            valueMonoTemp = valueMonoTemp + totalSentCounter.Mono;

            Statistic.AddCounter(_printerDevice, totalSentCounter);

            //Total Copied
            Counter totalCopiedCounter = new Counter(CounterType.TotalCopied);

            // Built last from the running sums. With copied 100 mono and 40 color, retrieved 10
            // and 5, and sent 20, this counter gets Mono 130, Color 45 and Total 175.
            totalCopiedCounter.Mono = valueMonoTemp;
            totalCopiedCounter.Color = valueColorTemp;
            totalCopiedCounter.Total = totalCopiedCounter.Mono + totalCopiedCounter.Color;

            Statistic.AddCounter(_printerDevice, totalCopiedCounter);

            //  Impressões econômicas mono e cor
            Counter totalPrintMonoEconority = new Counter(CounterType.TotalPrintMonoEconority);
            totalPrintMonoEconority.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            totalPrintMonoEconority.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            totalPrintMonoEconority.Total = totalPrintMonoEconority.Mono + totalPrintMonoEconority.Color;
            Statistic.AddCounter(_printerDevice, totalPrintMonoEconority);

            //Paper Jams
            Counter totalJamLog = new Counter(CounterType.TotalJamLog);
            totalJamLog.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalJamLog);

            //Total Container
            Counter totalContainer = new Counter(CounterType.TotalContainer);
            totalContainer.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0", _printerDevice);

            // Mono counts the second reading twice: readings of 300, 50 and 100 give 300 + 100 +
            // 100 = 500.
            totalContainer.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.27.0", _printerDevice);
            totalContainer.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.27.0", _printerDevice) * 2;
            totalContainer.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.27.0", _printerDevice);

            // Color is Total minus Mono only when IsColor is already set, for example by
            // GetIsColor. Total 1000 with Mono 500 gives Color 500; otherwise Color is not
            // assigned here.
            if (_printerDevice.IsColor)
            {
                totalContainer.Color = (int)totalContainer.Total - (int)totalContainer.Mono;
            }

            Statistic.AddCounter(_printerDevice, totalContainer);
        }
    }
}
