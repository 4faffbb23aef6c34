/*
 * Reads page counters and adjusts supply records for one printer model over SNMP, building on
 * OkidataStatistics. The constructor stores the device in the inherited _printerDevice, which
 * every query targets. LoadCountersList creates a new Counter for each category, fills Mono, Color
 * and Total from private-enterprise objects, and passes each to Statistic.AddCounter in a fixed
 * order. LoadSuppliesList runs the base load, then relabels and patches entries in place: a white
 * print cartridge gets a vendor capacity, and the black developer cartridge gets Printer-MIB
 * capacity and level.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    class Pro9542 : OkidataStatistics
    {
        /// <summary>
        /// Set this before either Load method runs: every SNMP request and every AddCounter call
        /// uses _printerDevice.
        /// </summary>
        public Pro9542(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter c = null;

            // General
            c = new Counter(CounterType.Total);
            // Only Total is set here, from the inherited OIDGeneral; this counter carries no mono
            // or colour split.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            // Impresosras Mono e Color
            c = new Counter(CounterType.MONOCHROME_COLOR);
            // Each half is a sum of two reads. For example, .3.1 = 40 and .2.1 = 60 give Color
            // 100, and .5.1 = 300 and .4.1 = 20 give Mono 320, so Total is 420.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", this._printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", this._printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Impresoras Mono
            c = new Counter(CounterType.MONOCHROME);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", this._printerDevice);
            // Total is computed from the two reads, not fetched from the device, so it always
            // equals Mono + Color.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Totales, General
            c = new Counter(CounterType.PRINTED_PAGES);
            // .33.1 and .35.1 are added into Color here and are also reported alone below as
            // PRINTED_SIMPLEX and PRINTED_DUPLEX.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", this._printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.33.1", this._printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.35.1", this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Totales, General
            c = new Counter(CounterType.PRINTED_COPIES);
            // This starts from .3.1, and mono reuses .5.1.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", this._printerDevice);
            // .34.1 and .36.1 also appear alone below as COPIED_SIMPLEX and COPIED_DUPLEX.
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.34.1", this._printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.36.1", this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Impresoras Color
            c = new Counter(CounterType.PRINTED_SIMPLEX);
            // Each remaining category fills only Total from one object. A new Counter is created
            // each time, so counters already added are never changed when c is reassigned.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.33.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
            c = new Counter(CounterType.COPIED_SIMPLEX);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.34.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
            c = new Counter(CounterType.PRINTED_DUPLEX);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.35.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
            c = new Counter(CounterType.COPIED_DUPLEX);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.36.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
            c = new Counter(CounterType.PRINTED_SEPARATE_PAGE);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.37.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
            c = new Counter(CounterType.COPIED_SEPARATE_PAGE);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.38.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
            c = new Counter(CounterType.PRINTED_3_PAGES_PER_SHEET);
            // The pages-per-sheet counts come from the .180 and .190 branches, with .1 for printed
            // and .2 for copied.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.180.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
            c = new Counter(CounterType.COPIED_3_PAGES_PER_SHEET);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.180.2", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
            c = new Counter(CounterType.PRINTED_4_PAGES_PER_SHEET);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.190.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
            c = new Counter(CounterType.COPIED_4_PAGES_PER_SHEET);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.190.2", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // The loop only edits entries already in SuppliesList, so the base load must run
            // first.
            base.LoadSuppliesList();

            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                // The relabelling to developer cartridge happens first, so a black toner entry
                // reaches the black-developer check in the same pass.
                if (s.Type == SupplyType.TonerCartridge)
                {
                    s.Type = SupplyType.DEVELOPERCARTRIDGE;
                }

                if (s.Type == SupplyType.Fuser)
                {
                    // Fusers get a fixed MaxCapacity of -2, replacing the base value.
                    s.MaxCapacity = -2;
                }

                // Only the capacity is replaced, from a vendor-private object. The level is left
                // as the base class set it, and StatusRemain is recomputed.
                if (s.Type == SupplyType.PrintCartridge && s.ColorantValue.ToLower() == "white")
                {
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.5", this._printerDevice);
                    s.StatusRemain = s.CalcStatusSupply();
                }

                // Because of &&, ColorantValue is read only for developer cartridges, and ToLower
                // makes the match case-insensitive.
                if (s.Type == SupplyType.DEVELOPERCARTRIDGE && s.ColorantValue.ToLower() == "black")
                {
                    // Capacity and level come from Printer-MIB supplies-table columns .8 and .9 at
                    // row 1.5, replacing the base values for this entry.
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.5", this._printerDevice);
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", this._printerDevice);

                    // StatusRemain is zeroed, then overwritten with CalcStatusSupply's result,
                    // after both MaxCapacity and Level have been replaced.
                    s.StatusRemain = 0;
                    s.StatusRemain = s.CalcStatusSupply();
                }
            }
        }
    }
}
