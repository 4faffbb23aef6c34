/*
 * Builds the counter list for one Lexmark model by reading integer values over SNMP and storing
 * every value in both the Mono and Total fields of a Counter, which is then passed to
 * Statistic.AddCounter. The steps run in a fixed order. A general picked total is read first, and
 * a rejected figure is derived from it. Printed pages are summed from two reads. A per-paper-size
 * table is then walked by index, and each row's ID is mapped to a counter type through
 * GetCounterTypeFromIDLexmark. Finally, entries of the device's counter list that share a type are
 * merged into one entry per type, and the list is replaced.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using System;
    using System.Collections.Generic;

    public class LexmarkMS610dn : LexmarkStatistics
    {
        /// <summary>
        /// Stores the device that every loader in the class reads from and writes into.
        /// </summary>
        public LexmarkMS610dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {

            //PaperPrintedPicked
            var newCounter = new Counter(CounterType.PaperPrintedPicked);
            // Total and Mono take the same general reading. Total is read again just below, so
            // this counter has to be built before newCounter is reassigned.
            newCounter.Total = newCounter.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);

            //Pages reject
            int emptyPage = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.2", _printerDevice);
            // The rejected count is twice the gap between the general total and the second
            // reading. For example, a total of 1000 and a reading of 900 give (1000 - 900) * 2 =
            // 200. A reading above the total gives a negative count.
            emptyPage = (newCounter.Total - emptyPage) * 2;
            newCounter = new Counter(CounterType.PaperPrintedRejected)
            {
                Total = emptyPage,
                Mono = emptyPage
            };
            Statistic.AddCounter(_printerDevice, newCounter);

            //Print
            newCounter = new Counter(CounterType.PaperPrinted)
            {
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.9", _printerDevice)
            };
            // Printed pages are the sum of two separate readings. For example, 400 and 150 give
            // 550, and Total then mirrors Mono.
            newCounter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.11", _printerDevice);
            newCounter.Total = newCounter.Mono;
            Statistic.AddCounter(_printerDevice, newCounter);

            // Rows 1 to 199 are tried one by one. A row is used only when its first reading parses
            // as an integer, so rows with a non-numeric response are skipped without ending the
            // loop.
            for (var i = 1; i < 200; i++)
            {
                int res = 0;
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.2.2.1.2.1." + i, _printerDevice).ToString(), out res))
                {
                    // The parsed integer is treated as a paper-size ID. An ID missing from the
                    // switch still produces a counter, of type CounterType.Undefined. The value
                    // comes from the same index under the second OID prefix.
                    newCounter = new Counter(GetCounterTypeFromIDLexmark(res))
                    {
                        Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.2.1.6.1." + i, _printerDevice)
                    };
                    newCounter.Total = newCounter.Mono;
                    Statistic.AddCounter(_printerDevice, newCounter);
                }
            }

            //Remove duplicates

            var cList = new List<Counter>();
            // For each entry, the inner loop sums Mono and Total over every entry of the same
            // type, itself included. Each cList item therefore already holds the full total for
            // its type, and items of one type in cList are identical. Example: A=5, B=3, A=2
            // becomes A=7, B=3, A=7.
            foreach (var item in _printerDevice.CountersList)
            {
                var newItem = new Counter();
                foreach (var item01 in _printerDevice.CountersList)
                {
                    if (item.Type == item01.Type)
                    {
                        newItem.Type = item.Type;
                        newItem.Mono += item01.Mono;
                        newItem.Total += item01.Total;
                    }
                }
                cList.Add(newItem);
            }
            // The device gets a new list, and only the first cList item of each type is kept, in
            // first-occurrence order. The example above ends as A=7, B=3.
            _printerDevice.CountersList = new List<Counter>();
            foreach (var counter01 in cList)
            {
                if (!_printerDevice.CountersList.Exists(e => (e.Type == counter01.Type)))
                    _printerDevice.CountersList.Add(counter01);
            }
        }

        /// <summary>
        /// Maps a paper-size ID read from the device to a counter type. Several IDs share a type: 9
        /// and 13 both give PrintMonoLegal, and 64 and 96 both give ScanColorA3. Such rows are
        /// summed by the merge step in LoadCountersList. Any other ID returns
        /// CounterType.Undefined.
        /// </summary>
        private static CounterType GetCounterTypeFromIDLexmark(int lemarkPaperSizeID)
        {
            switch (lemarkPaperSizeID)
            {
                case 3: return CounterType.PrintMonoA3;
                case 4: return CounterType.PrintMonoA4;
                case 8: return CounterType.PrintMonoLetter;
                case 9: return CounterType.PrintMonoLegal;
                case 10: return CounterType.PrintMonoExecutive;
                case 11: return CounterType.PrintMonoA5;
                case 12: return CounterType.PrintMonoA6;
                case 13: return CounterType.PrintMonoLegal;
                case 14: return CounterType.PrintMonoB4;
                case 15: return CounterType.PrintMonoB5;
                case 16: return CounterType.PrintMonoB6;
                case 17: return CounterType.PrintMonoEnvA;
                case 18: return CounterType.PrintMonoEnv1;
                case 19: return CounterType.PrintMonoEnv2;
                case 20: return CounterType.PrintMonoEnv3;
                case 64: return CounterType.ScanColorA3;
                case 65: return CounterType.ScanColorA4;
                case 66: return CounterType.ScanColorLetter;
                case 67: return CounterType.ScanMonoA5;
                case 68: return CounterType.ScanMonoA6;
                case 69: return CounterType.ScanMonoA7;
                case 70: return CounterType.ScanMonoA8;
                case 72: return CounterType.ScanMonoExecutive;
                case 73: return CounterType.ScanMonoLegal;
                case 74: return CounterType.ScanMonoB4;
                case 75: return CounterType.ScanMonoB5;
                case 76: return CounterType.ScanMonoB6;
                case 77: return CounterType.ScanMonoInvoice;
                case 78: return CounterType.ScanMonoEnv;
                case 80: return CounterType.ColorCopiesA3;
                case 81: return CounterType.ColorCopiesA4;
                case 82: return CounterType.ColorCopiesA5;
                case 83: return CounterType.ColorCopiesA6;
                case 84: return CounterType.ColorCopiesA7;
                case 85: return CounterType.ColorCopiesA8;
                case 86: return CounterType.ColorCopiesExecutive;
                case 96: return CounterType.ScanColorA3;
                case 97: return CounterType.ScanColorA4;
                case 98: return CounterType.ScanColorLetter;
                case 99: return CounterType.ScanMonoA5;
                case 100: return CounterType.ScanMonoA6;
                case 101: return CounterType.ScanMonoA7;
                case 102: return CounterType.ScanMonoA8;
                case 104: return CounterType.ScanMonoExecutive;
                case 105: return CounterType.ScanMonoLegal;
                case 106: return CounterType.ScanMonoB4;
                case 107: return CounterType.ScanMonoB5;
                case 108: return CounterType.ScanMonoB6;
                case 109: return CounterType.ScanMonoInvoice;
                case 110: return CounterType.ScanMonoEnv;
                case 112: return CounterType.ColorCopiesA3;
                case 113: return CounterType.ColorCopiesA4;
                case 114: return CounterType.ColorCopiesA5;
                case 115: return CounterType.ColorCopiesA6;
                case 116: return CounterType.ColorCopiesA7;
                case 117: return CounterType.ColorCopiesA8;
                case 118: return CounterType.ColorCopiesExecutive;
                case 136: return CounterType.ScanMonoExecutive;
                case 137: return CounterType.ScanMonoLegal;
                case 138: return CounterType.ScanMonoB4;
                case 139: return CounterType.ScanMonoB5;
                case 140: return CounterType.ScanMonoB6;
                case 141: return CounterType.ScanMonoInvoice;
                case 142: return CounterType.ScanMonoEnv;

                default:
                    return CounterType.Undefined;
            }
        }

        /// <summary>
        /// Names general page-count categories. The numbers fall in blocks of 16: print from 16,
        /// copy from 32, fax from 48, blank from 64 and page counts from 80.
        /// </summary>
        private enum PaperGeneralCountType
        {
            TotalPicked = 1,
            TotalSafe = 2,
            TotalMonoSafe = 3,
            TotalColorSafe = 4,
            PrintNHold = 5,
            UsbDirect = 6,
            PrintTotal = 16,
            PrintMono = 17,
            PrintColor = 18,
            CopyTotal = 32,
            CopyMono = 33,
            CopyColor = 34,
            FaxTotal = 48,
            FaxMono = 49,
            FaxColor = 50,
            BlankTotal = 64,
            BlankPrint = 65,
            BlankCopy = 66,
            BlankFax = 67,
            PrinterPageCount = 80,
            ModularPageCount = 81,
        }
    }
}
