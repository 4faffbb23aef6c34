/*
 * Reads counters for a mono device whose copy and print totals are spread across four OID rows. It
 * sums those rows and mirrors each total into Mono. The constructor sets the device's manufacturer
 * string. Three fax counters are tried first, and a local flag records whether
 * Statistic.AddCounter returned true for any of them. A fax subtotal from a scalar OID is added
 * only when none did. Every counter goes through Statistic.AddCounter, so the order of calls
 * matters only for that flag.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Helpers;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    class Konica42BW : KonicaStatistics
    {
        public Konica42BW(PrinterDevice printerDevice)
        {
            // Sets Manufacturer on the passed device before storing it, so the change is visible
            // to the caller too.
            printerDevice.Manufacturer = "Konica";
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter counterAux = new Counter(CounterType.TotalPages);
            counterAux.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            // Sums the copy OIDs for rows 1 to 4 (last arc 2). For example, 100 + 0 + 20 + 5 gives
            // Total 125. Mono is then set to the same 125.
            counterAux = new Counter(CounterType.TotalCopies);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice);

            counterAux.Mono = counterAux.Total;
            Statistic.AddCounter(_printerDevice, counterAux);

            // Same four-row sum as copies, but with last arc 1 for prints.
            counterAux = new Counter(CounterType.TotalPrints);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice);

            counterAux.Mono = counterAux.Total;
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.ADFScanCount);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.1", _printerDevice);
            counterAux.Mono = counterAux.Total;
            Statistic.AddCounter(_printerDevice, counterAux);

            // Stays false unless at least one of the next three Statistic.AddCounter calls returns
            // true. It gates the fallback fax subtotal below.
            bool flag = false;

            counterAux = new Counter(CounterType.FASTFAX);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice);
            if(Statistic.AddCounter(_printerDevice, counterAux))
            {
                flag = true;
            }

            counterAux = new Counter(CounterType.HALFTONEFAX);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice);
            if(Statistic.AddCounter(_printerDevice, counterAux))
            {
                flag = true;
            }

            counterAux = new Counter(CounterType.NETFAX);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice);
            if(Statistic.AddCounter(_printerDevice, counterAux))
            {
                flag = true;
            }

            // Fallback is used only when none of the three fax counters was accepted.
            if(!flag)
            {
                int value = 0;
                counterAux = new Counter(CounterType.FaxSubtotal);

                // Uses TryParse on the raw response instead of GetResponseInt32, so a non-numeric
                // reply adds nothing. A parsed value must also be above zero. "42" adds Total 42,
                // while "0" or "abc" adds no counter.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(), out value))
                {
                    if(value > 0)
                    {
                        counterAux.Total = value;
                        Statistic.AddCounter(_printerDevice, counterAux);
                    }
                }
            }

            counterAux = new Counter(CounterType.ScanPages);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            // The A3, ADF A4 and CSID counters read one row each and mirror Total into Mono, like
            // the totals above.
            counterAux = new Counter(CounterType.CopiesA3);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            counterAux.Mono = counterAux.Total;
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.PrintsA3);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            counterAux.Mono = counterAux.Total;
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.ADFScanA4);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.8.1", _printerDevice);
            counterAux.Mono = counterAux.Total;
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.FaxCSIDSubtotal);
            counterAux.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", _printerDevice);
            counterAux.Mono = counterAux.Total;
            Statistic.AddCounter(_printerDevice, counterAux);
        }
    }
}
