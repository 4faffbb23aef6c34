/*
 * Builds this model's counters directly from SNMP reads instead of the base logic. It adds
 * General, BlackAndWhite, Color, Fax, ColorFax, FaxPaper, DigitalCopyBW and DigitalCopyColor
 * counters, in that order, through Statistic.AddCounter. Only Total is set on each counter.
 * Supplies are loaded by the base class unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
	public class XeroxWorkCentrePro35 : XeroxStatistics
	{
		public XeroxWorkCentrePro35(PrinterDevice pd)
		{
			_printerDevice = pd;
		}

		public override void LoadCountersList()
		{
            // oCounter is pointed at a new Counter after each AddCounter, so a counter that has
            // been added is not changed by the later reads.
            Counter oCounter = new Counter(CounterType.General);
            oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", _printerDevice);

            Statistic.AddCounter(_printerDevice, oCounter);

            oCounter = new Counter(CounterType.BlackAndWhite);
            oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);

            Statistic.AddCounter(_printerDevice, oCounter);

            oCounter = new Counter(CounterType.Color);
            oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);

            Statistic.AddCounter(_printerDevice, oCounter);

            // The Fax total comes from the '.53.19.' subtree, while every other counter here reads
            // under '.53.13.'.
            oCounter = new Counter(CounterType.Fax);
            oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.19.2.1.6.1.20.19", _printerDevice);

            Statistic.AddCounter(_printerDevice, oCounter);

            // ColorFax is read from the '.6.8.' branch, unlike the '.6.1.' print totals.
            oCounter = new Counter(CounterType.ColorFax);
            oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.8.20.13", _printerDevice);

            Statistic.AddCounter(_printerDevice, oCounter);

            // FaxPaper, DigitalCopyBW and DigitalCopyColor each sum a '.6.1.' read and a '.6.9.'
            // read. For example, 300 and 120 give a Total of 420.
            oCounter = new Counter(CounterType.FaxPaper);
            oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);
            oCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.9.20.5", _printerDevice);

            Statistic.AddCounter(_printerDevice, oCounter);

            oCounter = new Counter(CounterType.DigitalCopyBW);
            oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.10", _printerDevice);
            oCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.9.20.6", _printerDevice);

            Statistic.AddCounter(_printerDevice, oCounter);

            oCounter = new Counter(CounterType.DigitalCopyColor);
            oCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.8", _printerDevice);
            oCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.9.20.4", _printerDevice);

            Statistic.AddCounter(_printerDevice, oCounter);
		}

		/// <summary>
		/// The override only calls the base implementation, so supplies load exactly as they do for
		/// the base class.
		/// </summary>
		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
		}
	}
}
