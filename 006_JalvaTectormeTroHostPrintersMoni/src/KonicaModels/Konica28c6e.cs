/*
 * Describes one device model with fixed capabilities. Supplies and counters come from
 * KonicaDefaultEngine, and this class then adjusts the results. The constructor also sets the
 * device's manufacturer string. LoadSuppliesList retypes the supplies the engine left in the
 * device's list based on description keywords. LoadCountersList first lets the engine fill
 * CountersList, then removes a set of fax/scan counter types and re-adds them from model-specific
 * OIDs. So the default engine must run before the adjustments, and the removals must happen before
 * the re-adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class Konica28c6e : KonicaStatistics
    {
        /// <summary>
        /// Overwrites the device's Manufacturer as a side effect of construction, before any other
        /// method is called.
        /// </summary>
        public Konica28c6e(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            this._printerDevice.Manufacturer = "Konica";
        }

        /// <summary>
        /// Each capability getter sets a constant flag on the device and queries nothing.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// Reads two OIDs that differ only in arc 2 versus 3 at index 4, and joins them with "¬".
        /// For example, "A" and "B" give "A¬B". The initial empty value of r is always overwritten.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string r = string.Empty;
            string h = SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.4", _printerDevice).ToString();
            r = SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.4", _printerDevice).ToString();
            return h + "¬" + r;
        }

        /// <summary>
        /// Must run the default engine first, because the loop only retypes supplies already
        /// present in _printerDevice.SuppliesList.
        /// </summary>
        public override void LoadSuppliesList()
        {
            new KonicaDefaultEngine(this._printerDevice).LoadSuppliesList();

            // The three checks are separate ifs, not else-ifs, so a later match wins. A
            // description containing both "roller" and "filter" ends as EngineFilter. Supplies
            // matching none of the keywords keep the type the engine gave them.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("belt"))
                {
                    s.Type = SupplyType.TransferBelt;
                }

                if (s.Description.ToLower().Contains("roller"))
                {
                    s.Type = SupplyType.TransferRoller;
                }

                if (s.Description.ToLower().Contains("filter"))
                {
                    s.Type = SupplyType.EngineFilter;
                }
            }
        }

        public override void LoadCountersList()
        {
            // The default engine populates CountersList, and the loop below then prunes it.
            new KonicaDefaultEngine(this._printerDevice).LoadCountersList();

            Counter counterAux = new Counter();

            // Iterates over a ToList() copy, because removing from the list while enumerating it
            // directly would throw InvalidOperationException. Every matching counter is removed,
            // including duplicates. Some comparisons cast to int, which for enum values is
            // equivalent to comparing directly.
            foreach (Counter c in _printerDevice.CountersList.ToList())
            {
                if (c.Type == CounterType.FaxFB || c.Type == CounterType.FaxHB || c.Type == CounterType.FaxTransmissions || c.Type == CounterType.HalfPagePapers || c.Type == CounterType.NetworkFax || c.Type == CounterType.FinishedLetters || (int)c.Type == (int)CounterType.LostFound || (int)c.Type == (int)CounterType.DoublesheetOriginal || c.Type == CounterType.RecycledPaper || (int)c.Type == (int)CounterType.ReceivedMail || c.Type == CounterType.Confidenciality || c.Type == CounterType.WebDAVScan)
                {
                    _printerDevice.CountersList.Remove(c);
                }
            }

            // The removed types are re-added from trailing indices 1 to 10 of the fax/scan OID
            // column. FaxFB is index 1, HalfPagePapers 2, FaxHB 3, and so on up to WebDAVScan at
            // 10. SMBScan, FTPScan, EmailScan and BoxScan were not in the removal list, so any
            // copies from the engine stay alongside these.
            counterAux = new Counter(CounterType.FaxFB);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.HalfPagePapers);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.FaxHB);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.NetworkFax);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.FaxTransmissions);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.SMBScan);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.FTPScan);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.EmailScan);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.8", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.BoxScan);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.WebDAVScan);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.10", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);
        }
    }
}
