/*
 * Replaces the base counter logic with two SNMP reads: a General total and a PrintBlackAndWhite
 * total, each added through Statistic.AddCounter. Supplies are loaded by the base class unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	public class XeroxWorkCentreM20i : XeroxStatistics
	{
		public XeroxWorkCentreM20i(PrinterDevice pd)
		{
			_printerDevice = pd;
		}

		public override void LoadCountersList()
		{
			Counter oCounter = new Counter(CounterType.General);
			oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", _printerDevice);

			Statistic.AddCounter(_printerDevice, oCounter);

			// Only Total is set on each counter; Mono and Color are not assigned here.
			oCounter = new Counter(CounterType.PrintBlackAndWhite);
			oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.3", _printerDevice);

			Statistic.AddCounter(_printerDevice, oCounter);
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
		}
	}
}
