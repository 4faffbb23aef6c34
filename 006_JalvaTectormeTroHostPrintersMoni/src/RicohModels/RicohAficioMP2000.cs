/*
 * Adjusts Ricoh statistics for one model. The inherited counter and supply loading runs first, and
 * this class then rewrites the results on the shared _printerDevice lists. Copy counters from the
 * base are replaced by one built from two device readings, Other takes the general count, and
 * Waste supplies are relabelled as Ink. A second, self-contained builder fills every counter type
 * from RicohDefaultHelper readings and derives the sums and differences the device does not
 * report. The firmware string joins a system version and a NIB version with a ¬ separator.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Counters;
    using tormeTro.Host.Business.Supplies;
    using System;
    using System.Collections.Generic;

    internal class RicohAficioMP2000 : RicohStatistics
    {
        public RicohAficioMP2000(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        /// <summary>
        /// The base must run first, because the loop below edits the counters it adds and the new
        /// Copy counter replaces any Copy counter the base produced. Only Total and Mono are set on
        /// the new Copy counter.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // The loop runs over a copy of the list, so Copy counters can be removed from the real
            // list without breaking the enumeration.
            foreach (Counter c in new List<Counter>(_printerDevice.CountersList))
            {
                if (c.Type == CounterType.Copy) _printerDevice.CountersList.Remove(c);
                if (c.Type == CounterType.Other) c.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            }

            Counter count = new Counter(CounterType.Copy);
            count.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", this._printerDevice);
            count.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.7", this._printerDevice);
            Statistic.AddCounter(_printerDevice, count);
        }

        /// <summary>
        /// Builds the full counter set from RicohDefaultHelper readings. Where the device gives
        /// only the parts, Total is their sum. For example, Plotter mono 900 plus colour 100 gives
        /// 1000.
        /// </summary>
        private void GetCountersListDefault()
        {

            RicohDefaultHelper ricohHelper = new RicohDefaultHelper(this._printerDevice);

            Counter counter = new Counter(CounterType.Other);
            counter.Total = ricohHelper.GetCounter(10);
            counter.Mono = ricohHelper.GetCounter(609);
            counter.Color = ricohHelper.GetCounter(608);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.Copy);
            counter.Total = ricohHelper.GetCounter(400);
            counter.Mono = ricohHelper.GetCounter(609);
            counter.Color = ricohHelper.GetCounter(608);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.Print);
            counter.Total = ricohHelper.GetCounter(200);
            counter.Mono = ricohHelper.GetCounter(605);
            counter.Color = ricohHelper.GetCounter(604);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.Plotter);
            counter.Mono = ricohHelper.GetCounter(300);
            counter.Color = ricohHelper.GetCounter(361);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.Scan);
            counter.Total = counter.Mono = ricohHelper.GetCounter(872);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.PrintFax);
            counter.Mono = ricohHelper.GetCounter(871);
            counter.Color = ricohHelper.GetCounter(870);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.Image);
            counter.Mono = ricohHelper.GetCounter(874);
            counter.Color = ricohHelper.GetCounter(873);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.CopyFax);
            counter.Total = ricohHelper.GetCounter(700); // pageTot
            counter.Color = ricohHelper.GetCounter(610); // pageColor;
            // Mono is derived as the remainder. With Total 100 and Color 120 it would be -20, so
            // both Mono and Color are reset to 0 while Total keeps 100.
            counter.Mono = counter.Total - counter.Color;
            if (counter.Mono < 0)
            {
                counter.Mono = 0;
                counter.Color = 0;
            }
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.Fax);
            counter.Total = ricohHelper.GetCounter(701);
            Statistic.AddCounter(this._printerDevice, counter);

            // Se a impressora for preto e branco, forçar o valor mono igual ao total nos contadores, exceto Image e PrintFax
            if (!_printerDevice.IsColor)
            {
                // This loop runs over the whole list, so it also changes counters that were in the
                // list before this method ran.
                foreach (Counter c in _printerDevice.CountersList)
                {
                    if (c.Type != CounterType.Image && c.Type != CounterType.PrintFax)
                        c.Mono = c.Total;
                }
            }

        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Base-loaded Waste supplies are retyped as Ink, and every other supply is left as the
            // base loaded it.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Type == SupplyType.Waste)
                    s.Type = SupplyType.Ink;
            }
        }

        /// <summary>
        /// Concatenates two SNMP replies in the form "System:" + a + "¬NIB:" + b. A failing request
        /// is not caught here.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return "System:" + (SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice)).ToString() +
                "¬NIB:" + (SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", _printerDevice)).ToString();
        }

    }
}
