/*
 * Reads page counters for one printer through SnmpHelper queries and records them with
 * Statistic.AddCounter. The constructor has to run first, because it stores the device that every
 * query targets. LoadCountersList first adds an all-pages counter whose colour and mono values
 * come from two separate OID readings. It then walks the indexed table of typed counters, adds one
 * counter for each recognised type and adds every value into a running count. That count, or the
 * value of type 999 when one is present, becomes a TotalPrinted counter, which is added only when
 * it is above zero.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Model-specific statistics class that overrides counter loading only.
    /// </summary>
    public class HL4040CN : BrotherStatistics
    {
        #region Constructor
        /// <summary>
        /// Stores the device used by every query in LoadCountersList; unlike HL3040CN, this class
        /// creates no trace.
        /// </summary>
        public HL4040CN(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        #endregion

        public override void LoadCountersList()
        {

            // Colour and mono are read separately from two OIDs, and neither is derived from the
            // total, so they need not add up to it.
            var counter = new Counter(CounterType.TotalAllPages) { Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice) };
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //**********************************
            //iNFORMAÇÕEA SOBRE CONTADOR DE TOTAIS
            //**********************************
            int index = 0;
            //Gerência total de páginas impressas
            do
            {
                // Probes the type entries .52.1.1.2.1, .2, and so on until one returns an empty
                // string, which leaves index one past the last entry that answered. Example:
                // entries 1 to 5 answer and entry 6 is empty, so index ends at 6 and the loop
                // visits 1 to 5. If the first entry is empty, no typed counters are read.
                index++;
            } while (!string.IsNullOrEmpty(SnmpHelper.GetResponse(
                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + index.ToString(), _printerDevice).ToString()));

            // Every category value matched below is added to count, including the service, copy
            // and duplex categories. When the overall total category (999) is reported, its value
            // is used as the printed total instead of the sum.
            int count = 0;
            // Null means no type 999 entry has been seen; if 999 appears more than once, the last
            // value wins.
            int? overallTotal = null;
            for (var i = 1; i < index; i++)
            {
                int typeId = 0;
                // Type text that is not numeric is skipped; the value is read from the .52.1.1.3
                // entry with the same index.
                if (int.TryParse(SnmpHelper.GetResponse(
                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." +
                     i.ToString(), _printerDevice).ToString(), out typeId))
                {
                    // Each recognised id creates a new Counter of its mapped type and adds that
                    // counter's total to count; unlisted ids add to neither. Unlike HL3040CN, this
                    // switch has no colour-device check and never sets Mono.
                    switch (typeId)
                    {
                        case 999:
                            counter = new Counter(CounterType.TotalServiceU26)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            overallTotal = counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        //Copiadora Service-allSize -> TotalCopy
                        case 26:
                        case 893:
                        case 894:
                        // In this class, 898 joins 26, 893 and 894 as TotalCopy, so several
                        // TotalCopy counters can be added for one device.
                        case 898:
                            counter = new Counter(CounterType.TotalCopy)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Impressão Colorida
                        case 27:
                            counter = new Counter(CounterType.TotalPrintC)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);


                            break;

                        //Print Allsize
                        case 25:
                        // Types 25 and 910 both map to TotalPrintBW and both add to count.
                        case 910:
                            counter = new Counter(CounterType.TotalPrintBW)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);

                            break;

                        //Print Duplex
                        case 46:
                            counter = new Counter(CounterType.TotalPrintDuplex)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Printer Print duplex Color
                        case 45:
                        case 100:
                        case 899:
                            // Types 45, 100 and 899 share TotalPrintDuplexColor.
                            counter = new Counter(CounterType.TotalPrintDuplexColor)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);


                            break;

                        //cópias em preto e branco do rede - Duplex LAN or WiFi Quality
                        case 890:
                            counter = new Counter(CounterType.TotalPrintQLanWifiBW)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //cópias em preto e branco do rede - Duplex LAN or WiFi L2
                        case 891:
                            counter = new Counter(CounterType.TotalDuplexLanWifiBlackWhite)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Copiadora L1 
                        case 2:
                        case 892:
                            // Types 2 and 892 map to TotalCopyL1; 3 and 909 map to
                            // TotalCopyColorL1; and 1 and 895 map to TotalCopyMonoL1.
                            counter = new Counter(CounterType.TotalCopyL1)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Copiadora Cor L1 - TotalCopyColorL1
                        case 3:
                        case 909:
                            counter = new Counter(CounterType.TotalCopyColorL1)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;

                        //Copiadora Mono L1
                        case 1:
                        case 895:
                            counter = new Counter(CounterType.TotalCopyMonoL1)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        //Duplex Collor L1 or WiFi Low Quality
                        case 903:
                            // Type 903 is the last mapped id; any other id leaves the switch
                            // without adding a counter or changing count.
                            counter = new Counter(CounterType.TotalDuplexCollorL1OrWifiLowQuality)
                            {
                                Total = SnmpHelper.GetResponseInt32(
                                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." +
                                i.ToString(), _printerDevice)
                            };
                            count += counter.Total;
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                    }

                }
            }
            // Example: type 25 with 400 and type 27 with 100, and no 999 entry, give a count of
            // 500. If a 999 entry reports 800, count becomes 800 whatever the sum was.
            if (overallTotal.HasValue)
            {
                count = overallTotal.Value;
            }
            // A count of zero or less, as when no typed entries answer, adds no TotalPrinted
            // counter.
            if (count > 0)
            {
                Statistic.AddCounter(_printerDevice, new Counter(CounterType.TotalPrinted) { Total = count });
            }
        }
    }
}
