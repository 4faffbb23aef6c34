/*
 * Reads a fixed set of counters from a device over SNMP using SnmpHelper.GetResponseInt32. Instead
 * of building a list, it passes each counter to Statistic.AddCounter for that device, whatever its
 * reading. Mixed counters are built from separate color and mono readings whose sum becomes the
 * total. Paper-size counters are read from fixed slots of the paper table, without looking up each
 * slot's type code. KonicaMinolta215 delegates its counter loading to this class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.OID.Helpers;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class KonicaDefaultEngine : KonicaStatistics
    {
        /// <summary>
        /// Only stores the device. No trace is created, so this class writes no log messages
        /// itself.
        /// </summary>
        public KonicaDefaultEngine(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Each counter is created, filled and passed to Statistic.AddCounter in turn, with no
        /// positive check, so zero readings are handed on as well.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter totalCounter = new Counter(CounterType.Total);
            totalCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, totalCounter);

            // Print Color sums two readings and Mono takes one; Total is their sum. Example: Mono
            // 300 and Color 50 + 20 give Total 370.
            Counter printCounter = new Counter(CounterType.Print);
            printCounter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            printCounter.Color += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice);
            printCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            printCounter.Total = printCounter.Mono + printCounter.Color;
            Statistic.AddCounter(_printerDevice, printCounter);

            // Copy takes three color readings and one mono reading. Example: Mono 200 and Color 30
            // + 20 + 10 give Total 260.
            Counter copyCounter = new Counter(CounterType.Copy);
            copyCounter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            copyCounter.Color += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice);
            copyCounter.Color += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice);
            copyCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            copyCounter.Total = copyCounter.Mono + copyCounter.Color;
            Statistic.AddCounter(_printerDevice, copyCounter);

            // Fax has no mono/color split. Its Total adds the two readings that KonicaColor keeps
            // as separate sent and received counters.
            Counter faxCounter = new Counter(CounterType.Fax);
            faxCounter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice);
            faxCounter.Total += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, faxCounter);

            // The scan readings are split across two counters: those ending in .2 feed ScanColor
            // and those ending in .1 feed ScanBW. In each, the 7.1 entry is Mono and the 7.2 and
            // 7.4 entries are Color. The 7.3 entries, which KonicaColor also counts, are not read
            // here.
            Counter scanColorCounter = new Counter(CounterType.ScanColor);
            scanColorCounter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice);
            scanColorCounter.Color += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.2", _printerDevice);
            scanColorCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            scanColorCounter.Total = scanColorCounter.Mono + scanColorCounter.Color;
            Statistic.AddCounter(_printerDevice, scanColorCounter);

            Counter scanBwCounter = new Counter(CounterType.ScanBW);
            scanBwCounter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice);
            scanBwCounter.Color += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.1", _printerDevice);
            scanBwCounter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            scanBwCounter.Total = scanBwCounter.Mono + scanBwCounter.Color;
            Statistic.AddCounter(_printerDevice, scanBwCounter);

            Counter duplexCounter = new Counter(CounterType.Duplex);
            duplexCounter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, duplexCounter);

            // Scan and ScanToEmail are single readings added independently. Unlike KonicaColor,
            // there is no fallback between the general and the specific scan count.
            Counter scanCounter = new Counter(CounterType.Scan);
            scanCounter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanCounter);

            Counter scanToEmailCounter = new Counter(CounterType.ScanToEmail);
            scanToEmailCounter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, scanToEmailCounter);

            #region Paper Size Counter
            // Each paper counter reads one fixed slot of the count table (slots 1 to 10, 22 and
            // 23) and ignores that slot's type code. Moving a size to another slot on the device
            // therefore changes which counter receives its count.
            Counter counterA3 = new Counter(CounterType.A3);
            counterA3.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterA3);

            Counter counterTabloid = new Counter(CounterType.Tabloid);
            counterTabloid.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.8", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTabloid);

            Counter countLetter = new Counter(CounterType.Letter);
            countLetter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, countLetter);

            Counter counterLedgerA3 = new Counter(CounterType.LedgerA3);
            counterLedgerA3.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.6", _printerDevice);    
            Statistic.AddCounter(_printerDevice, counterLedgerA3);

            Counter counterA4 = new Counter(CounterType.A4);
            counterA4.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterA4);

            Counter counterA5 = new Counter(CounterType.A5);
            counterA5.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.4", _printerDevice);            
            Statistic.AddCounter(_printerDevice, counterA5);

            Counter counterPaperLegal = new Counter(CounterType.PaperLegal);
            counterPaperLegal.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterPaperLegal);

            Counter counterFullSize = new Counter(CounterType.FullSize);
            counterFullSize.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterFullSize);

            Counter counterPaperMono = new Counter(CounterType.PaperMono);
            counterPaperMono.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterPaperMono);

            Counter counterPaperFolio30x42 = new Counter(CounterType.PaperFolio30x42);
            counterPaperFolio30x42.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.22", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterPaperFolio30x42);

            Counter counterPaperArchD = new Counter(CounterType.PaperArchD);
            counterPaperArchD.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterPaperArchD);

            Counter counterStapleCount = new Counter(CounterType.StapleCount);
            // Slot 10 is treated as the staple count here, whereas KonicaColor recognises staples
            // by type code 1 in any slot.
            counterStapleCount.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.10", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterStapleCount);

            #endregion
        }
    }
}
