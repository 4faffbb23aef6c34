/*
 * Builds counters from single SNMP reads: general, DV, and seven paper-size or scanner counters
 * from one OID family indexed by the ids in a table. It also provides the serial number through a
 * public override and an explicit interface implementation. Both repeat the same logic, so a
 * change must be made in both.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    public class HPLaserjet600 : HPStatistics, IHPSerialBehavior
    {
        public HPLaserjet600(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter newCounter;
            newCounter = new Counter(CounterType.General);
            newCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);

            newCounter = new Counter(CounterType.DV);
            newCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);

            // Each id is appended to the OID base with a trailing ".0"; for example, id 10 reads
            // base + "10.0" into the A4 counter. Every entry adds a counter, even when its read
            // returns zero.
            CounterConnect[] counters = new CounterConnect[]
            {
                new CounterConnect() { Id = 2, Type = CounterType.Scanner },
                new CounterConnect() { Id = 10, Type = CounterType.A4 },
                new CounterConnect() { Id = 15, Type = CounterType.Carta },
                new CounterConnect() { Id = 25, Type = CounterType.Executivo },
                new CounterConnect() { Id = 26, Type = CounterType.A3 },
                new CounterConnect() { Id = 34, Type = CounterType.A5 },
                new CounterConnect() { Id = 45, Type = CounterType.Oficio }
            };

            foreach (var counter in counters)
            {
                var counterOID = ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.";
                newCounter = new Counter(counter.Type);
                newCounter.Total += SnmpHelper.GetResponseInt32(counterOID + counter.Id + ".0", _printerDevice);
                Statistic.AddCounter(_printerDevice, newCounter);
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        /// <summary>
        /// A reply of two or more characters loses its first two, so "ab1234" gives "1234". A
        /// shorter reply comes back empty if nothing remains after trimming, lowercasing and
        /// removing x, as with "x" or "". Otherwise it is returned as is, as with "7".
        /// </summary>
        public override string GetSerialNumber()
        {
            string ret = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0", _printerDevice).ToString();
            if (ret.Length >= 2)
            {
                return ret.Substring(2);
            }
            else
            {
                if (ret.Trim().ToLower().Replace("x", string.Empty).Length == 0)
                {
                    return string.Empty;
                }
                else
                {
                    return ret;
                }
            }
        }

        /// <summary>
        /// Same logic as the public GetSerialNumber, reached by callers that go through
        /// IHPSerialBehavior.
        /// </summary>
        string IHPSerialBehavior.GetSerialNumber()
        {
            string ret = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0", _printerDevice).ToString();
            if (ret.Length >= 2)
            {
                return ret.Substring(2);
            }
            else
            {
                if (ret.Trim().ToLower().Replace("x", string.Empty).Length == 0)
                {
                    return string.Empty;
                }
                else 
                {
                    return ret;
                }
            }
        }
    }
}
