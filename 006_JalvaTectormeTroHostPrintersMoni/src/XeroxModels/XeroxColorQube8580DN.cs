/*
 * Describes a ColorQube 8580DN: fixed capabilities (colour and duplex, no fax, scan or copy),
 * firmware strings from the HOST-RESOURCES software table, and counters from the Xerox counter
 * table on subunit 1. LoadCountersList registers total, print and duplex counters, then calls
 * GetColorLevelListCounters, which registers the cyan, magenta and yellow level counters itself.
 * LoadSuppliesList runs the base load and renames two supply types.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxColorQube8580DN : XeroxStatistics, IColorLevelBehavior
    {
        public XeroxColorQube8580DN(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        /// <summary>
        /// Reads hrSWInstalledName rows 1 to 4 and 2500, keeps the part after the last ';' of each,
        /// and joins the five with "¬".
        /// </summary>
        public override String GetFirmwareVersion()
        {
            var boot = GetFirmwareValue(".1.3.6.1.2.1.25.6.3.1.2.1", ";");
            var pcd = GetFirmwareValue(".1.3.6.1.2.1.25.6.3.1.2.2", ";");
            var sysApps = GetFirmwareValue(".1.3.6.1.2.1.25.6.3.1.2.3", ";");
            var plugin1 = GetFirmwareValue(".1.3.6.1.2.1.25.6.3.1.2.4", ";");
            var plugin2 = GetFirmwareValue(".1.3.6.1.2.1.25.6.3.1.2.2500", ";");
            return boot + "¬" + pcd + "¬" + sysApps + "¬" + plugin1 + "¬" + plugin2;
        }

        #region Metodos privados

        /// <summary>
        /// Splits on every character of splitValue and returns the last piece trimmed, so "Boot;
        /// 1.2" gives "1.2"; text without a separator is returned whole.
        /// </summary>
        private string GetFirmwareValue(string oid, string splitValue)
        {
            var listFirmware = SnmpHelper.GetResponse(oid, _printerDevice).ToString().Split(splitValue.ToCharArray());
            return listFirmware[listFirmware.Length - 1].Trim();
        }

        #endregion

        #region IStatistics Members

        public override void LoadCountersList()
        {
            #region Contadores Gerais

            var ctTotalCounter = new Counter(CounterType.TotalMarkCounter);
            ctTotalCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, ctTotalCounter);

            #endregion

            #region Impressão

            var cPageCounter = new Counter(CounterType.PrinterCounter);
            // Mono is item 34 and Colour is item 33; Total is their sum, for example 500 + 250 =
            // 750.
            cPageCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", _printerDevice);
            cPageCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.33", _printerDevice);
            cPageCounter.Total = cPageCounter.Mono + cPageCounter.Color;
            Statistic.AddCounter(_printerDevice, cPageCounter);

            #endregion

            #region ImpressaoFrenteVerso

            var cDuplexCounter = new Counter(CounterType.Print2Sided);
            // Duplex uses items 9 and 31, the same items XeroxAltaLinkEngine reads for its print
            // engine.
            cDuplexCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);
            cDuplexCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.31", _printerDevice);
            cDuplexCounter.Total = cDuplexCounter.Mono + cDuplexCounter.Color;
            Statistic.AddCounter(_printerDevice, cDuplexCounter);

            #endregion

            // The colour-level counters are already registered inside this call; the list it
            // returns is then appended to CountersList.
            PrinterDevice.CountersList.AddRange(GetColorLevelListCounters());
        }

        /// <summary>
        /// Each level is read from subunit 1 (cyan 80, magenta 84, yellow 85) and registered with
        /// Statistic.AddCounter; nothing is added to the returned counters list.
        /// </summary>
        public List<Counter> GetColorLevelListCounters()
        {
            var counters = new List<Counter>();
            var counter = new Counter();

            #region Cyan

            counter = new Counter(CounterType.ColorLevelCyan);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion
            #region Magenta
            counter = new Counter(CounterType.ColorLevelMagenta);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.84", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            #endregion
            #region Yellow
            counter = new Counter(CounterType.ColorLevelYellow);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.85", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion
            return counters;
        }

        /// <summary>
        /// After the base load, CleanerUnit entries become MaintenanceKit and WasteInk entries
        /// become WasteTray; other types are left untouched.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.CleanerUnit)
                {
                    supply.Type = SupplyType.MaintenanceKit;
                }

                if (supply.Type == SupplyType.WasteInk)
                {
                    supply.Type = SupplyType.WasteTray;
                }
            }
        }
        #endregion
    }
}
