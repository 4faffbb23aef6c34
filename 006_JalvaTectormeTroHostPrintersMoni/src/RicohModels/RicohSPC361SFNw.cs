/*
 * Describes a color multifunction model with every capability flag set, reads firmware over SNMP
 * and leaves supplies to the base class. Counters come from a RicohDefaultEngine loader, followed
 * by three extra counters read through RicohDefaultHelper, each added as a new entry.
 */
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohSPC361SFNw : RicohStatistics
	{
		#region [Ctor.]
		public RicohSPC361SFNw(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}
		#endregion //Ctor.
		#region [Abstracts]	
		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = true;
		}
		public override void GetIsFax()
		{
			_printerDevice.IsFax = true;
		}
		public override void GetIsColor()
		{
			_printerDevice.IsColor = true;
		}
		public override void GetIsDuplex()
		{
			_printerDevice.IsDuplex = true;
		}
		public override void GetIsScan()
		{
			_printerDevice.IsScan = true;
		}
		public override string GetFirmwareVersion()
		{
			// There is no try here, so an SNMP error propagates to the caller.
			return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice).ToString();
		}
		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
		}

		public override void LoadCountersList()
		{
			// A separate engine loads the standard counters on the same device object before the
			// extra counters are appended.
			new RicohDefaultEngine(_printerDevice).LoadCountersList();
			RicohDefaultHelper rdh = new RicohDefaultHelper(_printerDevice);
			Counter counter;
			counter = new Counter(CounterType.ScanColor);
			// For each of the three extra counters, Color is set equal to Total. The numbers
			// passed to GetCounter are used as they stand.
			counter.Total = rdh.GetCounter(854);
			counter.Color = counter.Total;
			Statistic.AddCounter(_printerDevice, counter);

			counter = new Counter(CounterType.PrintColor);

			counter.Total = rdh.GetCounter(855);
			counter.Color = counter.Total;
			Statistic.AddCounter(_printerDevice, counter);

			counter = new Counter(CounterType.DuplexColor);

			counter.Total = rdh.GetCounter(856);
			counter.Color = counter.Total;
			Statistic.AddCounter(_printerDevice, counter);
		}
		#endregion //Abstracts
	}
}
