/*
 * Sets fixed capability flags and reads firmware, supply levels and page counters for one printer
 * model over SNMP, using the PrinterDevice stored by the constructor. GetFirmwareVersion joins
 * five firmware readings into one string. LoadSuppliesList decodes the maintenance reply through
 * PrivateMibInfoMaintenance, then prunes and retypes supplies. LoadCountersList adjusts the
 * counters the base class loaded and adds color, mono and fax counters, the fax count coming from
 * a hex record parsed by BrotherHexInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Converters;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Security;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
	class DCPL5602DN : BrotherStatistics
	{
		public DCPL5602DN(PrinterDevice printerDevice)
		{
			_printerDevice = printerDevice;
		}

		/// <summary>
		/// The capability overrides set constants rather than querying the device: copier, duplex,
		/// fax and scan on, color off.
		/// </summary>
		public override void GetIsCopier()
		{
			_printerDevice.IsCopier = true;
		}

		public override void GetIsDuplex()
		{
			_printerDevice.IsDuplex = true;
		}

		public override void GetIsColor()
		{
			_printerDevice.IsColor = false;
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
			// The printer firmware is used as returned, trimmed; the other four replies go through
			// GetFirmware.
			string fwMainPrinter = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.1240.6.5.0", _printerDevice).ToString().Trim();
			string fwMainScan = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.7", _printerDevice).ToString();
			fwMainScan = GetFirmware(fwMainScan);
			string fwDmCon = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.9", _printerDevice).ToString();
			fwDmCon = GetFirmware(fwDmCon);
			string fwMainCtrl = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.8", _printerDevice).ToString();
			fwMainCtrl = GetFirmware(fwMainCtrl);
			string fwMainBoot = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.10", _printerDevice).ToString();
			fwMainBoot = GetFirmware(fwMainBoot);
			// Result layout is printer¬scan ctrl¬dmcon boot, e.g. A¬B C¬D E.
			return fwMainPrinter + "¬" + fwMainScan + " " + fwMainCtrl + "¬" + fwDmCon + " " + fwMainBoot;
		}

        public override void LoadSuppliesList()
        {
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // If "0x" appears anywhere, the first two characters are dropped before the blank
            // check.
            if (brInfoMaintenance.Contains("0x"))
                brInfoMaintenance = brInfoMaintenance.Remove(0, 2);

            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            // Any failure inside the try is swallowed, leaving SuppliesList as it was before this
            // call.
            try
            {
                string[] parser = null;

                // Non-hex text becomes dash-separated ISO-8859-1 hex, and 20 bytes after 01-04,
                // 01-03 and 01-02 become 00, longest pattern first.
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(brInfoMaintenance.Trim()));
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                parser = brInfoMaintenance.Trim().Split('-');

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

                // Type changes also run on items just removed, but only the kept ones reach the
                // device.
                foreach (Supply s in new List<Supply>(_brInfoMaintenance.SuppliesList))
                {
                    if (s.Description.ToLower().Contains("laser unit"))
                        _brInfoMaintenance.SuppliesList.Remove(s);

                    if (s.Description.ToLower().Contains("fuser unit"))
                        _brInfoMaintenance.SuppliesList.Remove(s);

                    if (s.Description.ToLower().Contains("toner/ink black"))
                        _brInfoMaintenance.SuppliesList.Remove(s);

                    // Later checks win, so a description with both "laser" and "drum" ends as
                    // Drum; "laser unit" items are already gone.
                    if (s.Description.ToLower().Contains("laser"))
                        s.Type = SupplyType.Fuser;

                    if (s.Description.ToLower().Contains("pf kit mp") || s.Description.ToLower().Contains("pf kit 1"))
                        s.Type = SupplyType.Tray;

                    if (s.Description.ToLower().Contains("drum"))
                        s.Type = SupplyType.Drum;
                }

                _printerDevice.SuppliesList = _brInfoMaintenance.SuppliesList;
            }
            catch
            {
            }
        }

		public override void LoadCountersList()
		{
			base.LoadCountersList();

            // The loop runs only if the base class produced a Copies, Grayscale or Prints counter;
            // otherwise PrintedPages keeps the base value.
            if (_printerDevice.CountersList.Exists(counter => counter.Type == CounterType.Copies) ||
                _printerDevice.CountersList.Exists(counter => counter.Type == CounterType.Grayscale) ||
                _printerDevice.CountersList.Exists(counter => counter.Type == CounterType.Prints))
			{
				foreach (Counter counterPrinter in _printerDevice.CountersList)
				{
                    if (counterPrinter.Type == CounterType.Copies)
						counterPrinter.Mono = 0;

                    if (counterPrinter.Type == CounterType.Prints)
					{
						counterPrinter.Mono = counterPrinter.Total;
						counterPrinter.Color = 0;
					}

                    if (counterPrinter.Type == CounterType.Grayscale)
					{
						counterPrinter.Mono = counterPrinter.Total;
						counterPrinter.Color = 0;
					}

                    // PrintedPages takes entry .3.3 of the table whose .3.1 and .3.2 feed the
                    // color and mono counters below.
                    if (counterPrinter.Type == CounterType.PrintedPages)
						counterPrinter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
				}
			}

            Counter c = new Counter(CounterType.PrintsColor);
			c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
			Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintsMono);
			c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
			Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxTransmissions);
            string faxInfo = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0", _printerDevice).ToString();
            string faxHex = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(faxInfo.Trim()));
            // Fewer than two records from the space split means the split failed, so it is redone
            // on "-", the separator BitConverter writes.
            List<BrotherHexInfo> hexInfoList = BrotherHexInfo.Split(faxHex, ' ', 7);

            if (hexInfoList.Count < 2)
                hexInfoList = BrotherHexInfo.Split(faxHex, '-', 7);

            // Only the first FaxTransmissions record is used; the method returns after adding it,
            // and if none matches no fax counter is added.
            foreach (BrotherHexInfo hexInfo in hexInfoList)
            {
                if (hexInfo.Id == BrotherHexId.FaxTransmissions)
                {
                    c.Total = hexInfo.Value;
                    Statistic.AddCounter(_printerDevice, c);
                    return;
                }
            }
		}


		/// <summary>
		/// Returns the text two characters past the first "=", with quotes blanked and trimmed: x =
		/// "1.2" gives 1.2. Without "=", IndexOf is -1 so the cut starts at index 1; an empty reply
		/// makes Substring throw.
		/// </summary>
		private string GetFirmware(string firmware)
		{
			return firmware.Substring(firmware.IndexOf('=') + 2).Replace('"', ' ').Trim();
		}
	}
}
