/*
 * Rebuilds a device's scan-related counters from a per-job-type SNMP table, read row by row.
 * First, old counters of the same types are removed from the device's list. Each row's type code
 * is then matched against the ScanCountType values, and its count is added to a function counter
 * (copy, fax, USB, mail, other scan targets) and to a source counter (ADF, flatbed, duplex). The
 * first row whose type cannot be parsed ends the walk and publishes the counters through
 * Statistic.AddCounter. If even row 1 fails, a single Total counter built from three fixed OIDs is
 * added instead.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkScan : LexmarkStatistics
    {
        /// <summary>
        /// Job-type codes reported in the table's type column. They group by source: 1–7 for the
        /// ADF, 257–263 for the flatbed and 769–775 for duplex, with 255 as a USB code outside the
        /// groups. Only the numeric values matter, since the loop compares them with the parsed
        /// integers.
        /// </summary>
        private enum ScanCountType
        {
            CopyADF = 1,
            FaxADF = 2,
            ScanToMailADF = 3,
            ScanToNetAdf = 4,
            ScanToLocalHost = 5,
            ScanToUSBAdf = 6,
            ScanToFtpAdf = 7,
            ScanToUsb = 255,
            CopyFlatbed = 257,
            FaxFlatbed = 258,
            ScanToMailFlatbed = 259,
            ScanToNetFlatbed = 260,
            ScanToLocalHostFlatbed = 261,
            ScanToUSBFlatbed = 262,
            ScanToFtpFlatbed = 263,
            CopyDuplex = 769,
            FaxDuplex = 770,
            ScanToMailDuplex = 771,
            ScanToNetDuplex = 772,
            ScanToLocalHostDuplex = 773,
            ScanToUsbDuplex = 774,
            ScanToFtpDuplex = 775
        }

        public LexmarkScan(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {

            // A null list is left alone. Otherwise, stale counters of every type this method
            // produces are dropped, so the additions below don't stack on values from an earlier
            // run.
            if (_printerDevice.CountersList != null)
            {
                // Iterating over a copy lets Remove change the real list without invalidating the
                // enumerator.
                foreach (Counter c in new List<Counter>(_printerDevice.CountersList))
                {
                    if (c.Type == CounterType.FaxSent || c.Type == CounterType.CopyScanned || c.Type == CounterType.Flatbed
                        || (int)c.Type == 2326 || c.Type == CounterType.Scan || (int)c.Type == 2330
                        || (int)c.Type == 2327 || (int)c.Type == 2328 || (int)c.Type == 2329)
                        _printerDevice.CountersList.Remove(c);
                }
            }

            var FaxCounter = new Counter(CounterType.FaxSent);
            var copiesCounter = new Counter(CounterType.CopyScanned);
            var FlatbedCounter = new Counter(CounterType.Flatbed);
            var ScanCounter = new Counter(CounterType.Scan);
            // 2326 to 2330 are used as counter types by casting; the removal above matches all
            // of them.
            var ScanJobs = new Counter((CounterType)2330);
            var TotalDigitalizacoes = new Counter((CounterType)2326);
            var ADF = new Counter((CounterType)2327);
            var Flat = new Counter((CounterType)2328);
            var Duplex = new Counter((CounterType)2329);

            // Walks table rows 1 to 775. The walk normally ends early, at the first row whose type
            // column does not parse as an integer.
            for (int i = 1; i < 776; i++)
            {
                int resultado = 0;
                // The type column for row i is read as text and parsed. A parse failure is what
                // selects one of the two else branches below.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.3.1.1.2.1." + i, _printerDevice).ToString(), out resultado))
                {
                    // On an enum, GetHashCode yields its integer value, so this compares against
                    // 1, 769 and 257. A matching row's count is read again for every category it
                    // joins: a row of type 257 with count 40 adds 40 to copiesCounter here and 40
                    // to Flat below.
                    if (resultado == ScanCountType.CopyADF.GetHashCode() || resultado == ScanCountType.CopyDuplex.GetHashCode() || resultado == ScanCountType.CopyFlatbed.GetHashCode())
                        copiesCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i, _printerDevice);
                    if (resultado == ScanCountType.FaxADF.GetHashCode() || resultado == ScanCountType.FaxDuplex.GetHashCode() || resultado == ScanCountType.FaxFlatbed.GetHashCode())
                        FaxCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i, _printerDevice);
                    // USB jobs from any source, including code 255, go to the counter typed
                    // Flatbed.
                    if (resultado == ScanCountType.ScanToUSBAdf.GetHashCode()
                        || resultado == ScanCountType.ScanToUSBFlatbed.GetHashCode()
                        || resultado == ScanCountType.ScanToUsbDuplex.GetHashCode()
                        || resultado == ScanCountType.ScanToUsb.GetHashCode())
                        FlatbedCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i, _printerDevice);
                    if (resultado == ScanCountType.ScanToMailADF.GetHashCode()
                        || resultado == ScanCountType.ScanToMailFlatbed.GetHashCode()
                        || resultado == ScanCountType.ScanToMailDuplex.GetHashCode())
                        ScanCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i, _printerDevice);
                    // Network, local host and FTP targets from all three sources are pooled into
                    // the counter cast to type 2330.
                    if (resultado == ScanCountType.ScanToNetAdf.GetHashCode()
                        || resultado == ScanCountType.ScanToLocalHost.GetHashCode()
                        || resultado == ScanCountType.ScanToFtpAdf.GetHashCode()
                        || resultado == ScanCountType.ScanToNetFlatbed.GetHashCode()
                        || resultado == ScanCountType.ScanToLocalHostFlatbed.GetHashCode()
                        || resultado == ScanCountType.ScanToFtpFlatbed.GetHashCode()
                        || resultado == ScanCountType.ScanToNetDuplex.GetHashCode()
                        || resultado == ScanCountType.ScanToLocalHostDuplex.GetHashCode()
                        || resultado == ScanCountType.ScanToFtpDuplex.GetHashCode()
                        )
                        ScanJobs.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i, _printerDevice);

                    // The next three blocks split the same rows by source, regardless of function.
                    // Code 255 belongs to none of them, so USB jobs reported under it never reach
                    // ADF, Flat or Duplex.
                    if (resultado == ScanCountType.CopyADF.GetHashCode()
                        || resultado == ScanCountType.FaxADF.GetHashCode()
                        || resultado == ScanCountType.ScanToMailADF.GetHashCode()
                        || resultado == ScanCountType.ScanToNetAdf.GetHashCode()
                        || resultado == ScanCountType.ScanToLocalHost.GetHashCode()
                        || resultado == ScanCountType.ScanToUSBAdf.GetHashCode()
                        || resultado == ScanCountType.ScanToFtpAdf.GetHashCode()
                        )
                        ADF.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i, _printerDevice);

                    if (resultado == ScanCountType.CopyFlatbed.GetHashCode()
                        || resultado == ScanCountType.FaxFlatbed.GetHashCode()
                        || resultado == ScanCountType.ScanToMailFlatbed.GetHashCode()
                        || resultado == ScanCountType.ScanToNetFlatbed.GetHashCode()
                        || resultado == ScanCountType.ScanToLocalHostFlatbed.GetHashCode()
                        || resultado == ScanCountType.ScanToUSBFlatbed.GetHashCode()
                        || resultado == ScanCountType.ScanToFtpFlatbed.GetHashCode()
                        )
                        Flat.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i, _printerDevice);

                    if (resultado == ScanCountType.CopyDuplex.GetHashCode()
                        || resultado == ScanCountType.FaxDuplex.GetHashCode()
                        || resultado == ScanCountType.ScanToMailDuplex.GetHashCode()
                        || resultado == ScanCountType.ScanToNetDuplex.GetHashCode()
                        || resultado == ScanCountType.ScanToLocalHostDuplex.GetHashCode()
                        || resultado == ScanCountType.ScanToUsbDuplex.GetHashCode()
                        || resultado == ScanCountType.ScanToFtpDuplex.GetHashCode()
                        )
                        Duplex.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.3.1.1.4.1." + i, _printerDevice);
                }
                else if (i == 1)
                {
                    // Row 1 not parsing is taken to mean the table is absent. Only a combined
                    // Total is reported, and none of the scan counters are added.
                    var total = new Counter(CounterType.Total);

                    total.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.11.0", _printerDevice); //Copias e fotocopias
                    total.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.12.0", _printerDevice); //Fax
                    total.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.13.0", _printerDevice); //Digitalizações

                    Statistic.AddCounter(_printerDevice, total);
                    return;
                }
                else
                {
                    // A later row failing to parse marks the end of the table, so the accumulated
                    // counters are published here, including any still at zero.
                    Statistic.AddCounter(_printerDevice, FlatbedCounter);
                    Statistic.AddCounter(_printerDevice, FaxCounter);
                    Statistic.AddCounter(_printerDevice, copiesCounter);
                    Statistic.AddCounter(_printerDevice, ScanJobs);
                    Statistic.AddCounter(_printerDevice, ScanCounter);
                    // The combined scan total is published only when nonzero. For example, 120
                    // scan jobs plus 30 mail scans give 150.
                    if (ScanJobs.Total + ScanCounter.Total > 0)
                    {
                        TotalDigitalizacoes.Total = ScanJobs.Total + ScanCounter.Total;
                        Statistic.AddCounter(_printerDevice, TotalDigitalizacoes);
                    }
                    Statistic.AddCounter(_printerDevice, ADF);
                    Statistic.AddCounter(_printerDevice, Flat);
                    Statistic.AddCounter(_printerDevice, Duplex);
                    return;
                }
            }
        }
    }
}
