/*
 * Reads page counters, supplies and firmware text for one printer model over SNMP, adjusting what
 * the RicohStatistics base class loads. LoadCountersList lets the base fill the device's counter
 * list first. It then drops the BlackAndWhite entries, refreshes the impressions total, and adds a
 * replacement BlackAndWhite counter built from two model-specific OIDs. GetCountersListDefault
 * builds a separate full counter set from numbered RicohDefaultHelper counters, and
 * LoadSuppliesList relabels gel bottles as toner after the base run. All methods read and write
 * the shared _printerDevice set in the constructor.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using Snmp = JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohGelSprinterGXe3300N : RicohStatistics
    {
        /// <summary>
        /// The base constructor takes no device, so the device must be stored here before any Load
        /// or Get method runs, since each of them reads _printerDevice.
        /// </summary>
        public RicohGelSprinterGXe3300N(PrinterDevice pd)
            : base()
        {
            this._printerDevice = pd;
        }
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // The loop runs over a copy, so BlackAndWhite entries can be removed from CountersList
            // without disturbing the enumeration; the replacement counter is added only after the
            // loop ends.
            foreach (Counter p in (new List<Counter>(_printerDevice.CountersList)))
            {
                if (p.Type == CounterType.BlackAndWhite)
                {
                    this._printerDevice.CountersList.Remove(p);
                }

                if (p.Type == CounterType.Totals_Impressions)
                {
                    // Only Total is refreshed here, from the OIDGeneral value; Mono and Color of
                    // the impressions counter stay as the base set them.
                    p.Total = Snmp.SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
                }
            }

            Counter c = new Counter(CounterType.BlackAndWhite);
            c.Total = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", this._printerDevice);
            c.Color = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.7", this._printerDevice);
            // Mono is derived: Total 1200 and Color 300 give Mono 900. No clamp is applied here,
            // unlike the full-color copier counter in GetCountersListDefault, so a Color reading
            // above Total gives a negative Mono.
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(this._printerDevice, c);
        }

        private void GetCountersListDefault()
        {
            // Each GetCounter argument selects a numbered counter from the helper. The same
            // numbers 609 and 608 feed the mono and color of both the total counter and the
            // BlackAndWhite counter.
            RicohDefaultHelper helper = new RicohDefaultHelper(this._printerDevice);

            //total
            Counter c = new Counter(CounterType.Totals_Impressions);
            c.Total = helper.GetCounter(10);
            c.Mono = helper.GetCounter(609);
            c.Color = helper.GetCounter(608);
            Statistic.AddCounter(this._printerDevice, c);

            //scanner page count
            c = new Counter(CounterType.BlackAndWhite);
            c.Total = helper.GetCounter(400);
            c.Mono = helper.GetCounter(609);
            c.Color = helper.GetCounter(608);
            Statistic.AddCounter(this._printerDevice, c);

            //copier page count
            c = new Counter(CounterType.Scans);
            c.Total = helper.GetCounter(200);
            c.Mono = helper.GetCounter(605);
            c.Color = helper.GetCounter(604);
            Statistic.AddCounter(this._printerDevice, c);

            //printer page count
            c = new Counter(CounterType.Printer);
            c.Mono = helper.GetCounter(300);
            c.Color = helper.GetCounter(361);
            // Total is the sum of the two readings rather than a reading of its own, so 300 mono
            // plus 40 color gives 340.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            //fax page count
            c = new Counter(CounterType.Faxes);
            // Faxes are treated as mono only: the one reading is assigned to both Mono and Total,
            // and Color keeps its default.
            c.Total = c.Mono = helper.GetCounter(872);
            Statistic.AddCounter(this._printerDevice, c);

            //copier duplex page count
            c = new Counter(CounterType.Copies_Duplex_Mono__Toners_110);
            c.Mono = helper.GetCounter(871);
            c.Color = helper.GetCounter(870);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            //printer duplex printed pages count
            c = new Counter(CounterType.Prints_Shorts_Mono__Toners_4);
            c.Mono = helper.GetCounter(874);
            c.Color = helper.GetCounter(873);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            //copier full color page count
            c = new Counter(CounterType.Copies_Colors_Mono__Toners_5);
            c.Total = helper.GetCounter(700);
            c.Color = helper.GetCounter(610);
            c.Mono = c.Total - c.Color;

            // A negative Mono means the color reading exceeded the total. Both split values are
            // then zeroed while Total is kept, so Total 50 and Color 80 end as Mono 0, Color 0,
            // Total 50.
            if (c.Mono < 0)
            {
                c.Mono = 0;
                c.Color = 0;
            }

            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.Prints_Colors_Mono__Toners_12);
            c.Total = helper.GetCounter(701);
            Statistic.AddCounter(this._printerDevice, c);

            // On a mono device, every counter in the list gets Mono set to its Total, including
            // counters added before this method ran. Only the two duplex counters keep their
            // separate mono and color readings.
            if (!_printerDevice.IsColor)
            {
                foreach (Counter cc in this._printerDevice.CountersList)
                {
                    if (cc.Type != CounterType.Copies_Duplex_Mono__Toners_110 &&
                        cc.Type != CounterType.Prints_Shorts_Mono__Toners_4)
                    {
                        cc.Mono = cc.Total;
                    }
                }
            }
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                // After the base builds the supply list, gel bottle entries are reported with the
                // Toner type; no other field of the supply changes.
                if (s.Type == SupplyType.BottleOfGelLyquid)
                {
                    s.Type = SupplyType.Toner;
                }
            }
        }

        public override string GetFirmwareVersion()
        {
            // There is no catch here, so a failure in either SNMP read leaves the method through
            // the exception instead of returning partial text.
            return "System:" + Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString() +
                   "¬NIB:" + Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", this._printerDevice).ToString();
        }
    }
}
