/*
 * Reads this model's usage counters over SNMP and builds its supply list. Counter reading adds
 * pages, color/mono, scans sent, copies and prints from fixed OIDs, with a second OID as fallback
 * for a non-positive print total, then maps rows of an indexed code table to counter types. Supply
 * reading reuses HL3040CN to fill the device list, removes entries described as units, and reads
 * maximum capacities for belt and drum supplies from two fixed OIDs. All work goes through the
 * inherited _printerDevice stored by the constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels {
    public class MFC9320 : BrotherStatistics {
        #region Constructor

        /// <summary>
        /// Stores the device in the inherited field that every method below uses for its SNMP calls
        /// and its results.
        /// </summary>
        public MFC9320(PrinterDevice printerDevice) { _printerDevice = printerDevice; }

        #endregion

        #region Methods

        public override void LoadCountersList() {
            Counter counter = new Counter(CounterType.Pages);
            counter.Total = SnmpHelper.GetResponseInt32(base.OIDGeneral, base._printerDevice);
            Statistic.AddCounter(base._printerDevice, counter);
            counter = new Counter(CounterType.ColorMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", base._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", base._printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", base._printerDevice);
            Statistic.AddCounter(base._printerDevice, counter);
            counter = new Counter(CounterType.ScansSent);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", base._printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", base._printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", base._printerDevice);
            Statistic.AddCounter(base._printerDevice, counter);
            // Unlike the table-driven copy counters below, this one is typed Copies and takes
            // color from .8 and mono from .9.
            counter = new Counter(CounterType.Copies);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", base._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", base._printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", base._printerDevice);
            Statistic.AddCounter(base._printerDevice, counter);
            counter = new Counter(CounterType.Prints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", base._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", base._printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", base._printerDevice);
            // A total of zero or less is replaced by the value at a second OID; color and mono
            // keep their first readings.
            if (counter.Total <= 0) {
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.31.1.3.1", base._printerDevice);
            }
            // This runs after the fallback, so on a mono device with a first total of 0 and a
            // fallback of 1200, Mono becomes 1200, overwriting the value read from .3.
            if (!base._printerDevice.IsColor) {
                counter.Mono = counter.Total;
            }
            Statistic.AddCounter(base._printerDevice, counter);
            // Probe pass: counting starts at index 1 and stops at the first empty response, so num
            // ends one past the last answering row; with rows 1 and 2 present and row 3 empty, the
            // for loop below reads rows 1 and 2.
            int num = 0;
            do {
                num++;
            }
            while (!String.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + num.ToString(), base._printerDevice).ToString()));

            for (int i = 1; i < num; i++)  {
                Int32 currentCounter = 0;
                // A row is used only if its code text parses as an integer and matches a case; the
                // value is then fetched from the sibling column ending in .3 plus the same index.
                if(Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i.ToString(), base._printerDevice).ToString(), out currentCounter)){
                    // Codes map many-to-one onto counter types, e.g. 25 and 910 both yield
                    // CopiesMono, so two such rows add two counters of that type.
                    switch (currentCounter) {
                    case 999:
                        counter = new Counter(CounterType.FaxReceived);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), base._printerDevice);
                        // Mono copies Total only when the device is flagged as not color; IsColor
                        // has to be set before this method runs for the split to be right.
                        if (!base._printerDevice.IsColor) { counter.Mono = counter.Total; }
                        Statistic.AddCounter(base._printerDevice, counter);
                        // continue skips to the next row; nothing follows the switch in the loop
                        // body.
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

        public override void LoadSuppliesList()
        {

            // HL3040CN fills _printerDevice.SuppliesList for the same device; the steps below then
            // edit that list in place.
            HL3040CN hl3040cn = new HL3040CN(_printerDevice);
            hl3040cn.LoadSuppliesList();

            // The match needs a space before "unit", so "Drum Unit" is removed but "Dunit" would
            // be kept; RemoveAll avoids changing the list while a foreach walks it.
            _printerDevice.SuppliesList.RemoveAll(supply => supply.Description.ToLower().Contains(" unit"));

            // Only supplies left after the removal get capacities; a description holding both
            // "belt" and "drum" ends with the drum value because that assignment runs second.
            foreach(var supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("belt"))
                    supply.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.8.1.6", PrinterDevice));
                if(supply.Description.ToLower().Contains("drum"))
                    supply.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.8.1.7", PrinterDevice));
            }
        }

        #endregion
    }
}
