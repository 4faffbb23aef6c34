/*
 * Reads a Ricoh device's firmware text, page counters and drum level over SNMP and stores them on
 * the bound PrinterDevice. Capability flags come from RicohStatistics, since none are overridden
 * here. LoadSuppliesList relies on the base class to populate the supplies first and then
 * overwrites the drum entries. LoadCountersList creates eight counters in sequence, reusing one
 * variable and passing each new instance to Statistic.AddCounter before replacing it.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohMP2501 : RicohStatistics
	{
		public RicohMP2501(PrinterDevice printerDevice)
		{
			this._printerDevice = printerDevice;
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
			foreach (Supply supply in this._printerDevice.SuppliesList)
			{
				if (supply.Type == SupplyType.Drume)
				{
					// The chained assignment stores one drum reading in both StatusRemain and
					// Level, with one SNMP request per drum entry.
					supply.Level = (supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", this._printerDevice));
				}
			}
		}

		public override string GetFirmwareVersion()
		{
			// There is no try/catch here, so an exception from any of the three reads reaches the
			// caller instead of producing a partial string. On success the text has the form
			// "System:<a>¬Web:<b>¬NIB:<c>".
			string text = "System:";
			text += SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.21.1.2.1.1.1", this._printerDevice).ToString();
			string text2 = text;
			text = text2 + "¬Web:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.23.1.2.1.1.3", this._printerDevice).ToString();
			string text3 = text;
			text = text3 + "¬NIB:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", this._printerDevice).ToString();
			return text;
		}

		public override void LoadCountersList()
		{
			Counter counter = new Counter(CounterType.General);
			// One request feeds both Total and Mono through the chained assignment. Color stays at
			// whatever the Counter constructor leaves.
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			// Reusing the variable works because the previous instance has already been handed to
			// AddCounter; each new Counter is a separate object.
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

			// This OID (…9.28) is read again below as the Mono part of the last counter.
			counter = new Counter(CounterType.A4PrinterSingle);
			counter.Mono = (counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.28", this._printerDevice));
			Statistic.AddCounter(this._printerDevice, counter);

			counter = new Counter(CounterType.A4PrintInclusiveFaxMono);
			// Color and Mono come from separate OIDs and Total is their sum. For example, Color 0
			// and Mono 1500 give Total 1500.
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.27", this._printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.28", this._printerDevice);
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(this._printerDevice, counter);
		}
	}
}
