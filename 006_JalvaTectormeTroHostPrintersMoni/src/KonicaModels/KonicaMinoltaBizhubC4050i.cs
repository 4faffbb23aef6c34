/*
 * Reads firmware, supply and counter data for a Konica Minolta device over SNMP, with indexes
 * tuned to this model. The firmware string pairs description and value leaves across a fixed index
 * set. Supplies extend the base list with a waste entry at index 9. Counters come from the shared
 * default engine, are cut down to an allow-list, and then gain six counters read from fixed table
 * rows.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// KonicaStatistics overrides whose every query targets the PrinterDevice stored by the
    /// constructor.
    /// </summary>
    public class KonicaMinoltaBizhubC4050i : KonicaStatistics
    {
        public KonicaMinoltaBizhubC4050i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            string firmwareVersion = string.Empty;
            // 29 indexes at two SNMP requests each, so a call makes 58 requests. 43 must stay
            // unique because the last pair is found by value.
            List<int> indexFirmwares = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 32, 33, 35, 43 };

            int lastIndex = indexFirmwares.Last();

            string oidValue = ".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.";
            string oidDescription = ".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.";

            foreach (int index in indexFirmwares)
            {
                if (index != lastIndex)
                {
                    // Each pair except the last is followed by "¬", so "d1 v1¬d2 v2" is the result
                    // for two entries.
                    firmwareVersion += SnmpHelper.GetResponse(oidDescription + index.ToString(), _printerDevice).ToString() + " " + SnmpHelper.GetResponse(oidValue + index.ToString(), _printerDevice).ToString() + "¬";
                }
                else
                {
                    firmwareVersion += SnmpHelper.GetResponse(oidDescription + index.ToString(), _printerDevice).ToString() + " " + SnmpHelper.GetResponse(oidValue + index.ToString(), _printerDevice).ToString();
                }
            }
            return firmwareVersion;
        }

        public override void LoadSuppliesList()
        {
            // The base supplies are loaded before the waste entry is appended.
            base.LoadSuppliesList();
            // Get WasteToner
            Supply wasteToner = new Supply(SupplyType.WastBag);
            wasteToner.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.9", _printerDevice).ToString();
            wasteToner.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.9", _printerDevice);
            // Level and StatusRemain are read from the same OID and hold the same value.
            wasteToner.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.9", _printerDevice);
            wasteToner.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.9", _printerDevice);
            wasteToner.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, wasteToner);
        }

        public override void LoadCountersList()
        {
            // The engine's counters are pruned by RemovePapers before the model counters are
            // added, so the later additions are never filtered.
            new KonicaDefaultEngine(_printerDevice).LoadCountersList();
            this.RemovePapers();

            Counter counter = new Counter(CounterType.PrinterCount_Link_Colour);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            Counter counter2 = new Counter(CounterType.PrinterCount_Secured_Monochromatic);
            counter2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter2);

            Counter counter3 = new Counter(CounterType.PrinterCount_11);
            // PrinterCount_11, _12 and _13 are absent from this model's allow-list, but they
            // survive because they are added after pruning. Like the others here, each is added
            // even when it reads 0.
            counter3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter3);

            Counter counter4 = new Counter(CounterType.PrinterCount_12);
            counter4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter4);

            Counter counter5 = new Counter(CounterType.PrinterCount_13);
            counter5.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.15", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter5);

            Counter counter6 = new Counter(CounterType.ScannerCount_Send_Copy_Black);
            counter6.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.16", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter6);
        }

        /// <summary>
        /// Retains the 12 listed types and removes every other counter the engine produced.
        /// </summary>
        private void RemovePapers()
        {
            // Removal works against a ToList copy, so the live CountersList can change while the
            // loop runs.
            foreach (Counter counter in this._printerDevice.CountersList.ToList())
            {
                if (!(counter.Type.Equals(CounterType.PrinterCount_Link_Black)
                    || counter.Type.Equals(CounterType.PrinterCount_Link_Colour)
                    || counter.Type.Equals(CounterType.PrinterCount_Secured_Colour)
                    || counter.Type.Equals(CounterType.PrinterCount_Secured_Black)
                    || counter.Type.Equals(CounterType.PrinterCount_Secured_Monochromatic)
                    || counter.Type.Equals(CounterType.PrinterCount_25)
                    || counter.Type.Equals(CounterType.PrinterCount_5)
                    || counter.Type.Equals(CounterType.PrinterCount_CopyJob_Monochrome)
                    || counter.Type.Equals(CounterType.ScannerCount_Send_Copy_Colour)
                    || counter.Type.Equals(CounterType.ScannerCount_Fax)
                    || counter.Type.Equals(CounterType.ScannerCount_Send_Copy_Black)
                    || counter.Type.Equals(CounterType.ScannerCount_Toner)))
                {
                    continue;
                }

                this._printerDevice.CountersList.Remove(counter);
            }
        }
    }
}
