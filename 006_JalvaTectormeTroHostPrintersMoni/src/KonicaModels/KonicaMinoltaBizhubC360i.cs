/*
 * Reads firmware, supply and counter data for a Konica Minolta device over SNMP, with table
 * indexes fixed for this model. Firmware text is built by pairing description and value leaves for
 * a fixed set of indexes. Supplies start from the base class list and add a waste entry. Counters
 * start from a shared default engine, are pruned to an allow-list of types, and then gain
 * model-specific counters read from fixed rows of one table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;
using System.Net.Sockets;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    /// <summary>
    /// Model-specific overrides of KonicaStatistics. Every query targets the PrinterDevice given at
    /// construction.
    /// </summary>
    public class KonicaMinoltaBizhubC360i : KonicaStatistics
    {
        public KonicaMinoltaBizhubC360i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Produces "description value" pairs joined by "¬", with no separator after the final
        /// pair. For indexes 1 and 50 the shape is "d1 v1¬…¬d50 v50".
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string firmwareVersion = string.Empty;
            // 28 indexes, each costing two SNMP requests, so a call makes 56 requests.
            List<int> indexFirmwares = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 39, 40, 42, 50 };

            int lastIndex = indexFirmwares.Last();

            string oidValue = ".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.";
            string oidDescription = ".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.";

            foreach (int index in indexFirmwares)
            {
                // The last pair is detected by comparing values, which relies on 50 appearing only
                // once in the list.
                if (index != lastIndex)
                {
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
            // The base list is loaded first. The waste entry is then added through
            // Statistic.AddSupply after it.
            base.LoadSuppliesList();

            // Get WasteToner
            Supply wasteToner = new Supply(SupplyType.WastBag);
            wasteToner.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.13", _printerDevice).ToString();
            wasteToner.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.13", _printerDevice);
            // StatusRemain and Level read the same OID, so both hold the same number.
            wasteToner.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.13", _printerDevice);
            wasteToner.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.13", _printerDevice);
            wasteToner.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, wasteToner);
        }

        public override void LoadCountersList()
        {
            // The shared engine fills the device's counter list first. RemovePapers then prunes
            // that list before any model-specific counter exists, so pruning touches only the
            // engine's output.
            new KonicaDefaultEngine(_printerDevice).LoadCountersList();
            this.RemovePapers();

            // These reads use fixed row suffixes 14 to 21 and 23. Each value is added with no
            // positive check, so a zero reading still produces a counter.
            Counter counter = new Counter(CounterType.PrinterCount_Link_Black);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            Counter counter2 = new Counter(CounterType.PrinterCount_Link_Colour);
            counter2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.15", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter2);

            Counter counter3 = new Counter(CounterType.PrinterCount_Secured_Black);
            counter3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.16", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter3);

            Counter counter4 = new Counter(CounterType.PrinterCount_Secured_Monochromatic);
            counter4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.17", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter4);

            Counter counter5 = new Counter(CounterType.PrinterCount_11);
            counter5.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.18", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter5);

            Counter counter6 = new Counter(CounterType.PrinterCount_12);
            counter6.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.19", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter6);

            Counter counter7 = new Counter(CounterType.PrinterCount_13);
            counter7.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.20", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter7);

            Counter counter8 = new Counter(CounterType.ScannerCount_Send_Copy_Colour);
            counter8.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.21", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter8);

            Counter counter9 = new Counter(CounterType.ScannerCount_Send_Copy_Black);
            counter9.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter9);
        }

        /// <summary>
        /// Keeps only the 15 listed counter types and removes every other counter from the device
        /// list.
        /// </summary>
        private void RemovePapers()
        {
            // The loop iterates a ToList copy, so it can remove from CountersList without
            // enumerating the collection it is changing.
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
                    || counter.Type.Equals(CounterType.ScannerCount_Toner)
                    || counter.Type.Equals(CounterType.PrinterCount_13)
                    || counter.Type.Equals(CounterType.PrinterCount_12)
                    || counter.Type.Equals(CounterType.PrinterCount_11)))
                {
                    continue;
                }
                this._printerDevice.CountersList.Remove(counter);
            }
        }
    }
}
