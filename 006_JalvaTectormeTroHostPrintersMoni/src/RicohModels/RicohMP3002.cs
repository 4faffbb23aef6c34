/*
 * Builds page counters for a Ricoh device from SNMP readings, deriving whichever of Total, Mono
 * and Color is not read directly. Some counters sum Mono and Color, and one subtracts Mono from
 * Total. The general counter goes through SetDiference, which zeroes the split when it does not
 * add up. Supplies come from RicohStatistics, as do firmware and capabilities.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohMP3002 : RicohStatistics
	{
		public RicohMP3002(PrinterDevice pd)
		{
			this._printerDevice = pd;
		}

		/// <summary>
		/// Sets Color to the absolute gap between Total and Mono, then keeps the split only if Mono
		/// + Color equals Total, which holds exactly when Mono ≤ Total. Example: Total 1000 and
		/// Mono 700 give Color 300. With Mono 1200, Color becomes 200 and the sum 1400 fails the
		/// check, so Mono and Color are set to 0 while Total stays 1000.
		/// </summary>
		private void SetDiference(Counter c)
		{
			c.Color = Math.Abs(c.Total - c.Mono);
			if (c.Mono + c.Color != c.Total)
			{
				c.Mono = 0;
				c.Color = 0;
			}
		}

		public override void LoadCountersList()
		{
			Counter counter = new Counter(CounterType.General);
			counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.22", this._printerDevice);
			// Total and Mono must both be assigned before this call, because SetDiference reads
			// them.
			this.SetDiference(counter);
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Printer);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.19", this._printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20", this._printerDevice);
			// Total is the sum of two separate readings, e.g. Color 40 and Mono 960 give 1000.
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Fax);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.17", this._printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.18", this._printerDevice);
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4PrintInclusiveFax);
			counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", this._printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.7", this._printerDevice);
			// Color is Total minus Mono with no check, so it becomes negative when Mono exceeds
			// Total, e.g. 500 − 600 = −100.
			counter.Color = counter.Total - counter.Mono;
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Scanner);
			// Only Total is set for the scanner, and later the copier. Mono and Color keep
			// whatever the Counter constructor gives them.
			counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.47", this._printerDevice);
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4PrintInclusiveFaxMono);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.74", this._printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.75", this._printerDevice);
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4Copier);
			counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.69", this._printerDevice);
			Statistic.AddCounter(this._printerDevice, counter);
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
		}
	}
}
