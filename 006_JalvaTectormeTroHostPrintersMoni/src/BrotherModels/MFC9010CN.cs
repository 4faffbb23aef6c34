/*
 * Reads this model's usage counters over SNMP and builds its supply list. LoadCountersList first
 * adds five counters from fixed OIDs, then walks an indexed table in two passes: one probe pass
 * finds how many rows answer, and a second reads each row's numeric code at sub-id 2 and, for
 * known codes, its value at sub-id 3, turning it into a counter of the mapped type.
 * LoadSuppliesList reuses HL5340D to fill the list and then trims some entries. Both methods read
 * and write the inherited _printerDevice stored by the constructor, and each AddCounter call
 * attaches a counter to that device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels {
    internal class MFC9010CN : BrotherStatistics {
        #region Atributos
        private TraceHelper _trace = null;
        #endregion

            #region Construtor
        public MFC9010CN(PrinterDevice printerDevice) { _printerDevice = printerDevice; }
        #endregion
        #region Métodos
        public override void LoadCountersList() {
            Counter counter = new Counter(CounterType.Pages);
            // The total page count uses the base class OIDGeneral address rather than one of this
            // model's private OIDs.
            counter.Total = SnmpHelper.GetResponseInt32(base.OIDGeneral, base._printerDevice);
            Statistic.AddCounter(base._printerDevice, counter);
            // Color and mono are read from separate OIDs next to the total; nothing here checks
            // that they add up to it.
            counter = new Counter(CounterType.ColorMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", base._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", base._printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", base._printerDevice);
            Statistic.AddCounter(base._printerDevice, counter);
            // Scans sent is the sum of three sibling OIDs ending in .1, .2 and .3; for responses
            // 10, 4 and 0 the total is 14.
            counter = new Counter(CounterType.ScansSent);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", base._printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", base._printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", base._printerDevice);
            Statistic.AddCounter(base._printerDevice, counter);
            // Mind the trailing ids: here mono comes from .9 and color from .8, while for prints
            // below mono is .3 and color .2.
            counter = new Counter(CounterType.CopiesColorMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", base._printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", base._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", base._printerDevice);
            Statistic.AddCounter(base._printerDevice, counter);
            counter = new Counter(CounterType.Prints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", base._printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", base._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", base._printerDevice);
            Statistic.AddCounter(base._printerDevice, counter);
            // Probe pass: num is incremented before each query, so the first index tried is 1, and
            // the loop stops at the first index whose response text is empty. If rows 1 to 3
            // answer and row 4 is empty, num ends at 4 and the for loop visits 1, 2 and 3; an
            // empty row in the middle ends the walk there, so later rows are never read.
            int num = 0;
            do {
                num++;
            }
            while (!String.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + num.ToString(), base._printerDevice).ToString()));

            // Each row's code is queried again here, so the code column is read twice per index.
            for (int i = 1; i < num; i++)  {
                Int32 currentCounter = 0;
                // Rows whose code is not an integer are skipped, as are integer codes with no case
                // below; neither adds a counter.
                if(Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i.ToString(), base._printerDevice).ToString(), out currentCounter)){
                    // Several codes share one counter type (26, 893 and 894 all give PrintsTotal),
                    // so a device reporting more than one of them adds one counter of that type
                    // per row.
                    switch (currentCounter) {
                    case 999:
                        counter = new Counter(CounterType.FaxReceived);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        // For a device whose IsColor flag is false the whole value is also written
                        // to Mono, so IsColor must already be set when counters are loaded; color
                        // devices get only Total.
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        // continue moves straight to the next row; since the switch is the last
                        // statement in the loop body it acts like break.
                        continue;
                    case 26:
                    case 893:
                    case 894:
                        counter = new Counter(CounterType.PrintsTotal);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        if (!base._printerDevice.IsColor) {  counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;
                    case 898:
                        counter = new Counter(CounterType.BlankPage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;
                    case 27:
                        counter = new Counter(CounterType.CopiesTotal);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(),base._printerDevice);
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;
                    case 25:
                    case 910:
                        counter = new Counter(CounterType.CopiesMono);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;
                    case 46:
                        counter = new Counter(CounterType.CopiesN1);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;
                    case 45:
                    case 100:
                    case 899:
                        counter = new Counter(CounterType.CopiesN2);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        if (!base._printerDevice.IsColor) {  counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;
                    case 890:
                        counter = new Counter(CounterType.CopiesN4);
                        counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;
                    case 891:
                        counter = new Counter(CounterType.ScansSentTotal);
                        counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3."+i.ToString(), base._printerDevice);
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;
                    case 2:
                    case 892:
                        counter = new Counter(CounterType.Scans);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;

                    case 3:
                    case 909:
                        counter = new Counter(CounterType.FaxSend);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;

                    case 1:
                    case 895:
                        counter = new Counter(CounterType.Faxes);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        continue;
                    case 903:
                    counter = new Counter(CounterType.CopiesN2A);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                    if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                    Statistic.AddCounter(base._printerDevice, counter);
                    continue;
                }
            }
            }
        }

        /// <summary>
        /// Supply reading is delegated to an HL5340D instance built on the same device, which
        /// leaves its results in _printerDevice.SuppliesList for the filter below.
        /// </summary>
        public override void LoadSuppliesList() {
            HL5340D hl5340d = new HL5340D(base._printerDevice);
            hl5340d.LoadSuppliesList();
            //remover Ds da lista de suprimentos

            List<JalvaTec.tormeTro.Host.Business.Supplies.Supply> lSupplies = new List<JalvaTec.tormeTro.Host.Business.Supplies.Supply>(base._printerDevice.SuppliesList);
            // The loop walks a copy so that removing from the device list does not disturb the
            // enumeration.
            foreach (JalvaTec.tormeTro.Host.Business.Supplies.Supply supply in lSupplies) {
                // Only Optics and Drum supplies whose lowercase description contains "unit" are
                // dropped; a Drum described as "Drum Unit" goes, while a supply of another type
                // whose description mentions a unit stays.
                if (supply.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Optics && supply.Description.ToLower().Contains("unit")) {
                    base._printerDevice.SuppliesList.Remove(supply);
                }
                if (supply.Type == JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Drum && supply.Description.ToLower().Contains("unit")) {
                    base._printerDevice.SuppliesList.Remove(supply);
                }
            }
        }
        #endregion
        }
    }
