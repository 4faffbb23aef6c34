using System;
using System.Collections.Generic;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Counters of older HP models, which give no A4 equivalent units page: the general count,
    /// the mono A4 goal (a float in the HP MIB), the duplex impressions and the A4 and Letter
    /// impressions of the per-size table.
    /// </summary>
    public class HPNewA4Units : HPStatistics
    {
        private static readonly List<int> DuplexSizes = new List<int> { 1, 2, 3, 10, 17, 18, 25, 26, 34, 45, 89, 101 };
        private const string OIDA4Goal = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.2.0";
        private const string OIDDuplexPrefix = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.";
        private const string OIDSizePrefix = ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.";

        public HPNewA4Units(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.General);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Mono_A4Goal);
            counter.Total = counter.Mono = GetFloatCounter(OIDA4Goal);
            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Duplex);
            foreach (int size in DuplexSizes)
                counter.Total += SnmpHelper.GetResponseInt32(OIDDuplexPrefix + size + ".0", _printerDevice);
            AddCounter(_printerDevice, counter);

            // Size 3 is A4 and 15 is Letter, as in HPStatistics.GetCounterTypeFromOID.
            counter = new Counter(CounterType.NormalA4);
            counter.Total = SnmpHelper.GetResponseInt32(OIDSizePrefix + "3.0", _printerDevice);
            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.NormalLetter);
            counter.Total = SnmpHelper.GetResponseInt32(OIDSizePrefix + "15.0", _printerDevice);
            AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// The value is a big-endian float; a missing or short answer gives 0.
        /// </summary>
        private int GetFloatCounter(string oid)
        {
            try
            {
                byte[] value = SnmpHelper.GetResponseArray(oid, _printerDevice) as byte[];
                if (value == null || value.Length < 4)
                    return 0;
                Array.Reverse(value, 0, value.Length);
                return Convert.ToInt32(BitConverter.ToSingle(value, 0), CultureInfo.InvariantCulture);
            }
            catch
            {
                return 0;
            }
        }
    }
}
