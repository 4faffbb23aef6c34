/*
 * Fixed totals and scan counts are read from set OIDs over SNMP. Per-size print counts are then
 * found by walking the device's size-name rows until a row answers with an empty name. Each name
 * selects which counter type to create, and its count is read from the same row index in the .6.1
 * branch, so names and counts stay paired by row. Supplies are delegated to the JalrovikKM2810
 * table walk.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Net.Protocols;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikKM2820 : JalrovikStatistics
    {
        public JalrovikKM2820(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter counter;
            counter = new Counter(CounterType.TotalImpressao);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter.Mono = counter.Total;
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

            counter = new Counter(CounterType.ScanCopiaMono);
            // ScanCopiaMono and ScanFax each come from a single row; nothing is added to either.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanFax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalImpressaoA3);
            // TotalImpressaoA3 is filled from a fixed row 9, separately from any size counter the
            // walk below adds.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            string temp = null;
            int i = 1;
            // The loop ends only when the name at row i is null or empty. Every other path
            // increments i, so no row is read twice.
            while(true)
            {
                temp = SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.2.1." + i.ToString(), _printerDevice).ToString();
                if(string.IsNullOrEmpty(temp))
                    break;
                // Names are lowercased before matching, so "A4" and "a4" take the same case. A
                // name not listed here is skipped and creates no counter.
                switch (temp.ToLower())
                {
                    case "a4":
                        counter = new Counter(CounterType.ImpressaoA5);
                        break;
                    case "b5":
                        counter = new Counter(CounterType.ImpressaoFolio);
                        break;
                    case "a5":
                        counter = new Counter(CounterType.ImpressaoLegal);
                        break;
                    case "folio":
                        counter = new Counter(CounterType.ImpressaoStatement);
                        break;
                    case "legal":
                        counter = new Counter(CounterType.ImpressaoA3);
                        break;
                    case "letter":
                        counter = new Counter(CounterType.ImpressaoB4);
                        break;
                    case "statement":
                        counter = new Counter(CounterType.ImpressaoLedger);
                        break;
                    case "other1":
                        counter = new Counter(CounterType.ImpressaoOutro);
                        break;
                    // "other2" adds no new counter; it adds row i's value to the existing "other"
                    // counter. If no "other" counter exists, nothing is updated.
                    case "other2":
                        foreach (Counter c in _printerDevice.CountersList)
                            if (c.Type == CounterType.ImpressaoOutro)    
                            {
                                counter = c;
                                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + i.ToString(), _printerDevice);
                                counter.Mono = counter.Total;
                                
                                // This break leaves only the foreach, after the first matching
                                // counter; the outer loop then moves on to the next row.
                                break;
                            }
                        i++;
                        
                        continue;
                    default:
                        i++;
                        continue;
                }

                
                // For a name listed in the switch, the new counter object is updated and
                // added.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + i.ToString(), _printerDevice);
                // Total and Mono both take the count at row i, the same row the name came from.
                // For example, a listed name at row 3 with a count of 500 gives Total 500 and Mono
                // 500.
                counter.Mono = counter.Total;
                Statistic.AddCounter(_printerDevice, counter);
                i++;
            }            
        }

        /// <summary>
        /// Supplies come from the KM-2810 walk unchanged, run by a new JalrovikKM2810 over the same
        /// device.
        /// </summary>
        public override void LoadSuppliesList()
        {
            (new JalrovikKM2810(_printerDevice)).LoadSuppliesList();
        }
    }
}
