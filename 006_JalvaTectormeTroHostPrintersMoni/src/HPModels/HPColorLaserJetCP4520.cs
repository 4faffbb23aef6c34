/*
 * Specialises HP statistics for a colour model. It reports fixed capability flags and two firmware
 * parts joined by "¬". After the base supply load, part numbers are filled from fixed description
 * rows, types are corrected, and collection supplies are dropped. Counters come from the
 * HPFutureSmartDefault and HPNewA4Units loaders; their first Duplex counter is then replaced by
 * one summed here, and copy, scan and duplex-sheet totals are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetCP4520 : HPStatistics
    {
        public HPColorLaserJetCP4520(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// The capability flags are constants for this model and are not read from the device.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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
            _printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Each part is decoded by the inherited hexToString and loses its first two
                // characters before being joined with "¬". Any exception returns String.Empty.
                return
                    hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice))
                        .ToString()
                        .Remove(0, 2) + "¬" +
                    hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice))
                        .ToString()
                        .Remove(0, 2);
            }
            catch
            {
                return String.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            string oidPartNumber = ".1.3.6.1.2.1.43.11.1.1.6.1.";
            // Iterates over a copy so that supplies can be removed from SuppliesList inside the
            // loop without breaking the enumeration.
            foreach (Supply supply in _printerDevice.SuppliesList.ToList())
            {
                if (supply.Type == SupplyType.NotificationsSupply)//21=NotificaÃ§Ã£o
                    supply.Type = SupplyType.Toner;
                if (supply.Description.ToLower().Contains("black"))
                {
                    // The part number is the last space-separated word of the row's reply. Rows 1
                    // to 4 follow the order black, cyan, magenta, yellow, and a description with
                    // several colour words keeps the last match.
                    string[] splitFirmware = SnmpHelper.GetResponse(oidPartNumber + "1", _printerDevice).ToString().Split(' ');
                    supply.PartNumber = splitFirmware[splitFirmware.Length - 1];
                }
                if (supply.Description.ToLower().Contains("cyan"))
                {
                    string[] splitFirmware = SnmpHelper.GetResponse(oidPartNumber + "2", _printerDevice).ToString().Split(' ');
                    supply.PartNumber = splitFirmware[splitFirmware.Length - 1];
                }
                if (supply.Description.ToLower().Contains("magenta"))
                {
                    string[] splitFirmware = SnmpHelper.GetResponse(oidPartNumber + "3", _printerDevice).ToString().Split(' ');
                    supply.PartNumber = splitFirmware[splitFirmware.Length - 1];
                }
                if (supply.Description.ToLower().Contains("yellow"))
                {
                    string[] splitFirmware = SnmpHelper.GetResponse(oidPartNumber + "4", _printerDevice).ToString().Split(' ');
                    supply.PartNumber = splitFirmware[splitFirmware.Length - 1];
                }

                // A supply matched by description or by TransferUnit type becomes
                // IntermediateTransferKit and takes its part number from row 5.
                if (supply.Description.ToLower().Contains("transfer kit") || supply.Type == SupplyType.TransferUnit)
                {
                    supply.Type = SupplyType.IntermediateTransferKit;
                    string[] splitFirmware = SnmpHelper.GetResponse(oidPartNumber + "5", _printerDevice).ToString().Split(' ');
                    supply.PartNumber = splitFirmware[splitFirmware.Length - 1];
                }
                if (supply.Description.ToLower().Contains("collection") || supply.Type == SupplyType.TonerBottle)
                {
                    // Collection units and TonerBottle supplies are removed from the device list;
                    // the checks after this still run on the removed object but no longer affect
                    // the list.
                    _printerDevice.SuppliesList.Remove(supply);
                }
                if (supply.Description.ToLower().Contains("image fuser kit"))
                {
                    supply.Type = SupplyType.Fuser;
                }
            }
        }

        public override void LoadCountersList()
        {
            // Both loaders add their counters to the same device before the cleanup below.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
            new HPNewA4Units(_printerDevice).LoadCountersList();

            // Removes only the first Duplex counter found, so the Duplex counter built at the end
            // of this method replaces it.
            foreach (Counter counterRemove in _printerDevice.CountersList.ToList())
            {
                if (counterRemove.Type == CounterType.Duplex)
                {
                    _printerDevice.CountersList.Remove(counterRemove);
                    break;
                }
            }

            // These counters carry only a Total, read from one vendor OID each, with Mono and
            // Color set to 0.
            Counter counter1 = new Counter(CounterType.Scan);
            counter1.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice);
            counter1.Color = 0;
            counter1.Mono = 0;
            Statistic.AddCounter(_printerDevice, counter1);

            Counter counter2 = new Counter(CounterType.Copy);
            counter2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice);
            counter2.Color = 0;
            counter2.Mono = 0;
            Statistic.AddCounter(_printerDevice, counter2);

            Counter counter3 = new Counter(CounterType.CopyA4) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice), Color = 0, Mono = 0 };
            Statistic.AddCounter(_printerDevice, counter3);

            Counter counter4 = new Counter(CounterType.CopyLetter) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice), Color = 0, Mono = 0 };
            Statistic.AddCounter(_printerDevice, counter4);

            Counter counter5 = new Counter(CounterType.CopyOth) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0", _printerDevice), Color = 0, Mono = 0 };
            Statistic.AddCounter(_printerDevice, counter5);

            Counter counter6 = new Counter(CounterType.DuplexSheets) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice), Color = 0, Mono = 0 };
            Statistic.AddCounter(_printerDevice, counter6);

            var prefixes = new List<int> { 1, 2, 3, 10, 17, 25, 26, 34, 36, 45, 89, 101 };
            var oidDuplexPrefix = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.";
            var oidSimplexPrefix = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.";

            Counter counter7 = new Counter(CounterType.Duplex);
            foreach (int prefix in prefixes)
            {
                counter7.Mono += SnmpHelper.GetResponseInt32(oidDuplexPrefix + prefix + ".0", _printerDevice);
                counter7.Color += SnmpHelper.GetResponseInt32(oidSimplexPrefix + prefix + ".0", _printerDevice);
            }
            counter7.Total = counter7.Mono + counter7.Color;
            Statistic.AddCounter(_printerDevice, counter7);
        }
    }
}
