/*
 * Builds this model's counters directly from SNMP reads instead of the base logic. It creates one
 * Counter per type and passes each to Statistic.AddCounter in a fixed order: General,
 * BlackAndWhite, Color, Fax, ColorFax, FaxPaper, DigitalCopyBW and DigitalCopyColor. Only Total is
 * set on each counter. Supplies come from the base class unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	public class XeroxWorkCentrePro238 : XeroxStatistics
	{
		public XeroxWorkCentrePro238(PrinterDevice pd)
		{
			_printerDevice = pd;
		}

		/// <summary>
		/// oCounter is pointed at a new Counter after each AddCounter, so later reads never change
		/// a counter that has already been added.
		/// </summary>
		public override void LoadCountersList()
		{
			Counter oCounter = new Counter(CounterType.General);
			oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", _printerDevice);

			Statistic.AddCounter(_printerDevice, oCounter);

			oCounter = new Counter(CounterType.BlackAndWhite);
			oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);

			Statistic.AddCounter(_printerDevice, oCounter);

			oCounter = new Counter(CounterType.Color);
			oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);

			Statistic.AddCounter(_printerDevice, oCounter);

			// Fax and ColorFax are read from a separate '.6.11.' branch, not from the '.6.1.'
			// branch used for the print totals.
			oCounter = new Counter(CounterType.Fax);
			oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.11.20.14", _printerDevice);

			Statistic.AddCounter(_printerDevice, oCounter);

			oCounter = new Counter(CounterType.ColorFax);
			oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.11.20.13", _printerDevice);

			Statistic.AddCounter(_printerDevice, oCounter);

			// FaxPaper, DigitalCopyBW and DigitalCopyColor each add two reads, one from the
			// '.6.1.' branch and one from the '.6.10.' branch. For example, 400 and 250 give a
			// Total of 650.
			oCounter = new Counter(CounterType.FaxPaper);
			oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);
			oCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.5", _printerDevice);

			Statistic.AddCounter(_printerDevice, oCounter);

			oCounter = new Counter(CounterType.DigitalCopyBW);
			oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.10", _printerDevice);
			oCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.6", _printerDevice);

			Statistic.AddCounter(_printerDevice, oCounter);

			oCounter = new Counter(CounterType.DigitalCopyColor);
			oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.8", _printerDevice);
			oCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.4", _printerDevice);

			Statistic.AddCounter(_printerDevice, oCounter);
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
		}
	}
}
