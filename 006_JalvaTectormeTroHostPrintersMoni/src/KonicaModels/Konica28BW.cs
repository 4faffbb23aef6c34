/*
 * Reads page, copy, print, fax, scan and email counters from a printer over SNMP and records each
 * through Statistic.AddCounter. Only Total is filled, plus Mono for most counters, with no color
 * split. The constructor also sets the device's Manufacturer before storing it. The boolean result
 * of AddCounter for the three scan counters decides whether an email counter is read from a
 * fallback OID.
 */
#region

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class Konica28BW : KonicaStatistics
    {
        public Konica28BW(PrinterDevice printerDevice)
        {
            // Writes to the caller's PrinterDevice, so the manufacturer name is set as soon as
            // this object is constructed, before any counter is loaded.
            printerDevice.Manufacturer = "Konica";
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.TotalPages);

            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral,
                _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);

            // Four OID readings are summed into one Total. With readings 500, 20, 0 and 5, Total
            // is 525, and Mono copies it, since no Color is set.
            counter = new Counter(CounterType.CopyPages)
            {
                Total =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice)
            };
            counter.Mono = counter.Total;

            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintingCopies)
            {
                Total =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice)
            };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // Only Total is set for these three counters; Mono is not copied from it as it is for
            // the counters around them.
            counter = new Counter(CounterType.TotalCopiesCounter)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.3", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);
            counter = new Counter(CounterType.TotalPrints)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.2", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);
            counter = new Counter(CounterType.TotalFaxCounter)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.1", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);
            counter = new Counter(CounterType.TotalEmailScanPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.1", _printerDevice)
            };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // Set when AddCounter returns true for any of the three scan counters; only then is
            // the email fallback skipped.
            bool hasEmailCounters = false;

            counter = new Counter(CounterType.TotalScanPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice)
            };
            if (Statistic.AddCounter(_printerDevice, counter))
            {
                hasEmailCounters = true;
            }

            counter = new Counter(CounterType.TotalScanMailPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice)
            };
            if (Statistic.AddCounter(_printerDevice, counter))
            {
                hasEmailCounters = true;
            }
            counter = new Counter(CounterType.TotalScanMailColorPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice)
            };
            if (Statistic.AddCounter(_printerDevice, counter))
            {
                hasEmailCounters = true;
            }

            // The fallback is read with GetResponse and int.TryParse, and is added only when the
            // value parses and is positive. The other counters here go to AddCounter as read.
            if (!hasEmailCounters)
            {
                int readValue = 0;

                counter = new Counter(CounterType.TotalEmailPages);
                if (int.TryParse(
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(),
                    out readValue))
                {
                    if (readValue > 0)
                    {
                        counter.Total = readValue;
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                }
            }
            // Like the counters before the scan block, the remaining ones pass the
            // GetResponseInt32 value straight to AddCounter. Mono is copied from Total for all of
            // them except TotalCopyPages.
            counter = new Counter(CounterType.TotalCopyPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalCopies)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice)
            };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.DuplexCopiesCounter)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice)
            };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalFaxPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.8.1", _printerDevice),
            };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalEmailSendPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", _printerDevice),
            };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
