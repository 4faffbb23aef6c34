/*
 * Loads page counters for a Ricoh device through RicohDefaultHelper, asking GetCounter for each
 * value by a numeric code. Nine counters are built one after another and handed to
 * Statistic.AddCounter. Each of Total, Mono and Color is either read directly or derived by a sum
 * or a difference. After all counters are added, a final pass over the device's CountersList
 * rewrites Mono from Total when IsColor is false. The result therefore depends on IsColor being
 * set before this method runs.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohMP3352 : RicohStatistics
    {
        public RicohMP3352(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            // One helper instance bound to the device serves every GetCounter call in this method.
            RicohDefaultHelper snmpHelper = new RicohDefaultHelper(this._printerDevice);
            Counter counter = new Counter(CounterType.General);
            // All three parts are read independently, so Total is not forced to equal Mono +
            // Color.
            counter.Total = snmpHelper.GetCounter(10);
            counter.Mono = snmpHelper.GetCounter(609);
            counter.Color = snmpHelper.GetCounter(608);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4Printer);
            counter.Total = snmpHelper.GetCounter(400);
            counter.Mono = snmpHelper.GetCounter(607);
            counter.Color = snmpHelper.GetCounter(606);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4Fax);
            counter.Total = snmpHelper.GetCounter(811);
            counter.Mono = snmpHelper.GetCounter(605);
            counter.Color = snmpHelper.GetCounter(604);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4PrintInclusiveFax);
            counter.Mono = snmpHelper.GetCounter(300);
            counter.Color = snmpHelper.GetCounter(361);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4PrinterSingle);
            // The right-to-left chained assignment stores one reading in both Mono and Total.
            counter.Total = counter.Mono = snmpHelper.GetCounter(872);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4PrinterMono);
            counter.Mono = snmpHelper.GetCounter(871);
            counter.Color = snmpHelper.GetCounter(870);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4PrintInclusiveFaxMono);
            counter.Mono = snmpHelper.GetCounter(874);
            counter.Color = snmpHelper.GetCounter(873);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4Copier);
            counter.Total = snmpHelper.GetCounter(700);
            counter.Color = snmpHelper.GetCounter(610);
            // Mono is derived as Total minus Color. A negative result, such as Total 100 and Color
            // 150 giving −50, sets both Mono and Color to 0 while Total stays.
            counter.Mono = counter.Total - counter.Color;
            if (counter.Mono < 0)
            {
                counter.Mono = 0;
                counter.Color = 0;
            }
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4Scanner);
            counter.Total = snmpHelper.GetCounter(701);
            Statistic.AddCounter(this._printerDevice, counter);

            // For a non-color device, every counter except the A4PrintInclusiveFaxMono and
            // A4PrinterMono types gets Mono = Total, replacing the values set above. Color is left
            // as it is. The loop walks the whole CountersList, not only the counters created in
            // this method.
            if (!this._printerDevice.IsColor)
            {
                foreach (Counter c in this._printerDevice.CountersList)
                {
                    if (c.Type != CounterType.A4PrintInclusiveFaxMono && c.Type != CounterType.A4PrinterMono)
                    {
                        c.Mono = c.Total;
                    }
                }
            }


        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
