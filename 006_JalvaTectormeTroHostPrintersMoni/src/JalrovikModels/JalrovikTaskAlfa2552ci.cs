/*
 * Reads counters, supplies and firmware details from one printer model over SNMP and records them
 * on the PrinterDevice passed to the constructor. Every method reads and writes the inherited
 * _printerDevice field, so the constructor must run before any of them. LoadCountersList builds
 * one Counter per counter type from fixed OIDs and hands each to Statistic.AddCounter.
 * LoadSuppliesList lets the base class fill the supplies list and then fills in missing part
 * numbers. The capability methods set their flags to true without asking the device, and
 * GetFirmwareVersion joins four SNMP values into one labelled string.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.WebQuery;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.PrintBoard;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Retry;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Retry.Retry;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Retry.Strategies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.SNMP;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
/// <summary>
/// Inherits the default SNMP collection from JalrovikStatistics and overrides the counter list,
/// supply part numbers, firmware string and capability flags for this model.
/// </summary>
internal class JalrovikTaskAlfa2552ci : JalrovikStatistics
{

	/// <summary>
	/// Stores the device in the inherited _printerDevice field. Every SNMP query below is sent to
	/// this device, and every result is written back to it.
	/// </summary>
	public JalrovikTaskAlfa2552ci(PrinterDevice printerDevice)
	{
		_printerDevice = printerDevice;
	}

	public override void LoadCountersList()
	{
		// Each block follows the same order: create a Counter for one type, fill Total and, where
		// the device exposes them, Mono and Color from their own OIDs, then register it with
		// Statistic.AddCounter. Only after that is the variable reused for the next type.
		Counter counter = new Counter(CounterType.PageTotalCounter);

		//OK
		counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		//COPY
		counter = new Counter(CounterType.PageCopyCounter);
		// The copy counter fills only Total. Mono and Color are left at whatever the Counter
		// constructor sets.
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		//OK
		counter = new Counter(CounterType.PagePrintCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
		// Mono and Color are read from separate OIDs and are not computed from Total, so the three
		// values are exactly what the device reports.
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		//OK
		counter = new Counter(CounterType.SheetPrintTotalCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		//OK
		counter = new Counter(CounterType.PrintSheet2SideCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.3", _printerDevice);
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		//OK
		counter = new Counter(CounterType.ScanCounter);
		// The scan and fax counters record only a Total, each taken from its own OID.
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		//OK
		counter = new Counter(CounterType.FaxCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		//OK
		counter = new Counter(CounterType.RemoteFaxCounter);
		// Total is the sum of two OIDs: if the first returns 12 and the second 3, the counter
		// records 15.
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
		counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		//ok
		counter = new Counter(CounterType.PagePrintTotalAreaCounter);
		// The area counters from here on share one pattern. The same last index (here 1) is read
		// from three sibling OID columns: .6 for Total, .7 for Mono and .8 for Color. Only that
		// last index changes from one block to the next, running 1 through 12.
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.ColorSizeASquareMeterCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.ColorSizeBSquareMeterCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.FlashSizeASquareMeterCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.FlashSizeBSquareMeterCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.ScanSizeASquareMeterCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.FaxSizeASquareMeterCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.FaxReceiveASquareMeterCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.ServerSizeASquareMeterCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.ReportSizeASquareMeterCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		// This type combines indexes 11 and 12 in every column. Total readings of 100 and 40
		// record 140, and the index-12 Mono and Color values are likewise added onto their
		// index-11 readings.
		counter = new Counter(CounterType.PrintSizeASquareMeterCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
		counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
		counter.Mono = counter.Total;
		counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
		counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
		counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
		counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		// The six counters from here to the end fill only Total, each from its own OID. Each pair
		// of types differs only in the last index, 1 or 2.
		counter = new Counter(CounterType.ColorPageCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.ColorPageCopyCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.ColorPagePrintCounter);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.ColorPageCounterTotalColor);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.ColorPageCopyCounterColor);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);

		counter = new Counter(CounterType.ColorPagePrintCounterColor);
		counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
		Statistic.AddCounter(_printerDevice, counter);
	}

	public override void LoadSuppliesList()
	{
		// The base class fills SuppliesList first, and the loop below only edits the entries it
		// produced.
		base.LoadSuppliesList();

		//Code special to TK version should be use partNumber.
		foreach (Supply supply in _printerDevice.SuppliesList)
		{
			// ToLower makes the match case-insensitive, so "Tk" and "TK" both match. The
			// description is copied into PartNumber only when PartNumber is null or empty, so a
			// part number set by the base class is never overwritten.
			if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
				supply.PartNumber = supply.Description;
		}
	}

	public override string GetFirmwareVersion()
	{
		// The result has the form System:a¬Mechanism:b¬Panel:c¬Internet_Browser:d. The four values
		// come from indexes 1, 2, 3 and 7 of one OID column, and the "¬" character separates the
		// labelled parts.
		return "System:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬Mechanism:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString()
			+ "¬Panel:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬Internet_Browser:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.7", _printerDevice).ToString();
	}

	/// <summary>
	/// This and the four capability methods below set their flag to true without an SNMP query. The
	/// model is therefore always reported as duplex, scan, copy, fax and color capable, whatever
	/// the device would answer.
	/// </summary>
	public override void GetIsDuplex()
	{
		_printerDevice.IsDuplex = true;
	}

	public override void GetIsScan()
	{
		_printerDevice.IsScan = true;
	}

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
}
}
