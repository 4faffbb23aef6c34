/*
 * Builds a life count, a main page count and a duplex count for a color printer model over SNMP,
 * while supplies come from the base class. Each counter is created new and added through
 * Statistic.AddCounter, not updated in a base list.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohSPC420dn : RicohStatistics
	{
		#region [Ctor]
		public RicohSPC420dn(PrinterDevice pd)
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
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.18", _printerDevice);//Preto
			// Color is derived. For example, a Total of 1000 with Mono 600 gives Color 400.
			counter.Color = counter.Total - counter.Mono; ;//Colorido
			Statistic.AddCounter(_printerDevice, counter);

			//Total de página Impressa
			counter = new Counter(CounterType.Main);
			counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.13", _printerDevice);
			counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.14", _printerDevice);
			// Here Total is the sum instead. For example, Color 300 and Mono 500 give 800.
			counter.Total = counter.Mono + counter.Color;
			Statistic.AddCounter(_printerDevice, counter);

			//Total duplex
			counter = new Counter(CounterType.Duplex);
			counter.Total= SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.23", _printerDevice);
			Statistic.AddCounter(_printerDevice, counter);
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
		}
		#endregion //Abstracts

	}
}
