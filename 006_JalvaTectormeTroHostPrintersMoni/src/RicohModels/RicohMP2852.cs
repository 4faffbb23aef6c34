/*
 * Reads page counters for a Ricoh model over SNMP into the bound PrinterDevice, leaving
 * capabilities, firmware and supplies to RicohStatistics. LoadCountersList creates eight counters
 * in sequence and hands each to Statistic.AddCounter before the variable is reused. The first
 * seven store one reading in both Total and Mono. The last one combines two separate readings.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohMP2852 : RicohStatistics
	{
		public RicohMP2852(PrinterDevice pd)
		{
			this._printerDevice = pd;
		}

		public override void LoadCountersList()
		{
			Counter counter = new Counter(CounterType.General);
			// One request feeds both Total and Mono through the chained assignment, and Color is
			// left unset.
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Printer);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Fax);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4PrintInclusiveFax);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.4", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Copier);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.9", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Scanner);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.10", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4PrinterSingle);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.28", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			// Color and Mono use separate OIDs and Total is computed locally. For example, Color
			// 120 and Mono 3400 give Total 3520. The sum is not compared with any device-reported
			// total.
			counter = new Counter(CounterType.A4PrintInclusiveFaxMono);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.29", this._printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.30", this._printerDevice);
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(this._printerDevice, counter);
		}

		public override void LoadSuppliesList()
		{
			// Only delegates to the base class, so supply handling is the same as in
			// RicohStatistics.
			base.LoadSuppliesList();
		}
	}
}
