/*
 * Reads page counters and supply levels for one printer model over SNMP, adjusting what the base
 * class collects for the PrinterDevice stored by the constructor. LoadCountersList lets the base
 * class fill the counter list, overwrites the grayscale and print totals, then adds coverage,
 * black-print and summed fax counters. LoadSuppliesList turns one maintenance reply into bytes for
 * PrivateMibInfoMaintenance, or falls back to the base supply logic when the reply is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Converters;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
	class DCPL5502DN : BrotherStatistics
	{
		public DCPL5502DN(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}

		public override void LoadCountersList()
		{
			// Must run first: the loop below only edits counters the base class already put in
			// CountersList and creates none of those types itself.
			base.LoadCountersList();

			foreach (Counter counterPrinter in _printerDevice.CountersList)
			{
                if (counterPrinter.Type == CounterType.Copies)
				{
					// Copies keep the Total the base class read, but their mono and color shares
					// are cleared.
					counterPrinter.Mono = counterPrinter.Color = 0;
				}

                if (counterPrinter.Type == CounterType.Grayscale)
				{
					// The Total is replaced by the device's own reading and booked entirely as
					// mono.
					counterPrinter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
					counterPrinter.Mono = counterPrinter.Total;
					counterPrinter.Color = 0;
				}

                if (counterPrinter.Type == CounterType.Prints)
				{
					counterPrinter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
					counterPrinter.Mono = counterPrinter.Total;
					counterPrinter.Color = 0;
				}
			}
            Counter c = new Counter(CounterType.InkPageCoverageC);
			c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.BlackPrints);
			c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
			c.Mono = c.Total;
			Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxTransmissions);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            // The fax total is the sum of four OIDs ending in .5 to .8 of the same table.
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
		}

		public override void LoadSuppliesList()
		{
			string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

			if (brInfoMaintenance.Trim() == "")
			{
				base.LoadSuppliesList();
				return;
			}

			try
			{
				string[] parser = null;

				// Text already holding " ff" or "-ff" is taken as printable hex; anything else is
				// raw bytes, re-encoded one byte per character with ISO-8859-1 into dash-separated
				// hex.
				if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
				{
					brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(brInfoMaintenance.Trim()));
					// Longest pattern first: 01-04-20-20-20 becomes 01-04-00-00-00, whereas
					// running the short pattern first would leave 01-04-00-20-20.
					brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
					brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
					brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
				}

				parser = brInfoMaintenance.Trim().Split('-');

				// A single piece after the dash split means space-separated hex such as "01 04
				// FF", so the text is split again on spaces.
				if (parser.Length == 1)
				{
					parser = brInfoMaintenance.Trim().Split(' ');
				}

				List<Byte> bytes = new List<Byte>();

				foreach (string hex in parser)
				{
					bytes.Add(Byte.Parse(hex, System.Globalization.NumberStyles.HexNumber));
				}

				PrivateMibInfoMaintenance _brInfoMaintenance = new PrivateMibInfoMaintenance(bytes);
				_brInfoMaintenance.DoParser();

				foreach (Supply s in new List<Supply>(_brInfoMaintenance.SuppliesList))
				{
					// Lowercase substring matching drops, e.g., both "Drum Unit" and "Toner/Ink
					// Black"; iterating a copy lets items leave the original list mid-loop.
					if (s.Description.ToLower().Contains("ink") || s.Description.ToLower().Contains("unit"))
						_brInfoMaintenance.SuppliesList.Remove(s);
				}

				_printerDevice.SuppliesList = _brInfoMaintenance.SuppliesList;
			}
			catch (Exception e)
			{
				// Any failure, such as a token that is not hex, is rethrown with the raw reply,
				// message and stack trace in the new message.
				throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + e.Message + " Stack trace: " + e.StackTrace);
			}
		}
	}
}
