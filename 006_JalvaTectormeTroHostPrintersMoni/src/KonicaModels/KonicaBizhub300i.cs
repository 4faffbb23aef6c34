/*
 * Describes a mono copier model. It uses fixed capability flags, a firmware string assembled from
 * ten OID pairs, the base supplies plus one extra maintenance-kit supply, and the default engine's
 * counters with one type swapped. LoadSuppliesList and LoadCountersList each run the inherited or
 * default loading first, then adjust the result. The capability getters query nothing.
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
    class KonicaBizhub300i : KonicaStatistics
    {

        public KonicaBizhub300i(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }


        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        /// <summary>
        /// Explicitly marks the device as not color, unlike the other getters, which all set true.
        /// </summary>
        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// For n from 1 to 10, reads the OIDs at arc 2 and arc 3 with index n and joins each pair
        /// with a space. The pairs are separated by "¬", and all double quotes are then stripped.
        /// For example, ("A","1") and ("B","2") start the result as "A 1¬B 2¬". Any exception from
        /// any of the twenty reads discards the partial result and returns an empty string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return (SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.1", _printerDevice).ToString() + " " +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.1", _printerDevice).ToString() + "¬"
                    + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.2", _printerDevice).ToString() + " " +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.2", _printerDevice).ToString() + "¬"
                    + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.3", _printerDevice).ToString() + " " +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.3", _printerDevice).ToString() + "¬"
                    + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.4", _printerDevice).ToString() + " " +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.4", _printerDevice).ToString() + "¬"
                    + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.5", _printerDevice).ToString() + " " +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.5", _printerDevice).ToString() + "¬"
                    + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.6", _printerDevice).ToString() + " " +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.6", _printerDevice).ToString() + "¬"
                    + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.7", _printerDevice).ToString() + " " +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.7", _printerDevice).ToString() + "¬"
                    + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.8", _printerDevice).ToString() + " " +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.8", _printerDevice).ToString() + "¬"
                    + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.9", _printerDevice).ToString() + " " +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.9", _printerDevice).ToString() + "¬"
                    + SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.10", _printerDevice).ToString() + " " +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.10", _printerDevice).ToString())
                    .Replace("\"", "");
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The maintenance kit is added after the base supplies, from three OIDs that share the
        /// trailing index .1.4. Level is copied from StatusRemain, and ColorantValue is fixed to
        /// "NoApply".
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            Supply supplyAux = new Supply(SupplyType.MaintenanceKit);
            supplyAux.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
            supplyAux.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", _printerDevice);
            supplyAux.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
            supplyAux.Level = supplyAux.StatusRemain;
            supplyAux.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, supplyAux);
        }

        public override void LoadCountersList()
        {
            // The default engine fills CountersList first, and the code below then edits that
            // list.
            new KonicaDefaultEngine(this._printerDevice).LoadCountersList();

            Counter counterAux;

            // Loops over a ToList() copy so Remove does not invalidate the enumeration. The break
            // stops after the first LostFound counter, so any later duplicates remain.
            foreach (Counter c in _printerDevice.CountersList.ToList())
            {
                if ((int)c.Type == (int)CounterType.LostFound)
                {
                    _printerDevice.CountersList.Remove(c);
                    break;
                }
            }
            
            // FaxHB is then added from trailing index 3 of the fax/scan OID column, with Mono
            // mirroring Total.
            counterAux = new Counter(CounterType.FaxHB);
            counterAux.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.3", _printerDevice);
            counterAux.Mono = counterAux.Total;
            Statistic.AddCounter(_printerDevice, counterAux);
        }
    }
}
