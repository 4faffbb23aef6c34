/*
 * Fills in capability flags, firmware version, the main page counter and toner levels for one
 * color printer model, all over SNMP. The constructor stores the device in the inherited
 * _printerDevice field, which every other method reads or writes. The counter and supply loaders
 * let the base class build its lists first. They then overwrite values in the entries it created,
 * so they change nothing if the base adds no matching entry.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohSPC262DNw : RicohStatistics
	{
		#region [Ctor.]
		public RicohSPC262DNw(PrinterDevice printerDevice)
		{
			base._printerDevice = printerDevice;
		}
		#endregion //Ctor.
		#region [Abstracts]
		public override string GetFirmwareVersion()
		{
			try
			{
				// Any failure in the query or its conversion is swallowed, and the version comes
				// back as an empty string instead of an exception.
				return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice).ToString();
			}
			catch
			{
				return "";
			}
		}
		public override void GetIsColor()
		{
			// The capability methods return nothing and set fixed flags. This model always reports
			// color and duplex, and never copier, fax or scanner.
			_printerDevice.IsColor = true;
		}
		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = false;
		}
		public override void GetIsDuplex()
		{
			_printerDevice.IsDuplex = true;
		}
		public override void GetIsFax()
		{
			_printerDevice.IsFax = false;
		}
		public override void GetIsScan()
		{
			_printerDevice.IsScan = false;
		}
		public override void LoadCountersList()
		{
			base.LoadCountersList();

			foreach (Counter counter in _printerDevice.CountersList)
			{
				if (counter.Type == CounterType.Main)
				{
					// Only counters of type Main get these values. Total is read from the device
					// as it stands, not computed from Mono plus Color.
					counter.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", _printerDevice));
					counter.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.5", _printerDevice));
					counter.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.4", _printerDevice));
				}
			}
		}
		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();

			foreach (Supply supply in _printerDevice.SuppliesList)
			{
				// Matching is by substring of the lowercased colorant name, so "Black Toner"
				// matches "black". The four checks are independent, so a name holding two color
				// words keeps the last value read.
				if (supply.ColorantValue.ToLower().Contains("cyan"))
				{
					supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", _printerDevice);
				}
				if (supply.ColorantValue.ToLower().Contains("magenta"))
				{
					supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.2", _printerDevice);
				}
				if (supply.ColorantValue.ToLower().Contains("yellow"))
				{
					supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.3", _printerDevice);
				}
				if (supply.ColorantValue.ToLower().Contains("black"))
				{
					supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.4", _printerDevice);
				}
			}
		}
		#endregion //Abstracts                      
	}
} 
