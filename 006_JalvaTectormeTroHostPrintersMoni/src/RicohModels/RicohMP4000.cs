/*
 * Loads page counters for a Ricoh device through RicohDefaultHelper.GetCounter, which takes a
 * numeric counter code. Nine counters are built in a fixed sequence, and each is handed to
 * Statistic.AddCounter before the variable is reused. Parts are read directly, summed or
 * subtracted, depending on the counter. Mono is never rewritten from Total afterwards, so the
 * values stay as read or derived here whatever IsColor holds.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohMP4000 : RicohStatistics
    {
        public RicohMP4000(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            // A single helper bound to the device serves every read below.
            RicohDefaultHelper snmpHelper = new RicohDefaultHelper(this._printerDevice);
            Counter counter = new Counter(CounterType.General);
            // Total, Mono and Color are read as three separate codes and are not reconciled.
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
            counter.Total = snmpHelper.GetCounter(200);
            counter.Mono = snmpHelper.GetCounter(605);
            counter.Color = snmpHelper.GetCounter(604);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4PrintInclusiveFax);
            counter.Mono = snmpHelper.GetCounter(300);
            counter.Color = snmpHelper.GetCounter(361);
            // Total is the sum of the two reads, e.g. 4000 mono + 250 color = 4250.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4PrinterSingle);
            // The chained assignment stores the one reading in both Mono and Total.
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
            // Mono is Total minus Color, e.g. Total 800 and Color 50 give Mono 750. If the result
            // is negative, both Mono and Color are set to 0 and Total is kept.
            counter.Mono = counter.Total - counter.Color;
            if (counter.Mono < 0)
            {
                counter.Mono = 0;
                counter.Color = 0;
            }
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.A4Scanner);
            // The scanner counter gets only a Total, and Mono and Color are left at their initial
            // values.
            counter.Total = snmpHelper.GetCounter(701);
            Statistic.AddCounter(this._printerDevice, counter);
        }
    }
}
