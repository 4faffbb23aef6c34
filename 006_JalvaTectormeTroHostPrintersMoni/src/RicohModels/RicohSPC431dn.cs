/*
 * Builds a life count, a main page count and a duplex count for a color printer model over SNMP,
 * each added as a new counter, and leaves supplies to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohSPC431dn : RicohStatistics
	{
		#region [Ctor]
		public RicohSPC431dn(PrinterDevice pd)
		{
			_printerDevice = pd;
		}
		#endregion //Ctor]
		#region [Abstracts]
		public override void LoadCountersList()
		{
			//Total Impresso
			Counter counter = new Counter(CounterType.LifeCount);
			counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
			Statistic.AddCounter(_printerDevice, counter);

			//Total de página Impressa
			counter = new Counter(CounterType.Main);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.13", _printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.14", _printerDevice);
			// Total is Mono plus Color, for example 250 + 750 = 1000, instead of being read from
			// the device.
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(_printerDevice, counter);

			//Total duplex
			counter = new Counter(CounterType.Duplex);
			// The duplex count comes from a single vendor value, with no Mono or Color split.
			counter.Total= SnmpHelper.GetResponseInt32("1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.34", _printerDevice);
			Statistic.AddCounter(_printerDevice, counter);
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
		}
		#endregion //Abstracts

	}
}
