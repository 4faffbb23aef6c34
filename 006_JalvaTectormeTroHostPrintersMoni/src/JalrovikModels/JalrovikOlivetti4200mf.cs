/*
 * Reads an Olivetti-branded Jalrovik device's counters, capability flags and firmware list over
 * SNMP, and leaves supplies to the base implementation. The constructor rewrites Model and
 * Manufacturer on the shared PrinterDevice that every later call targets. LoadCountersList reads
 * the copy and scan totals from the Jalrovik copier table and twelve per-size indexes of column 6
 * with no conditional layout, adding each counter to Statistic as soon as it is built.
 * GetFirmwareVersion scans eleven indexes and keeps only the non-empty entries.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    using Business = JalvaTec.tormeTro.Host.Business;
    /// <summary>
    /// Counter reader for the Olivetti-branded 4200mf. It reads the same Jalrovik OIDs as the 284mf,
    /// but keeps no mono/colour split: every Mono equals its Total.
    /// </summary>
    public class JalrovikOlivetti4200mf : JalrovikStatistics
    {
        /// <summary>
        /// Each construction prepends the prefix once, e.g. Model 4200mf becomes Olivetti 4200mf;
        /// Manufacturer is replaced outright.
        /// </summary>
        public JalrovikOlivetti4200mf(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _printerDevice.Model = "Olivetti " + _printerDevice.Model;
            _printerDevice.Manufacturer = "Jalrovik";
        }


        /// <summary>
        /// Unlike the 284mf reader, this one reads every size index unconditionally and never
        /// queries columns 7 or 8, so no device reading decides which counters appear. Each counter
        /// is a separately named object, added once and not touched after.
        /// </summary>
        public override void LoadCountersList()
        {
            Business.Counters.Counter cTotal = new Business.Counters.Counter(Business.Counters.CounterType.TotalMade);
            // TotalMade is stored as Total, with Mono equal to Total and Color left unset, unlike the 284mf
            // derivation.
            cTotal.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            cTotal.Mono = cTotal.Total;
            Statistic.AddCounter(_printerDevice, cTotal);


            // ColorCopies and MonoCopies read indexes 2 and 1 of the copier table, the same OIDs
            // the 284mf uses.
            Business.Counters.Counter cColorCopies = new Business.Counters.Counter(Business.Counters.CounterType.ColorCopies);
            cColorCopies.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);

            cColorCopies.Mono = cColorCopies.Total;

            Statistic.AddCounter(_printerDevice, cColorCopies);


            Business.Counters.Counter cMonoCopies = new Business.Counters.Counter(Business.Counters.CounterType.MonoCopies);
            cMonoCopies.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);

            cMonoCopies.Mono = cMonoCopies.Total;

            Statistic.AddCounter(_printerDevice, cMonoCopies);


            // The reading that the 284mf records as TotalScannedA4 is recorded here under the
            // plain TotalScanned type.
            Business.Counters.Counter cTotalScannedTotalScanned = new Business.Counters.Counter(Business.Counters.CounterType.TotalScanned);
            cTotalScannedTotalScanned.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice); 

            cTotalScannedTotalScanned.Mono = cTotalScannedTotalScanned.Total;
           
            Statistic.AddCounter(_printerDevice, cTotalScannedTotalScanned);

            Business.Counters.Counter cTotalCopiesA4 = new Business.Counters.Counter(Business.Counters.CounterType.TotalCopiesA4);
            cTotalCopiesA4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            
            cTotalCopiesA4.Mono = cTotalCopiesA4.Total;
           
            Statistic.AddCounter(_printerDevice, cTotalCopiesA4);


            // Simplex and duplex scans come from the Jalrovik scan table, at index 3 for simplex
            // and indexes 4 and 1 for duplex.
            Business.Counters.Counter cTotalScannedSimplex = new Business.Counters.Counter(Business.Counters.CounterType.TotalScannedSimplex);
            cTotalScannedSimplex.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);

            cTotalScannedSimplex.Mono = cTotalScannedSimplex.Total;
         
            Statistic.AddCounter(_printerDevice, cTotalScannedSimplex);
            Business.Counters.Counter cTotalScannedDuplex = new Business.Counters.Counter(Business.Counters.CounterType.TotalScannedDuplex);
            // Duplex is the sum of indexes 4 and 1, e.g. 150 and 50 give 200; the += has to follow
            // the first assignment, or the index 4 reading would be replaced rather than added to.
            cTotalScannedDuplex.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            cTotalScannedDuplex.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            cTotalScannedDuplex.Mono = cTotalScannedDuplex.Total;
            
            Statistic.AddCounter(_printerDevice, cTotalScannedDuplex);

            Business.Counters.Counter cTotalMonoA4 = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoA4);
            // Size counters map column 6 indexes 1 to 10 one to one onto the same counter types,
            // in the same order, as the 284mf's twelve-index layout.
            cTotalMonoA4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            cTotalMonoA4.Mono = cTotalMonoA4.Total;
           
            Statistic.AddCounter(_printerDevice, cTotalMonoA4);

            Business.Counters.Counter cTotalColorA3 = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorA3);
            cTotalColorA3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
            cTotalColorA3.Mono = cTotalColorA3.Total;
         
            Statistic.AddCounter(_printerDevice, cTotalColorA3);


            Business.Counters.Counter cTotalMonoCLT = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoCLT);
            cTotalMonoCLT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            cTotalMonoCLT.Mono = cTotalMonoCLT.Total;
            Statistic.AddCounter(_printerDevice, cTotalMonoCLT);

            Business.Counters.Counter cTotalMonoLetter = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoLetter);
            cTotalMonoLetter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
            cTotalMonoLetter.Mono = cTotalMonoLetter.Total;

          
            Statistic.AddCounter(_printerDevice, cTotalMonoLetter);


            Business.Counters.Counter cTotalColorLetter = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorLetter);
            cTotalColorLetter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            cTotalColorLetter.Mono = cTotalColorLetter.Total;
        
            Statistic.AddCounter(_printerDevice, cTotalColorLetter);

            Business.Counters.Counter cTotalMonoCLE = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoCLE);
            cTotalMonoCLE.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            cTotalMonoCLE.Mono = cTotalMonoCLE.Total;
          
            Statistic.AddCounter(_printerDevice, cTotalMonoCLE);

         
            Business.Counters.Counter cTotalColorCLT = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorCLT);
            cTotalColorCLT.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
            cTotalColorCLT.Mono = cTotalColorCLT.Total;
            
            Statistic.AddCounter(_printerDevice, cTotalColorCLT);

            Business.Counters.Counter cTotalMonoLedger = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoLedger);
            cTotalMonoLedger.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            cTotalMonoLedger.Mono = cTotalMonoLedger.Total;
           
            Statistic.AddCounter(_printerDevice, cTotalMonoLedger);
            
            Business.Counters.Counter cTotalColorLedger = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorLedger);
            cTotalColorLedger.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            cTotalColorLedger.Mono = cTotalColorLedger.Total;
            
            Statistic.AddCounter(_printerDevice, cTotalColorLedger);

            Business.Counters.Counter cTotalColorCLE = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorCLE);
            cTotalColorCLE.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
            cTotalColorCLE.Mono = cTotalColorCLE.Total;

            Statistic.AddCounter(_printerDevice, cTotalColorCLE);

            Business.Counters.Counter cTotalMonoPostcard = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoPostcard);
            // Postcard adds indexes 11 and 12, e.g. readings of 7 and 3 give a Total of 10.
            cTotalMonoPostcard.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice) +
             SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
            cTotalMonoPostcard.Mono = cTotalMonoPostcard.Total;
            
            Statistic.AddCounter(_printerDevice, cTotalMonoPostcard);
        }

        /// <summary>
        /// Supplies come from the base Jalrovik implementation, not from this model's own OIDs.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        /// <summary>
        /// These flags are fixed for this model and cost no SNMP request, so IsColor and IsDuplex
        /// are false regardless of what the device itself would report.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// Walks indexes 1 to 11 and skips empty responses, so separators appear only between real
        /// entries; e.g. if only indexes 2 and 5 answer v2 and v5, the result is v2¬v5. The Length
        /// check guards Remove and returns an empty string when no index answered.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string baseOID = ".1.3.6.1.4.1.1347.42.5.4.1.5.";
            string versions = "";
            for (int n = 1; n <= 11; n++)
            {
                string version = SnmpHelper.GetResponse(baseOID + n.ToString(), _printerDevice).ToString();
                if (!string.IsNullOrEmpty(version))
                    versions += version + "¬";
            }
            if (versions.Length > 0)
                versions = versions.Remove(versions.Length - 1, 1);
            return versions;
        }
    }
}
