/*
 * Builds the statistics for one printer model mostly from SNMP reads, writing results onto the
 * shared `_printerDevice`, whose supply and counter lists the base class fills first.
 * `LoadSuppliesList` takes the base supplies and renames two supply types, giving cartridges a
 * part number parsed from their description. `LoadCountersList` runs the base loader, then
 * `HPNewA4Units`, and only then rewrites the counters they produced. It ends by adding a
 * `Mono_Goal` counter that sums two lists of counter OIDs.
 */
using System;  
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetP4515 : HPStatistics
    {
        /// <summary>
        /// Suffixes appended to the `...16.1.1.1.` base OID in `GetCounters`. Every key is summed
        /// into the `Mono_Goal` total together with the duplex keys.
        /// </summary>
        private List<int> _oidKeySimplex = new List<int>() {1, 2, 3, 10, 15, 17, 18, 24, 25, 26, 34, 45, 71, 72, 80, 81, 89, 90, 91, 100, 101, 32767};
        /// <summary>
        /// Suffixes appended to the `...16.1.1.3.` base OID. The same sum fills both the `Duplex`
        /// counter and the duplex half of `Mono_Goal`.
        /// </summary>
        private List<int> _oidKeyDuplex = new List<int>() {1, 2, 3, 10, 17, 18, 25, 26, 34, 45, 89, 101};

        public HPLaserJetP4515(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override string GetSerialNumber()
        {
            // The chained assignment stores the serial on the device and also returns it.
            return _printerDevice.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // The response is hex-decoded and its first two characters are dropped. Any
                // exception, including a decoded text shorter than two characters, falls to the
                // catch and yields an empty string.
                var ff1 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).Remove(0, 2);
                var ff2 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).Remove(0, 2);
                return ff1 + "¬" + ff2;
            }
            catch
            {
                return string.Empty;
            }
        }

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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.PrintCartridge)
                {
                    supply.Type = SupplyType.Toner;
                    // Only entries that were `PrintCartridge` get a part number. It is derived
                    // from that supply's own description.
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }

                if (supply.Type == SupplyType.FuserKit)
                {
                    supply.Type = SupplyType.FuserB;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // This must run after the base loader and before the loop, so the loop below can
            // adjust counters from both sources on the same device.
            new HPNewA4Units(_printerDevice).LoadCountersList();

            foreach (var counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.General)
                {
                    // `General` keeps only its `Total`; its mono and colour splits are zeroed.
                    counter.Mono = counter.Color = 0;
                }

                if (counter.Type == CounterType.Mono_A4Goal)
                {
                    // This value is read as a float packed in a byte array rather than as an
                    // integer, so it goes through `GetValueFromByteArray`.
                    counter.Total = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.2.0");
                    counter.Mono = counter.Total;
                }

                if (counter.Type == CounterType.Duplex)
                {
                    counter.Total = GetCounters(_oidKeyDuplex, ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.");
                    counter.Mono = counter.Total;
                }

                if (counter.Type == CounterType.NormalLetter || counter.Type == CounterType.NormalA4 || counter.Type == CounterType.NormalA5)
                {
                    counter.Mono = counter.Total;
                }
            }

            // The goal counter is created after the loop, so none of the overrides above touch it.
            // For example, duplex keys summing to 100 and simplex keys to 400 give Total 500 and
            // Mono 500.
            var goalCounter = new Counter(CounterType.Mono_Goal);

            goalCounter.Total = GetCounters(_oidKeyDuplex, ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.");
            goalCounter.Total += GetCounters(_oidKeySimplex, ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.");
            goalCounter.Mono = goalCounter.Total;

            Statistic.AddCounter(_printerDevice, goalCounter);
        }

        /// <summary>
        /// Builds each OID as base + key + ".0": the base `...16.1.1.3.` with key 1 becomes
        /// `...16.1.1.3.1.0`. Results are added as `int` with no try/catch, so any SNMP failure
        /// reaches the caller.
        /// </summary>
        private int GetCounters(List<int> oidList, string oid)
        {
            var counter = 0;
            foreach (var id in oidList)
            {
                counter += SnmpHelper.GetResponseInt32(oid + id + ".0", _printerDevice);
            }

            return counter;
        }

        /// <summary>
        /// Reverses the bytes before `BitConverter.ToSingle`, which reads in the machine's byte
        /// order, then rounds the float to an int. For example, 42 C8 00 00 becomes 00 00 C8 42,
        /// which reads as 100.0f and gives 100. A null response returns 0. A failed cast, fewer
        /// than four bytes or an out-of-range value hits the empty catch and also returns 0.
        /// </summary>
        private int GetValueFromByteArray(string oid)
        {
            var counter = 0;
            try
            {
                var valueByteArray = (byte[]) SnmpHelper.GetResponseArray(oid, _printerDevice);

                if (valueByteArray != null)
                {
                    Array.Reverse(valueByteArray, 0, valueByteArray.Length);
                    counter = Convert.ToInt32(BitConverter.ToSingle(valueByteArray, 0), CultureInfo.InvariantCulture);
                }
            }
            catch
            {
            }

            return counter;
        }
    }
}
