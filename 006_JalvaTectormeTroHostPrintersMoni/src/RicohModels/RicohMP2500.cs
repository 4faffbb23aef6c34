/*
 * Reads model-specific statistics for one Ricoh device over SNMP and stores them on the
 * PrinterDevice bound in the constructor. The capability overrides set fixed flags instead of
 * querying the device. GetFirmwareVersion builds labelled text from two SNMP reads.
 * LoadCountersList builds six counters and passes each to Statistic.AddCounter. LoadSuppliesList
 * lets the base class fill the supplies list, then overwrites the drum readings. The inherited
 * _printerDevice field is the only state these methods share, so it must be set before any of them
 * is called.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohMP2500 : RicohStatistics
	{
		public RicohMP2500(PrinterDevice printerDevice)
		{
			this._printerDevice = printerDevice;
		}

		/// <summary>
		/// Capabilities are hard-coded for this model: IsColor is false and copier, duplex, fax and
		/// scan are all true, so no SNMP request is made.
		/// </summary>
		public override void GetIsColor()
		{
			this._printerDevice.IsColor = false;
		}

		public override void GetIsCopier()
		{
			this._printerDevice.IsCopier = true;
		}

		public override void GetIsDuplex()
		{
			this._printerDevice.IsDuplex = true;
		}

		public override void GetIsFax()
		{
			this._printerDevice.IsFax = true;
		}

		public override void GetIsScan()
		{
			this._printerDevice.IsScan = true;
		}

		public override string GetFirmwareVersion()
		{
			string result;
			// Any exception from either SNMP read turns the whole result into an empty string, so
			// the caller gets both segments or neither.
			try
			{
				string text = "System:";
				text += SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString();
				string text2 = text;
				// The result has the form "System:<a>¬NIB:<b>", where each part is the ToString of
				// the matching SNMP response.
				text = string.Concat(new string[]
				{
					text2,
					"¬",
					"NIB:",
					SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", this._printerDevice).ToString()
				});
				result = text;
			}
			catch
			{
				result = string.Empty;
			}
			return result;
		}

		public override void LoadCountersList()
		{
			// Total and Mono are read with two separate requests to the same inherited OIDGeneral.
			// Color is never set, so this counter records a mono-only count.
			Counter counter = new Counter(CounterType.General);
			counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
			Statistic.AddCounter(this._printerDevice, counter);

			// Each typed counter below follows the same pattern with its own OID: one value,
			// fetched twice, goes into both Total and Mono.
			Counter counter2 = new Counter(CounterType.A4Printer)
			{
				Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.19", this._printerDevice),
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.19", this._printerDevice)
			};
			Statistic.AddCounter(this._printerDevice, counter2);

			Counter counter3 = new Counter(CounterType.A4Fax)
			{
				Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.18", this._printerDevice),
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.18", this._printerDevice)
			};
			Statistic.AddCounter(this._printerDevice, counter3);

			Counter counter4 = new Counter(CounterType.A4PrinterInclusiveFax)
			{
				Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20", this._printerDevice),
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20", this._printerDevice)
			};
			Statistic.AddCounter(this._printerDevice, counter4);

			Counter counter5 = new Counter(CounterType.A4Copier)
			{
				Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.21", this._printerDevice),
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.21", this._printerDevice)
			};
			Statistic.AddCounter(this._printerDevice, counter5);

			Counter counter6 = new Counter(CounterType.A4Scanner)
			{
				Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.22", this._printerDevice),
				Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.22", this._printerDevice)
			};
			Statistic.AddCounter(this._printerDevice, counter6);
		}

		public override void LoadSuppliesList()
		{
			// The base call must come first, because it fills SuppliesList and the loop only
			// adjusts entries that already exist.
			base.LoadSuppliesList();
			foreach (Supply supply in this._printerDevice.SuppliesList)
			{
				if (supply.Type.Equals(SupplyType.Drume))
				{
					// Level and StatusRemain both receive the same drum reading. Each supply whose
					// type is Drume triggers its own SNMP request.
					supply.StatusRemain = (supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", this._printerDevice));
				}
			}
		}
	}
}
