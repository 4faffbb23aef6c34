/*
 * Reads page counters and adjusts supply records for one printer model over SNMP, on top of
 * OkidataStatistics. The constructor stores the device in the inherited _printerDevice, and every
 * query in both overrides targets it. LoadCountersList builds a new Counter for each category and
 * fills it from private-enterprise objects, summing several objects for the combined categories.
 * It passes each counter to Statistic.AddCounter in a fixed order. LoadSuppliesList lets the base
 * class run first, then edits SuppliesList in place and replaces the cyan developer's figures with
 * values from the Printer-MIB supplies table.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    class Pro9541 : OkidataStatistics
    {
        /// <summary>
        /// Set this before calling either Load method: both use _printerDevice as the SNMP target
        /// and as the device passed to Statistic.AddCounter.
        /// </summary>
        public Pro9541(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter c = null;

            // General
            c = new Counter(CounterType.Total);
            // The overall count comes from the inherited OIDGeneral and is stored only in Total;
            // Mono and Color are not set on this counter.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            // Impresosras Mono e Color
            c = new Counter(CounterType.MONOCHROME_COLOR);
            // Each half adds two objects. For example, .3.1 = 100 and .2.1 = 50 give Color 150,
            // and .5.1 = 200 and .4.1 = 30 give Mono 230, so Total becomes 380.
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
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Totales, General
            c = new Counter(CounterType.PRINTED_PAGES);
            // Color adds .2.1 to .33.1 and .35.1, which are read again on their own below for
            // PRINTED_SIMPLEX and PRINTED_DUPLEX. Mono takes only .4.1.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", this._printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.33.1", this._printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.35.1", this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Totales, General
            c = new Counter(CounterType.PRINTED_COPIES);
            // Colour starts from .3.1, as MONOCHROME_COLOR does. Mono reuses .5.1.
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", this._printerDevice);
            // .34.1 and .36.1 are read again on their own below as COPIED_SIMPLEX and
            // COPIED_DUPLEX.
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.34.1", this._printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.36.1", this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Impresoras Color
            c = new Counter(CounterType.PRINTED_SIMPLEX);
            // From here each category is one object stored only in Total. Every category gets a
            // new Counter, so reassigning c never changes one already passed to AddCounter.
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
            // The pages-per-sheet counters read the .180 and .190 branches instead of the .170.1
            // table, with .1 for printed and .2 for copied.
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
            // The loop edits the entries left in SuppliesList by the base load, so the base call
            // has to come first.
            base.LoadSuppliesList();

            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                // Toner cartridges are relabelled as developer cartridges before the colour check
                // below, so a cyan toner entry is caught by that check in the same pass.
                if (s.Type == SupplyType.TonerCartridge)
                {
                    s.Type = SupplyType.DEVELOPERCARTRIDGE;
                }

                if (s.Type == SupplyType.Fuser)
                {
                    // Every fuser gets a MaxCapacity of -2, whatever the base load set.
                    s.MaxCapacity = -2;
                }

                // Because of &&, ColorantValue is read only for developer cartridges. ToLower
                // makes the comparison case-insensitive.
                if (s.Type == SupplyType.DEVELOPERCARTRIDGE && s.ColorantValue.ToLower() == "cyan")
                {
                    // Capacity and level come from the Printer-MIB supplies table, column .8 for
                    // capacity and .9 for level, at row 1.6. They replace the base values for this
                    // entry.
                    s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.6", this._printerDevice);
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.6", this._printerDevice);

                    // StatusRemain is zeroed, then replaced by CalcStatusSupply's result, which is
                    // computed only after both new values are set.
                    s.StatusRemain = 0;
                    s.StatusRemain = s.CalcStatusSupply();
                }
            }
        }
    }
}
