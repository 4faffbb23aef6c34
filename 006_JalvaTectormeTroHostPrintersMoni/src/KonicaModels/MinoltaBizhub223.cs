/*
 * Reads a printer's usage counters over SNMP and registers each one with Statistic.AddCounter
 * under the device held in the inherited _printerDevice field. The readings are mostly the same
 * fixed OIDs as the other Konica models, with the same A3-then-page-count fallback and four-part
 * sums for all prints and all copies, but with no walk over typed table rows. LoadSuppliesList
 * lets the base class run first and then inverts each supply level it finds in SuppliesList.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    class MinoltaBizhub223 : KonicaStatistics
    {
        public MinoltaBizhub223(PrinterDevice printerDevice)
        {
            // Every query and AddCounter call reads this inherited field, so the constructor must
            // set it before either load method is used.
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// All counters come from fixed OIDs; scan and fax counts are not derived from type codes
        /// here.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter cnoCounter = null;
            int nCounter = 0;
            bool bHasPageCount = false;

            cnoCounter = new Counter(CounterType.ANY);
            cnoCounter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            //Ttoal Print Mono, Total Copy Mono
            cnoCounter = new Counter(CounterType.BLACK_PRINT);
            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.BLACK_COPY);
            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.COLOR_COPY);
            cnoCounter.Total = cnoCounter.Mono = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            // SCAN_ALL and PRINT_COLOR each take a single reading and copy it from Total into
            // Mono.
            cnoCounter = new Counter(CounterType.SCAN_ALL);
            cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", this._printerDevice);
            cnoCounter.Mono = cnoCounter.Total;
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            cnoCounter = new Counter(CounterType.PRINT_COLOR);
            cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", this._printerDevice);
            cnoCounter.Mono = cnoCounter.Total;
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            //Total Printed and Copied
            cnoCounter = new Counter(CounterType.Other);
            cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            // The flag becomes true when AddCounter returns true for any of the three A3 counters,
            // and the PageCount query further down runs only when it is still false.
            bHasPageCount = false;

            cnoCounter = new Counter(CounterType.PRINT_A3);
            cnoCounter.Total = nCounter = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", this._printerDevice);
            if (Statistic.AddCounter(this._printerDevice, cnoCounter))
                bHasPageCount = true;

            cnoCounter = new Counter(CounterType.PRINT_A3_COLOR);
            cnoCounter.Total = nCounter = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", this._printerDevice);
            if (Statistic.AddCounter(this._printerDevice, cnoCounter))
                bHasPageCount = true;

            cnoCounter = new Counter(CounterType.PRINT_DUPLEX_A3_COLOR);
            cnoCounter.Total = nCounter = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", this._printerDevice);
            if (Statistic.AddCounter(this._printerDevice, cnoCounter))
                bHasPageCount = true;

            if (!bHasPageCount)
            {
                int tmpPageCount = 0;
                cnoCounter = new Counter(CounterType.PageCount);
                // A PageCount counter is added only when the response parses as an integer above
                // zero; otherwise nothing is registered for it.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", this._printerDevice).ToString(), out tmpPageCount) && tmpPageCount > 0)
                {
                    cnoCounter.Total = tmpPageCount;
                    Statistic.AddCounter(this._printerDevice, cnoCounter);
                }
            }

            //All Prints
            cnoCounter = new Counter(CounterType.PRINT_ALL);
            // Four readings are summed, with OIDs that differ only in the second-to-last segment;
            // the result is copied into Mono.
            cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", this._printerDevice);
            cnoCounter.Mono = cnoCounter.Total;
            Statistic.AddCounter(this._printerDevice, cnoCounter);

            //All Copies
            cnoCounter = new Counter(CounterType.COPY_ALL);
            // The same sum as all prints, over the OIDs that end in 1 instead of 2.
            cnoCounter.Total = (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", this._printerDevice);
            cnoCounter.Total += (int)SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", this._printerDevice);
            cnoCounter.Mono = cnoCounter.Total;
            Statistic.AddCounter(this._printerDevice, cnoCounter);
        }

        public override void LoadSuppliesList()
        {
            // The base call runs first, so the loop works on whatever SuppliesList holds after it.
            base.LoadSuppliesList();

            foreach(Supply supply in this._printerDevice.SuppliesList)
            {
                if (supply.Type != SupplyType.OtherTypeSupply)
                {
                    // The level is inverted on a 0–100 scale and the result is stored in both
                    // fields; a level of 30 gives StatusRemain 70 and Level 70.
                    supply.StatusRemain = 100 - supply.Level;
                    supply.Level = supply.StatusRemain;
                }
            }
        }
    }
}
