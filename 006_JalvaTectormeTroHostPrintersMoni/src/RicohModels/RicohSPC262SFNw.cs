/*
 * Gathers capability flags, firmware, page counters and toner levels for a color multifunction
 * model, combining SNMP reads with values scraped from the device's counter web page. The
 * constructor stores the device and builds the page URL from its resolved IP address, so that
 * address must be set before construction. LoadCountersList fills the Main and Copied entries made
 * by the base and then adds new Scanner and Duplex counters parsed from the HTML. LoadSuppliesList
 * maps toner colors to SNMP levels and marks waste entries as not tied to a colorant.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
	public class RicohSPC262SFNw : RicohStatistics
	{
		#region [Fields]
		private string _urlCounters;
		#endregion //Fields
		#region [Ctor.]
		public RicohSPC262SFNw(PrinterDevice printerDevice)
		{
			base._printerDevice = printerDevice;
			// The page is requested over plain HTTP with Lang=br, and the text searches in
			// LoadCountersList depend on that page's labels.
			_urlCounters = "http://" + base._printerDevice.IpAddressResolved + "/counter.asp?Lang=br";
		}
		#endregion //Ctor.
		#region [Abstracts]
		public override string GetFirmwareVersion()
		{
			try
			{
				return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice).ToString();
			}
			catch
			{
				return string.Empty;
			}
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
		public override void LoadCountersList()
		{
			base.LoadCountersList();

			foreach (Counter counter in _printerDevice.CountersList)
			{
				if (counter.Type == CounterType.Main)
				{
					counter.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", _printerDevice));
					counter.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.5", _printerDevice));
					counter.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.4", _printerDevice));
				}
				// Copied counters get their own three values, read the same way as Main. Entries
				// of any other type keep what the base set.
				if (counter.Type == CounterType.Copied)
				{
					counter.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.15", _printerDevice));
					counter.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.13", _printerDevice));
					counter.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.12", _printerDevice));
				}
			}

			//usar sempre para ativar a leitura do Html pois estes valores nao se encontram na parte snmp
			HttpInspector inspector = new HttpInspector(_urlCounters);
			string content = inspector.RequestHTML();

			// The scan slice runs from the first "scanner" to the first </td> found from 13
			// characters past it. The next two slices each start where the previous one ended, and
			// they hold the color cell and then the mono cell.
			int startIndex = content.ToLower().IndexOf("scanner");
			int length = content.ToLower().IndexOf("</td>", startIndex + 13) - startIndex;
			HtmlParser parserScan = new HtmlParser(content.Substring(startIndex, length), true);

			int lastIndexControl = content.ToLower().IndexOf("</td>", startIndex + length + 13);
			HtmlParser parserColor = new HtmlParser(content.Substring(startIndex + length, lastIndexControl - (startIndex + length)), true);

			int lastIndexMono = content.ToLower().IndexOf("</td>", lastIndexControl + 13);
			HtmlParser parserMono = new HtmlParser(content.Substring(lastIndexControl, lastIndexMono - lastIndexControl), true);

			Counter printerCounterScan = new Counter(CounterType.Scanner);
			// Only the lowercase word "scanner" is removed before conversion, so the parsed
			// content must hold nothing else besides the digits.
			printerCounterScan.Total = Convert.ToInt32(parserScan.Content.Replace("scanner", ""));
			// Mono and Color are read together. If either cell fails to convert, both become 0,
			// while Total keeps its value.
			try
			{
				printerCounterScan.Mono = Convert.ToInt32(parserMono.Content);
				printerCounterScan.Color = Convert.ToInt32(parserColor.Content);
			}
			catch
			{
				printerCounterScan.Mono = 0;
				printerCounterScan.Color = 0;
			}
			// The new counter is added after the SNMP loop has finished, so that loop never visits
			// it.
			Statistic.AddCounter(_printerDevice, printerCounterScan);

			// The duplex slice runs from the last "duplex" in the page to the last </td> before
			// the next </tr>. After "duplextotalpage:" is removed, the rest must be a number, or
			// Total falls back to 0.
			startIndex = content.ToLower().LastIndexOf("duplex");
			length = content.ToLower().LastIndexOf("</td>", content.ToLower().IndexOf("</tr>", startIndex)) - startIndex;
			parserScan = new HtmlParser(content.Substring(startIndex, length), true);
			Counter printerCounterDuplex = new Counter(CounterType.Duplex);

			try
			{
				printerCounterDuplex.Total = Convert.ToInt32(parserScan.Content.Replace("duplextotalpage:", ""));
			}
			catch
			{
				printerCounterDuplex.Total = 0;
			}
			Statistic.AddCounter(_printerDevice, printerCounterDuplex);
		}
		public override void LoadSuppliesList()
		{
			base.LoadSuppliesList();

			foreach (Supply supply in _printerDevice.SuppliesList)
			{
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
				// Entries whose name contains "waste" get "NoApply" as ColorantValue. This happens
				// after the color checks for the same entry.
				if (supply.ColorantValue.ToLower().Contains("waste"))
					supply.ColorantValue = "NoApply";

			}
		}
		#endregion //Abstracts                      
	}
} 
