/*
 * Each counter is filled by one SNMP integer read from a fixed OID, and each filled Counter is
 * handed to Statistic.AddCounter with the same stored device. Two counters (ScanFax and Other) are
 * sums of two reads. Supplies are filled after the inherited supply load, and then part numbers
 * are copied from matching descriptions. The constructor only stores the device that every read
 * and every AddCounter call uses.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Counters and supplies for the KM-2560, read from the vendor counter table over SNMP;
    /// supplies reuse the shared Jalrovik logic.
    /// </summary>
    public class JalrovikKM2560 : JalrovikStatistics
    {
        /// <summary>
        /// Only stores the device in the inherited _printerDevice field; nothing is read over SNMP
        /// until a Load method runs.
        /// </summary>
        public JalrovikKM2560(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// One Counter variable is reused, but each block assigns a new Counter before filling it,
        /// so every AddCounter call receives its own object. Mono copies Total for most counters,
        /// while ScanCopia, ScanRede and ScanFax set only Total.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter;
            counter = new Counter(CounterType.TotalImpressao);
            // OIDGeneral is an inherited OID, read the same way as the literal OIDs below.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalImpressaoMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalImpressaoColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Scan);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanCopia);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanRede);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanFax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            // ScanFax adds a second row to the first. For example, rows ending .4 and .1 reading
            // 120 and 30 give a Total of 150.
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //A4
            counter = new Counter(CounterType.ImpressaoA4);
            // The per-size counters read rows 1 to 11 of one branch in block order, from A4 at row
            // 1 to the first half of Other at row 11. Only Total is read, and Mono copies it.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //B5
            counter = new Counter(CounterType.ImpressaoB5);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //A5
            counter = new Counter(CounterType.ImpressaoA5);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //Folio
            counter = new Counter(CounterType.ImpressaoFolio);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //Legal
            counter = new Counter(CounterType.ImpressaoLegal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //Statement
            counter = new Counter(CounterType.ImpressaoStatement);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //Letter
            counter = new Counter(CounterType.ImpressaoLetter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //A3
            counter = new Counter(CounterType.ImpressaoA3);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //B4
            counter = new Counter(CounterType.ImpressaoB4);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //Ledger
            counter = new Counter(CounterType.ImpressaoLedger);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //Other
            counter = new Counter(CounterType.ImpressaoOutro);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
            // Other sums rows 11 and 12, so readings of 7 and 3 give a Total of 10, and Mono
            // copies that sum.
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }


        public override void LoadSuppliesList()
        {
            // The shared Jalrovik supplies are loaded first, so the part-number fill below sees the
            // complete list.
            base.LoadSuppliesList();


            // Matching uses ToLower and a substring test, so "TK" or "tk" anywhere in a
            // description counts. A supply that already has a part number keeps it; a match with
            // no part number gets the whole description as its PartNumber.
            foreach (Supply s in _printerDevice.SuppliesList)
                if (s.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(s.PartNumber))
                    s.PartNumber = s.Description;
        }
    }

}
