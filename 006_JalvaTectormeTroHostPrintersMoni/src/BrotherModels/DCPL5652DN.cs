/*
 * Gathers page counters and supply levels for one color printer model over SNMP, without calling
 * the base counter logic. LoadCountersList builds every counter itself: fixed OIDs for copies,
 * printed pages, grayscale, prints, coverage and fax, then a walk of a counter table whose numeric
 * entry codes a switch maps to counter types. LoadSuppliesList decodes the maintenance reply
 * through PrivateMibInfoMaintenance, removes fuser, laser and ink entries and labels the remaining
 * toner cartridges black. A TraceHelper created in the constructor records the raw and hex supply
 * replies.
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
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class DCPL5652DN : BrotherStatistics
    {

        /// <summary>
        /// Trace writer tagged with the device's AddressName; only LoadSuppliesList writes to it.
        /// </summary>
        private TraceHelper _trace;
        /// <summary>
        /// printerDevice must be non-null, since AddressName is read before the device is stored.
        /// </summary>
        public DCPL5652DN(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The capability flags are constants, all five set true; IsColor being true also decides
        /// the Mono handling in the counter table walk below.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Nothing is loaded from the base class here, so the device gets only the counters this
        /// method adds.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.Copies);
            // The inherited OIDGeneral reply is read as the Copies total.
            c.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PrintedPages);
            // PrintedPages sums entries .3.1, .3.2 and .3.3 of one table, e.g. 100 + 40 + 5 = 145.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Grayscale, Prints and the two coverage counters read entries .3.1 to .3.4 of a
            // second table and book their whole total as mono.
            c = new Counter(CounterType.Grayscale);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Prints);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.InkPageCoverageBK);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.InkPageCoverageC);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxTransmissions);
            // Entries .5 to .8 are added to the new counter's starting Total, and Mono gets the
            // full sum.
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // Probes .52.1.1.2.1, .2, ... until a reply is empty, so counterListCount ends on the
            // first empty index: with replies at 1 to 3 and none at 4 it stops at 4 and the for
            // loop visits 1 to 3. Each index is therefore queried twice.
            int counterListCount = 0;
            int counterInfo = 0;
            do
            {
                ++counterListCount;
            } while (!String.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + counterListCount, _printerDevice).ToString()));

            for (int i = 1; i < counterListCount; ++i)
            {
                // Each entry's code at .52.1.1.2.i chooses the counter type and its value is read
                // from .52.1.1.3.i; codes that are not integers, or not listed below, add nothing.
                if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i, _printerDevice).ToString(), out counterInfo))
                {
                    switch (counterInfo)
                    {
                        // Several codes share a type (26, 893 and 894 all give Color), so one walk
                        // can produce several counters of a type, each passed to AddCounter
                        // separately.
                        case 999:
                            c = new Counter(CounterType.UncollatedCopies);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            // Mono is copied only when IsColor is false; GetIsColor here sets it
                            // true, so once that has run Mono is left as the Counter constructor
                            // set it.
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 26:
                        case 893:
                        case 894:
                            c = new Counter(CounterType.Color);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 898:
                            c = new Counter(CounterType.MaintenanceBoxAwaitingReplacement);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 27:
                            c = new Counter(CounterType.BlackCartridgePagesPrinted);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 25:
                        case 910:
                            c = new Counter(CounterType.CyanCartridgePagesPrinted);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 46:
                            c = new Counter(CounterType.YellowCartridgePagesPrinted);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 45:
                        case 100:
                        case 899:
                            c = new Counter(CounterType.MagentaCartridgePagesPrinted);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 890:
                            c = new Counter(CounterType.ColorCartridgesPagesPrinted);
                            // += on a fresh counter gives its starting Total plus the reply.
                            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 891:
                            c = new Counter(CounterType.BlackCartridgePagesPrintedPrinting);
                            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 2:
                        case 892:
                            c = new Counter(CounterType.FaxReceptions);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 3:
                        case 909:
                            c = new Counter(CounterType.CyanCartridgePagesPrintedPrinting);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 1:
                        case 895:
                            c = new Counter(CounterType.TrayPagesPrinted);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                        case 903:
                            c = new Counter(CounterType.ColorBelt);
                            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i, _printerDevice);
                            if (!_printerDevice.IsColor) c.Mono = c.Total;
                            Statistic.AddCounter(_printerDevice, c);
                            break;
                    }
                }
            }
        }

        public override void LoadSuppliesList()
        {
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            // The raw reply is traced before any check, so blank replies are logged as well.
            _trace.Write("brInfoMaintenance = " + brInfoMaintenance);

            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] parser = null;

                // Non-hex text is re-encoded one byte per character with ISO-8859-1 into
                // dash-separated hex, traced, and has 20 bytes after 01-04, 01-03 and 01-02 set to
                // 00, longest pattern first so 01-04-20-20-20 becomes 01-04-00-00-00 rather than
                // 01-04-00-20-20.
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {

                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(brInfoMaintenance.Trim()));

                    _trace.Write("brInfoMaintenance02 = " + brInfoMaintenance);
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                parser = brInfoMaintenance.Trim().Split('-');

                // A single piece after the dash split means space-separated hex, so the text is
                // split again on spaces.
                if (parser.Length == 1)
                {
                    parser = brInfoMaintenance.Trim().Split(' ');
                }

                List<Byte> bytes = new List<Byte>();

                foreach (string hex in parser)
                {
                    // A token that is not a hex byte throws FormatException, which the catch below
                    // wraps.
                    bytes.Add(Byte.Parse(hex, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance _brInfoMaintenance = new PrivateMibInfoMaintenance(bytes);
                _brInfoMaintenance.DoParser();

                // The device briefly holds a copy to iterate, so the removal loops can delete from
                // the parser's list without changing the collection being enumerated.
                _printerDevice.SuppliesList = new List<Supply>(_brInfoMaintenance.SuppliesList);

                foreach (Supply s in _printerDevice.SuppliesList)
                {
                    // The break removes only the first "fuser unit" entry; the "laser unit" loop
                    // below works the same way.
                    if (s.Description.ToLower().IndexOf("fuser unit") > -1)
                    {
                        _brInfoMaintenance.SuppliesList.Remove(s);
                        break;
                    }
                }

                foreach (Supply s in _printerDevice.SuppliesList)
                {
                    if (s.Description.ToLower().IndexOf("laser unit") > -1)
                    {
                        _brInfoMaintenance.SuppliesList.Remove(s);
                        break;
                    }
                }

                foreach (Supply s in _printerDevice.SuppliesList)
                {
                    // Every description containing "ink" is removed, not just the first, so, e.g.,
                    // "Toner/Ink Black" also goes.
                    if (s.Description.ToLower().IndexOf("ink") > -1)
                    {
                        _brInfoMaintenance.SuppliesList.Remove(s);
                    }
                }

                // The device now points at the pruned parser list instead of the temporary copy.
                _printerDevice.SuppliesList = _brInfoMaintenance.SuppliesList;

                foreach (Supply s in _printerDevice.SuppliesList)
                {
                    // Toner cartridges left after pruning get ColorantValue Black whatever the
                    // parser set.
                    if (s.Type == SupplyType.TonerCartridge)
                    {
                        s.ColorantValue = "Black";
                    }
                }
            }
            catch (Exception e)
            {
                // The new Exception carries the raw reply, original message and stack trace in its
                // text; no inner exception is attached.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + e.Message + " Stack trace: " + e.StackTrace);
            }
        }
    }
}
