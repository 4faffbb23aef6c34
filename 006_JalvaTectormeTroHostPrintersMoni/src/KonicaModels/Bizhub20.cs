/*
 * Collects supply and counter figures for a Bizhub20 device and stores them on the PrinterDevice
 * it was built with. Supplies are first loaded by an HL5340D instance that shares the same device,
 * and are then filtered here. Counters come from SNMP reads of OIDGeneral and of fixed OIDs, and
 * each one is passed to Statistic.AddCounter. DoParser is a second way to get counters: it reads
 * numbers out of a lowercased HTML status page at fixed markup offsets. Each field there has its
 * own try block, so one bad field leaves the others in place.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class Bizhub20 : KonicaStatistics
    {
        string _urlCounters;
        Host.Business.Tracer.TraceHelper _trace;

        public Bizhub20(Host.Business.PrinterDevice printerDevice)
        {
            _trace = new Host.Business.Tracer.TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }
        public override void LoadSuppliesList()
        {
            (new HL5340D(_printerDevice)).LoadSuppliesList();

            // Entries are removed from this copy, so the foreach over the original list is never
            // changed while it runs. The copy replaces the device list at the end.
            List<Supply> l = new List<Supply>(_printerDevice.SuppliesList);
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Any description containing "unit" in any letter case is dropped: "Drum Unit"
                // goes, while "Toner" stays.
                if (s.Description.ToLower().Contains("unit"))
                    l.Remove(s);
                // The colorant is set on the Supply object itself, so it is set whether or not the
                // entry survives the check above.
                if (s.Type == SupplyType.ImageUnitBlack)
                    s.ColorantValue = "Black";

            }
            _printerDevice.SuppliesList = l;
        }
        public override void LoadCountersList()
        {
            // Total comes from OIDGeneral and Mono is left unset. The next three counters copy
            // Total into Mono.
            Counter c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ImpPB);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Copy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ImpOther);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // The paper-size counters set only Total.
            c = new Counter(CounterType.CopyA4);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Copy11x17);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyStmt);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyOther);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyLgl);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyA5);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanPages);
            // Scan pages are the sum of leaves .1, .2 and .3 of one table, so 100 + 20 + 5 gives
            // 125. The sum is added onto whatever Total a new Counter starts with.
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }


        /// <summary>
        /// Each block finds a label in the lowercased page and skips past it by the length of a
        /// label-plus-markup string plus one character. It then reads up to the next "p", removes
        /// newlines and parses the text. For example, if "a4/letter" is found at index 100, the
        /// 53-character marker moves the start to 154.
        /// </summary>
        void DoParser(string html)
        {
            // Lowercasing makes the label searches case-insensitive. The mixed-case marker strings
            // below are used only for their length, which lowercasing does not change.
            html = html.ToLower();
            int i = 0;
            int e = 0;
            int result = 0;
            int total;

            //CopyA4
            try
            {

                i = html.IndexOf("a4/letter") + ("A4/Letter</DD></TD><TD CLASS=\"elem\" COLSPAN=2 NOWRAP>").Length + 1;
                e = html.IndexOf("p", i);
                // A counter is added only when the text parses and is positive, so zero or
                // unparsable text adds nothing.
                if (int.TryParse(html.Substring(i, e - i).Replace("\n", ""), out result) && result > 0)
                {
                    Counter c = new Counter(CounterType.CopyA4);
                    c.Total = result;
                    c.Mono = result;
                    Statistic.AddCounter(_printerDevice, c);
                }
            }
            catch { }

            //CopyLegal
            try
            {
                // If the label or a following "p" is missing, Substring can throw. The catch
                // swallows the exception, so the later blocks still run.
                i = html.IndexOf("legal/a4 long/folio") + ("Legal/A4 Long/Folio</DD></TD><TD CLASS=\"elem\" COLSPAN=2 NOWRAP>").Length + 1;
                e = html.IndexOf("p", i);
                string s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                if (int.TryParse(s, out result) && result > 0)
                {
                    Counter c = new Counter(CounterType.CopyLegal);
                    c.Total = result;
                    c.Mono = result;
                    Statistic.AddCounter(_printerDevice, c);
                }
            }
            catch { }

            //Copy11x17
            try
            {
                i = html.IndexOf("b5/executive") + ("B5/Executive</DD></TD><TD CLASS=\"elem\" COLSPAN=2 NOWRAP>").Length + 1;
                e = html.IndexOf("p", i);
                string s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                if (int.TryParse(s, out result) && result > 0)
                {
                    Counter c = new Counter(CounterType.Copy11x17);
                    c.Total = result;
                    c.Mono = result;
                    Statistic.AddCounter(_printerDevice, c);
                }
            }
            catch { }

            //CopyEnvelope
            try
            {
                // Envelopes and Others feed one CopyEnvelope counter. A failed envelope parse
                // leaves result at 0, because TryParse writes 0 on failure, so the sum still holds
                // the Others figure.
                i = html.IndexOf("envelopes") + ("Envelopes</DD></TD><TD CLASS=\"elem\" COLSPAN=2 NOWRAP>").Length + 1;
                e = html.IndexOf("p", i);
                string s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                int.TryParse(s, out result);

                total = result;

                i = html.IndexOf("others") + ("Others</DD></TD><TD CLASS=\"elem\" COLSPAN=2 NOWRAP>").Length + 1;
                e = html.IndexOf("p", i);
                s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                bool parsed = int.TryParse(s, out result);
                total += result;
                // Only the Others parse is checked. Envelopes 12 and Others 3 give 15, but if
                // Others is unparsable nothing is added, even with 12 envelopes.
                if (parsed && total > 0)
                {
                    Counter c = new Counter(CounterType.CopyEnvelope);
                    c.Total = total;
                    c.Mono = total;
                    Statistic.AddCounter(_printerDevice, c);
                }
            }
            catch { }

            //CopyStmt
            try
            {
                // The figure after the "a5" label goes into the CopyStmt counter.
                i = html.IndexOf("a5") + ("A%</DD></TD><TD CLASS=\"elem\" COLSPAN=2 NOWRAP>").Length + 1;
                e = html.IndexOf("p", i);
                string s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                if (int.TryParse(s, out result) && result > 0)
                {
                    Counter c = new Counter(CounterType.CopyStmt);
                    c.Total = result;
                    c.Mono = result;
                    Statistic.AddCounter(_printerDevice, c);
                }
            }
            catch { }



            //copyFax
            try
            {
                // This marker contains two newline characters, and they count toward the length
                // that is skipped.
                i = html.IndexOf("fax/list") + ("Fax/List\n\n</DD></TD><TD CLASS=\"elem\" NOWRAP>").Length + 1;
                e = html.IndexOf("p", i);
                string s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                if (int.TryParse(s, out result) && result > 0)
                {
                    Counter c = new Counter(CounterType.CopyFax);
                    c.Total = result;
                    c.Mono = result;
                    Statistic.AddCounter(_printerDevice, c);
                }
            }
            catch { }

            //copy
            try
            {
                // Here the whole lowercased label-plus-markup is searched for, so the index lands
                // at its start and its own length is then skipped.
                i = html.IndexOf("copy\n</dd></td><td class=\"elem\" nowrap>") + ("copy\n</dd></td><td class=\"elem\" nowrap>").Length + 1;
                e = html.IndexOf("p", i);
                string s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                if (int.TryParse(s, out result) && result > 0)
                {
                    Counter c = new Counter(CounterType.Copy);
                    c.Total = result;
                    c.Mono = result;
                    Statistic.AddCounter(_printerDevice, c);
                }
            }
            catch { }

            //print
            try
            {
                i = html.IndexOf("print\n</dd></td><td class=\"elem\" nowrap>") + ("print\n</dd></td><td class=\"elem\" nowrap>").Length + 1;
                e = html.IndexOf("p", i);
                string s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                if (int.TryParse(s, out result) && result > 0)
                {
                    Counter c = new Counter(CounterType.ImpPB);
                    c.Total = result;
                    c.Mono = result;
                    Statistic.AddCounter(_printerDevice, c);
                }
            }
            catch { }

            // total still holds the envelope sum, so it is reset before the three scan sources add
            // into it.
            total = 0;
            //ScnPg
            try
            {
                // Each scan source is added only if it parses to a positive number. For example,
                // 40, unparsable and 10 give 50.
                i = html.IndexOf("adf(sx)***") + ("adf(sx)***\n\n</DD></TD><TD CLASS=\"elem\" NOWRAP>").Length + 1;
                e = html.IndexOf("p", i);
                string s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                if (int.TryParse(s, out result) && result > 0)
                {
                    total = result;
                }
            }
            catch { }


            //ScnPg
            try
            {
                i = html.IndexOf("adf(dx)***") + ("adf(dx)***\n</DD></TD><TD CLASS=\"elem\" NOWRAP>").Length + 1;
                e = html.IndexOf("p", i);
                string s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                if (int.TryParse(s, out result) && result > 0)
                {
                    total += result;
                }
            }
            catch { }

            try
            {
                i = html.IndexOf("flatbed") + ("Flatbed\n</DD></TD><TD CLASS=\"elem\" NOWRAP>").Length + 1;
                e = html.IndexOf("p", i);
                string s = html.Substring(i, e - i).Replace("\n", "");
                result = 0;
                if (int.TryParse(s, out result) && result > 0)
                {
                    total += result;
                }
            }
            catch { }

            // ScanPages is recorded only when at least one source gave a positive value.
            if (total > 0)
            {
                Counter c = new Counter(CounterType.ScanPages);
                c.Total = total;
                c.Mono = total;
                Statistic.AddCounter(_printerDevice, c);
            }


        }
    }
}
