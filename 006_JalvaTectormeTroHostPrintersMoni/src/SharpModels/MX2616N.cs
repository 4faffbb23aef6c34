/*
 * Builds the MX 2616N counter set on top of the inherited Sharp counters: the base method runs
 * first, then seven more categories are read over SNMP and registered. Each category sums its own
 * OID reads into Mono and Color and then derives Total as their sum. The two fax counters are the
 * exception and take a single OID as Total. Capability flags are not overridden here, so they are
 * inherited.
 */
using JalvaTec.tormeTro.Host.Business;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
	/// <summary>
	/// Classe de tratamento dos dados do Sharp MX 2616N
	/// </summary>
	internal class MX2616N : SharpStatistics
	{
		public MX2616N(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}

		#region "Counters"
		public override void LoadCountersList()
		{
			// This runs before the model-specific blocks, so whatever the base registers is added
			// first and these counters follow it.
			base.LoadCountersList();

			Counters.Counter counter;

			counter = new Counters.Counter(Counters.CounterType.Impressoes);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
			// Colour prints are the sum of four OIDs; reads of 300, 20, 5 and 0 give Color 325.
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice) +
							SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.64", _printerDevice) +
							SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.80", _printerDevice) +
							SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.82", _printerDevice);
			// Total is derived, not read. With Mono 1000 and Color 325 it becomes 1325, so it
			// matches the parts this method stored.
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(_printerDevice, counter);

			counter = new Counters.Counter(Counters.CounterType.Copias);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice) +
							SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.64", _printerDevice) +
							SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.80", _printerDevice);
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(_printerDevice, counter);

			counter = new Counters.Counter(Counters.CounterType.Faxes);
			// Only Total is set here, so Mono and Color keep whatever a new Counter starts with.
			counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
			Statistic.AddCounter(_printerDevice, counter);

			counter = new Counters.Counter(Counters.CounterType.Varreduras);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.61", _printerDevice);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.63", _printerDevice);
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(_printerDevice, counter);

			counter = new Counters.Counter(Counters.CounterType.ImpressoesSemFax);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.53", _printerDevice);
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(_printerDevice, counter);

			counter = new Counters.Counter(Counters.CounterType.ImpressoesArquivamento);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.51", _printerDevice);
			// Archived colour output adds two OIDs, and the total is then formed from Mono plus
			// this sum.
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.53", _printerDevice) +
					SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.54", _printerDevice);
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(_printerDevice, counter);

			counter = new Counters.Counter(Counters.CounterType.FaxesEnviados);
			counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.7.4.70", _printerDevice);
			Statistic.AddCounter(_printerDevice, counter);
		}
		#endregion
	}
}
