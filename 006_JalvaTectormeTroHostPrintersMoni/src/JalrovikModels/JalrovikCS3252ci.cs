/*
 * Describes one device model to the monitor: all five capability flags are set to true, the
 * firmware text is built from four SNMP lookups, and counters are adjusted after the base class
 * loads them. LoadCountersList needs base.LoadCountersList to fill _printerDevice.CountersList
 * first. It then adds a combined sheet total and a scan counter before calling
 * GetSpecificColorLevel.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
	public class JalrovikCS3252ci : JalrovikStatistics
	{
		public JalrovikCS3252ci(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}

		public override void GetIsColor()
		{
			_printerDevice.IsColor = true;
		}

		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = true;
		}

		public override void GetIsDuplex()
		{
			_printerDevice.IsDuplex = true;
		}

		public override void GetIsFax()
		{
			_printerDevice.IsFax = true;
		}

		public override void GetIsScan()
		{
			_printerDevice.IsScan = true;
		}

		public override string GetFirmwareVersion()
		{
			try
			{
				// Joins four labelled readings with '¬'. If any lookup throws, the method returns
				// an empty string rather than a partial one.
				string s = "System " + GetResponseSnmp(".1.3.6.1.4.1.1347.42.5.4.1.5.1") + '¬' +
						   "Engine " + GetResponseSnmp(".1.3.6.1.4.1.1347.42.5.4.1.5.2") + '¬' +
						   "Panel " + GetResponseSnmp(".1.3.6.1.4.1.1347.42.5.4.1.5.3") + '¬' +
						   "Internet Browser " + GetResponseSnmp(".1.3.6.1.4.1.1347.42.5.4.1.5.7");

				return s;
			}
			catch
			{
				return string.Empty;
			}
		}

		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();
		}

		public override void LoadCountersList()
		{
			base.LoadCountersList();

			int total = 0;

			// Example: Impressions1 with total 100, Copies1 with 50 and Impressions with 30 give a
			// TotalFolhasImp of 180. TotalImpCamera counters are zeroed, not summed.
			foreach (Counter c in _printerDevice.CountersList)
			{
				if (c.Type.Equals(CounterType.TotalImpCamera))
				{
					c.Mono = c.Color = 0;
				}

				if (c.Type.Equals(CounterType.Impressions1))
				{
					// Once this counter is retyped to ImpFolha, the Copies1/Impressions test below
					// fails, so its total is added exactly once.
					c.Type = CounterType.ImpFolha;
					total += c.Total;
				}

				if (!c.Type.Equals(CounterType.Copies1))
				{
					if (!c.Type.Equals(CounterType.Impressions))
						continue;
				}

				total += c.Total;
			}

			Counter total1 = new Counter(CounterType.TotalFolhasImp)
			{
				Total = total
			};

			Statistic.AddCounter(_printerDevice, total1);

			Counter c2 = new Counter(CounterType.Scan)
			{
				Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice)
			};

			Statistic.AddCounter(_printerDevice, c2);

			GetSpecificColorLevel();
		}

		private string GetResponseSnmp(string oid)
		{
			return SnmpHelper.GetResponse(oid, _printerDevice).ToString();
		}
	}
}
