/*
 * Loads page counters for a Ricoh device over SNMP into the bound PrinterDevice, leaving all other
 * statistics to RicohStatistics. Nine counters are built in turn, each handed to
 * Statistic.AddCounter before the variable is reused. Five copy one reading into both Total and
 * Mono, two set only Total, and the last two sum separate Mono and Color readings.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohMP301 : RicohStatistics
	{
		public RicohMP301(PrinterDevice printerDevice)
		{
			this._printerDevice = printerDevice;
		}

		public override void LoadCountersList()
		{
			Counter counter = new Counter(CounterType.General);
			// The chained assignment puts a single reading into both Mono and Total.
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Printer);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Fax);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4PrintInclusiveFax);
			// Only Total receives the reading here, and Mono and Color keep their initial values.
			counter.Total = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.4", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4PrinterSingle);
			// This counter also sets only Total.
			counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.25", this._printerDevice);
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A3Printer);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.9", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Scanner);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.10", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4PrintInclusiveFaxMono);
			// Mono comes from …9.27 and Color from …9.26, and Total is their sum, e.g. 2000 + 0 =
			// 2000.
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.27", this._printerDevice);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.26", this._printerDevice);
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(this._printerDevice, counter);

			// Uses the same two OIDs and the same sum as the counter above, filed under
			// A4PrinterMono, at the cost of two more SNMP requests.
			counter = new Counter(CounterType.A4PrinterMono);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.27", this._printerDevice);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.26", this._printerDevice);
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(this._printerDevice, counter);
		}
	}
}
