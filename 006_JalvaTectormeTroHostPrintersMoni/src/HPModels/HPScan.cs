/*
 * Reads HP scanner counters over SNMP and adds them to the device's counter list. Existing
 * counters of the same nine scan types are removed first, so repeated calls do not stack copies.
 * Two counters, Scan and ScansBlackAndWhite, are derived from values read earlier in the same call
 * rather than queried.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPScan : HPStatistics
    {
        public HPScan(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            // The removal has to come first; run afterwards, it would delete the counters added
            // below.
            CheckExistingScanCounters();

            Counter adf = new Counter(CounterType.ScanFromDocumentFeeder);
            adf.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.20.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, adf);

            Counter flatbed = new Counter(CounterType.ScanFromFlatbed);
            flatbed.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.21.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, flatbed);

            Counter dadf = new Counter(CounterType.ScanFromDuplexedDocumentFeeder);
            dadf.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.59.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, dadf);

            Counter tadf = new Counter(CounterType.ScanFromTriplexedDocumentFeeder);
            tadf.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.60.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, tadf);

            Counter fax = new Counter(CounterType.ScanForFax);
            fax.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.61.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, fax);

            Counter retradf = new Counter(CounterType.DocumentFeederRetrys);
            retradf.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.89.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, retradf);

            Counter retpage = new Counter(CounterType.PageRetrys);
            retpage.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.90.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, retpage);

            Counter scan = new Counter(CounterType.Scan);
            // Scan is document feeder plus flatbed only, for example 300 + 200 = 500; duplex,
            // triplex and fax counts are not included.
            scan.Total = adf.Total + flatbed.Total;
            Statistic.AddCounter(_printerDevice, scan);

            Counter scanBw = new Counter(CounterType.ScansBlackAndWhite);
            // For example, 500 scans minus 40 fax minus 10 page retries gives 450. Nothing clamps
            // the result, so it goes negative if the subtracted counts exceed the total.
            scanBw.Total = scan.Total - fax.Total - retpage.Total;
            Statistic.AddCounter(_printerDevice, scanBw);
        }

        private void CheckExistingScanCounters()
        {
            // A null list is skipped. ToList iterates over a copy so matching entries can be
            // removed from the live list inside the loop.
            if (_printerDevice.CountersList != null)
            {
                foreach (Counter c in _printerDevice.CountersList.ToList())
                {
                    if (c.Type == CounterType.ScanFromFlatbed ||
                        c.Type == CounterType.ScanFromDocumentFeeder ||
                        c.Type == CounterType.ScanFromDuplexedDocumentFeeder ||
                        c.Type == CounterType.ScanFromTriplexedDocumentFeeder ||
                        c.Type == CounterType.ScanForFax ||
                        c.Type == CounterType.DocumentFeederRetrys ||
                        c.Type == CounterType.PageRetrys ||
                        c.Type == CounterType.Scan ||
                        c.Type == CounterType.ScansBlackAndWhite
                        )
                    {
                        _printerDevice.CountersList.Remove(c);
                    }
                }
            }
        }
    }
}
