/*
 * Reads a printer's usage counters over SNMP and stores them on the printer device as a list of
 * typed counter objects. LoadCountersList is the main path: each value is read by OID through
 * SnmpHelper, parsed with int.TryParse, and usually kept only when positive. Several counters are
 * built from sums of separate per-colour or per-tray OIDs, and some are derived from others, such
 * as Mono = Total - Color. The finished list replaces the device's CountersList at the end, so the
 * device must be set by the constructor first. Supplies loading is left to the base class.
 */
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Business;
using Tracer = JalvaTec.tormeTro.Host.Business.Tracer;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class MinoltaBizhubc224e : KonicaStatistics
    {
        /// <summary>
        /// Per-device tracer, created in the constructor with the device's AddressName so that
        /// every counter value logged by LoadCountersList can be traced back to its printer.
        /// </summary>
        Tracer.TraceHelper _trace;


        /// <summary>
        /// Stores the device in the inherited _printerDevice field. Every SNMP read in
        /// LoadCountersList targets that device, and the result list is written back to it.
        /// </summary>
        public MinoltaBizhubc224e(PrinterDevice printerDevice)
        {
            _trace = new Tracer.TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }


        /// <summary>
        /// Builds a new list on every call and assigns it to _printerDevice.CountersList only at
        /// the very end, so a call that throws midway leaves the previous list in place. Most reads
        /// follow one pattern: the response is turned into text and parsed. A failed parse or a
        /// value of zero or less leaves the target field at its earlier value. Counters whose Total
        /// ends at zero are mostly left out of the list.
        /// </summary>
        public override void LoadCountersList()
        {
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2 = INTEGER: 3 - Todas as impressões contabilizadas como Mono
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2 = INTEGER: 1355 - Impressão em Magenta
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2 = INTEGER: 0 - Impressão em Ciano
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2 = INTEGER: 0 - Impressão em Amarelo

            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1 = INTEGER: 3- Todas as cópias contabilizadas como Mono
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1 = INTEGER: 1355 - Copia em Magenta
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1 = INTEGER: 0 - Copia em Ciano
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1 = INTEGER: 0 - Copia em Amarelo


            //# Contador de Scans
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0 = INTEGER: 14



            List<Counters.Counter> li = new List<Counters.Counter>();

            // Total de todas as impressoes
            int valor;
            // The general total is read from OIDGeneral, a member of the base type rather than of
            // this class.
            Counters.Counter c = new Counters.Counter(Counters.CounterType.Total);
            if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out valor) == true)
            {
                // Zero or negative readings are ignored, so the counter keeps the default Total it
                // was given by its constructor.
                if (valor > 0)
                    c.Total = valor;
            }

            // Logged whether or not the read succeeded, so a failed read shows up as the counter's
            // default value.
            _trace.Write("Contador geral: " + c.Total.ToString());


            // Unlike most counters below, this one is added even when its Total is zero.
            li.Add(c);


            // Contador A3AndBiggerSizes

            c = new Counters.Counter(Counters.CounterType.A3AndBiggerSizes);

            // Mono
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1 = INTEGER: 23552 - Contador de Impressões na bandeja 1 em Mono
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice).ToString(), out valor) == true)
            {
                // The first read of each colour group assigns and the following reads add. With
                // the sample values in the comments, tray 1 mono 23552 plus manual feed mono 1471
                // gives Mono = 25023.
                if (valor > 0)
                    c.Mono = valor;
            }
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2 = INTEGER: 1471 - Contador de Impressões na Manual Feed Slot em Mono
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice).ToString(), out valor) == true)
            {
                // The manual feed slot count is added to the tray 1 count rather than replacing
                // it.
                if (valor > 0)
                    c.Mono += valor;
            }

            // Color
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1 = INTEGER: 23552 - Contador de Impressões na bandeja 1 em Colorido
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice).ToString(), out valor) == true)
            {
                // Color starts from the tray 1 colour reading and then collects the cyan and
                // yellow tray and manual feed readings below.
                if (valor > 0)
                    c.Color = valor;
            }
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2 = INTEGER: 1471 - Contador de Impressões na Manual Feed Slot em Colorido
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice).ToString(), out valor) == true)
            {
                // Adds the manual feed colour count to Color.
                if (valor > 0)
                    c.Color += valor;
            }

            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.1 = INTEGER: 23552 - Contador de Impressões na bandeja 1 em Ciano
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.1", _printerDevice).ToString(), out valor) == true)
            {
                // Cyan counts go into the same Color field, with no separate cyan total kept for
                // this counter.
                if (valor > 0)
                    c.Color += valor;
            }
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.2 = INTEGER: 1471 - Contador de Impressões na Manual Feed Slot em Ciano
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.3.2", _printerDevice).ToString(), out valor) == true)
            {
                // Adds the cyan manual feed count to Color.
                if (valor > 0)
                    c.Color += valor;
            }

            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.1 = INTEGER: 23552 - Contador de Impressões na bandeja 1 em Yellow
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.1", _printerDevice).ToString(), out valor) == true)
            {
                // Yellow counts also add into Color.
                if (valor > 0)
                    c.Color += valor;
            }
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.2 = INTEGER: 1471 - Contador de Impressões na Manual Feed Slot em Yellow
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.2", _printerDevice).ToString(), out valor) == true)
            {
                // Adds the yellow manual feed count; this is the last contribution to Color.
                if (valor > 0)
                    c.Color += valor;
            }

            // Total is derived, not read. With the sample comments, Mono 25023 and Color 23552 +
            // 1471 + 23552 + 1471 + 23552 + 1471 = 75069 give Total = 100092.
            c.Total = c.Mono + c.Color;
            // Only the trace depends on this check.
            if (c.Total > 0)
            {
                // Logs the derived A3AndBiggerSizes total.
                _trace.Write("Contador A3AndBiggerSizes: " + c.Total.ToString());
            }



            // Contador DuplexAreas
            c = new Counters.Counter(Counters.CounterType.DuplexAreas);
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0 = INTEGER: 13282 - Contador Total Face
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice).ToString(), out valor) == true)
            {
                // The duplex Total comes from its own OID and is not the sum of Mono and Color. In
                // the sample, Total is 13282 while Mono is 1898 and Color is 6468.
                if (valor > 0)
                    c.Total = valor;
            }

            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1 = INTEGER: 1898 - # Cópias/Impressões em MONO usando Frente/Verso
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1", _printerDevice).ToString(), out valor) == true)
            {
                // Mono side of the duplex count.
                if (valor > 0)
                    c.Mono = valor;
            }

            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1 = INTEGER: 6468 - # Cópias/Impressões em COLORIDO usando Frente/Verso
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1", _printerDevice).ToString(), out valor) == true)
            {
                // Colour side of the duplex count.
                if (valor > 0)
                    c.Color = valor;
            }

            // Whether the duplex counter is kept depends only on the read Total. Mono and Color
            // can be filled in and still be dropped when Total is zero.
            if (c.Total > 0)
            {
                // Adds the duplex counter to the list.
                li.Add(c);
                // Logs the duplex total.
                _trace.Write("Contador Duplex: " + c.Total.ToString());
            }



            // Contador ScannedAreas
            // ScanToCopy
            //# Contador de Scan To Copy
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0 = INTEGER: 0
            bool obteveScan = false;

            // Scan-to-copy, scan-to-fax and scan-to-storage are each added on their own when
            // positive. Any one of them being positive sets obteveScan, which turns off the
            // general scan fallback below.
            c = new Counters.Counter(Counters.CounterType.ScanToCopy);
            // The scan-to-copy counter is added only when its reading is positive.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice).ToString(), out valor) == true)
            {
                // A zero reading here does not set obteveScan, so three zero readings still allow
                // the general scan counter to be read.
                if (valor > 0)
                {
                    // Marks that a detailed scan counter was found.
                    obteveScan = true;
                    // Sets the scan-to-copy total.
                    c.Total = valor;
                    // A new counter object is created before each scan read, so each Add stores a
                    // separate instance.
                    li.Add(c);
                    // Logs the scan-to-copy total.
                    _trace.Write("Contador Scan ScanToCopy: " + c.Total.ToString());
                }
            }

            // ScanToFax
            //# Contador de Scan To Faxes
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0 = INTEGER: 4
            c = new Counters.Counter(Counters.CounterType.ScanToFax);
            // The scan-to-fax counter follows the same rule as scan-to-copy.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice).ToString(), out valor) == true)
            {
                // Only a positive reading counts as found.
                if (valor > 0)
                {
                    // Marks that a detailed scan counter was found.
                    obteveScan = true;
                    // Sets the scan-to-fax total.
                    c.Total = valor;
                    // Adds the scan-to-fax counter.
                    li.Add(c);
                    // Logs the scan-to-fax total.
                    _trace.Write("Contador Scan ScanToFax: " + c.Total.ToString());
                }
            }

            // ScanToStorage
            //# Contador de Scan To Storage
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0 = INTEGER: 1
            c = new Counters.Counter(Counters.CounterType.ScanToStorage);
            // The scan-to-storage counter follows the same rule.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice).ToString(), out valor) == true)
            {
                // Only a positive reading counts as found.
                if (valor > 0)
                {
                    // Marks that a detailed scan counter was found.
                    obteveScan = true;
                    // Sets the scan-to-storage total.
                    c.Total = valor;
                    // Adds the scan-to-storage counter.
                    li.Add(c);
                    // Logs the scan-to-storage total.
                    _trace.Write("Contador Scan ScanToStorage: " + c.Total.ToString());
                }
            }

            // Scan geral
            if (obteveScan == false)
            {
                // The general ScannedAreas counter is used only when none of the three detailed
                // scan counters was positive, so the list never holds both kinds of scan counter.
                c = new Counters.Counter(Counters.CounterType.ScannedAreas);
                // This is the scan total shown in the sample comments at the top of the method.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(), out valor) == true)
                {
                    // Only a positive reading is kept.
                    if (valor > 0)
                    {
                        // Sets the general scan total.
                        c.Total = valor;
                        // Adds the general scan counter.
                        li.Add(c);
                        // Logs the general scan total.
                        _trace.Write("Contador Scan geral: " + c.Total.ToString());
                    }
                }
            }


            // # Total de páginas impressas
            //.1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.x
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2 = INTEGER: 3 - Todas as impressões contabilizadas como Mono
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2 = INTEGER: 1355 - Impressão em Magenta
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2 = INTEGER: 0 - Impressão em Ciano
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2 = INTEGER: 0 - Impressão em Amarelo


            // Contador Print
            Counters.Counter impBizhubc224eYellow = new Counters.Counter(Counters.CounterType.PrintYellow);
            // Print Total sums the mono, magenta, cyan and yellow print OIDs, Color sums the last
            // three, and Mono is the difference. With the sample comments, 3 + 1355 + 0 + 0 gives
            // Total 1358, Color 1355 and Mono 3.
            Counters.Counter impBizhubc224e = new Counters.Counter(Counters.CounterType.Print);

            // First print read; assigns the mono print count.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Starts the print Total from the mono count.
                    impBizhubc224e.Total = valor;
                }
            }
            // Adds the magenta print count to Total.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Adds the magenta count.
                    impBizhubc224e.Total += valor;
                }
            }
            // Adds the cyan print count to Total.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Adds the cyan count.
                    impBizhubc224e.Total += valor;
                }
            }
            // Adds the yellow print count to Total. After this read, valor holds the yellow print
            // value, which the next line depends on.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Adds the yellow count.
                    impBizhubc224e.Total += valor;
                }
            }

            // Copies whatever valor holds after the yellow print read. int.TryParse sets valor to
            // 0 when parsing fails, and a negative reading is copied as is. Any read added between
            // the yellow read and this line would change the value stored here.
            impBizhubc224eYellow.Total = valor;

            // Cor agora deve trazer os totais de todas as cores
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(), out valor) == true)
            {
                // The colour OIDs are read again instead of reusing the values from the Total
                // pass, so the two passes make separate SNMP requests.
                if (valor > 0)
                {
                    // Magenta starts the print Color sum.
                    impBizhubc224e.Color = valor;
                }
            }
            // Adds the cyan print count to Color.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Adds the cyan count.
                    impBizhubc224e.Color += valor;
                }
            }
            // Adds the yellow print count to Color.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Adds the yellow count.
                    impBizhubc224e.Color += valor;
                }
            }

            // Mono is derived rather than read. It matches the mono OID only when both passes
            // return the same colour values.
            impBizhubc224e.Mono = impBizhubc224e.Total - impBizhubc224e.Color;



            // The print counter is added only when the summed Total is positive.
            if (impBizhubc224e.Total > 0)
            {
                // Incluir contador de impressoes
                li.Add(impBizhubc224e);
                // Logs the print total.
                _trace.Write("Contador Print: " + impBizhubc224e.Total.ToString());
            }






            // Contador FaxSent
            //# Contador de Faxes enviados
            //.1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1 
            Counters.Counter bizhubFaxSent = new Counters.Counter(Counters.CounterType.FaxSent);


            // The fax sent reading is stored only when it parses and is positive.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Sets the fax sent total.
                    bizhubFaxSent.Total = valor;
                }
            }

            // The fax sent counter is added only when its Total is positive.
            if (bizhubFaxSent.Total > 0)
            {
                // Adds the fax sent counter.
                li.Add(bizhubFaxSent);
                // Logs the fax sent total.
                _trace.Write("Contador FaxSent: " + bizhubFaxSent.Total.ToString());
            }



            //# Contador de Faxes recebidos
            // .1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1 

            // Contador FaxReceived
            Counters.Counter bizhubFaxReceived = new Counters.Counter(Counters.CounterType.FaxReceived);

            // The fax received reading follows the same rule as fax sent.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Sets the fax received total.
                    bizhubFaxReceived.Total = valor;
                }
            }

            // The fax received counter is added only when its Total is positive.
            if (bizhubFaxReceived.Total > 0)
            {
                // Adds the fax received counter.
                li.Add(bizhubFaxReceived);
                // Logs the fax received total.
                _trace.Write("Contador FaxReceived: " + bizhubFaxReceived.Total.ToString());
            }



            // Contador Copy
            Counters.Counter bizhubCopyYellow = new Counters.Counter(Counters.CounterType.CopyYellow);
            // The cyan and yellow copy counters take their values from valor right after the
            // matching copy reads below, so the order of those reads must be kept.
            Counters.Counter bizhubCopyCyan = new Counters.Counter(Counters.CounterType.CopyCyan);
            // Copy totals mirror the print logic on the .1 column OIDs. With the sample values 3,
            // 1355, 0 and 0, Total is 1358, Color 1355 and Mono 3.
            Counters.Counter bizhubCopy = new Counters.Counter(Counters.CounterType.Copy);

            //# Total de páginas copiadas
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice).ToString(), out valor) == true)
            {
                // A positive mono copy count starts the copy Total.
                if (valor > 0)
                {
                    // Sets the mono copy count.
                    bizhubCopy.Total = valor;
                }
            }
            // Adds the magenta copy count.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Adds the magenta count.
                    bizhubCopy.Total += valor;
                }
            }
            // Adds the cyan copy count. valor now holds the cyan copy reading for the next
            // assignment.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Adds the cyan count.
                    bizhubCopy.Total += valor;
                }
            }

            // Takes the cyan copy value left in valor, or 0 if that parse failed.
            bizhubCopyCyan.Total = valor;

            // Adds the yellow copy count. valor now holds the yellow copy reading.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out valor) == true)
            {
                if (valor > 0)
                {
                    // Adds the yellow count.
                    bizhubCopy.Total += valor;
                }
            }

            // Takes the yellow copy value left in valor, or 0 if that parse failed.
            bizhubCopyYellow.Total = valor;


            // Cópias em colorido
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out valor) == true)
            {
                // Copy Color is rebuilt from fresh reads of the three colour OIDs.
                if (valor > 0)
                {
                    // Magenta starts the copy Color sum.
                    bizhubCopy.Color = valor;
                }
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out valor) == true)
            {
                // This add has no positive check, unlike the Total pass above.
                bizhubCopy.Color += valor;
            }

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out valor) == true)
            {
                // Same as the cyan add: the parsed yellow value is added without a positive check.
                bizhubCopy.Color += valor;
            }

            // Copy Mono is derived as Total minus Color, as for print.
            bizhubCopy.Mono = bizhubCopy.Total - bizhubCopy.Color;

            // The copy counter is added only when the summed Total is positive.
            if (bizhubCopy.Total > 0)
            {
                // Adds the copy counter.
                li.Add(bizhubCopy);
                // Logs the copy total.
                _trace.Write("Contador Copy: " + bizhubCopy.Total.ToString());
            }


            // The yellow print and the cyan and yellow copy counters go in after the copy counter,
            // each only when its copied value is positive.
            if (impBizhubc224eYellow.Total > 0)
            {
                // Adds the yellow print counter.
                li.Add(impBizhubc224eYellow);
            }

            // The cyan copy counter is added only when positive.
            if (bizhubCopyCyan.Total > 0)
            {
                // Adds the cyan copy counter.
                li.Add(bizhubCopyCyan);
            }

            // The yellow copy counter is added only when positive.
            if (bizhubCopyYellow.Total > 0)
            {
                // Adds the yellow copy counter.
                li.Add(bizhubCopyYellow);
            }


            // The FRENTE and VERSO counters reuse the tray 1 and manual feed OIDs that were read
            // for the A3AndBiggerSizes counter. They are filled through GetResponseInt32 and added
            // without any positive check.
            Counters.Counter duplexFrente = new Counters.Counter(Counters.CounterType.FRENTE);
            // Colour side of FRENTE, read from the tray 1 colour OID.
            duplexFrente.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice);
            // Mono side of FRENTE, read from the tray 1 mono OID.
            duplexFrente.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            // Total is derived: with the sample readings, 23552 + 23552 = 47104.
            duplexFrente.Total = duplexFrente.Mono + duplexFrente.Color;
            // Added unconditionally, even when the sum is zero.
            li.Add(duplexFrente);

            // The VERSO counter uses the .2 column of the same OIDs, the manual feed slot readings
            // in the earlier comments.
            Counters.Counter duplexVerso = new Counters.Counter(Counters.CounterType.VERSO);
            // Colour side of VERSO, read from the manual feed colour OID.
            duplexVerso.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice);
            // Mono side of VERSO, read from the manual feed mono OID.
            duplexVerso.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);         
            // Total is derived: with the sample readings, 1471 + 1471 = 2942.
            duplexVerso.Total = duplexVerso.Mono + duplexVerso.Color;
            // Added unconditionally, like FRENTE.
            li.Add(duplexVerso);


            // Buscar os atributos de tipo do papel
            
            
            _trace.Write("Iniciando contadores de papel..");


            // $OID_MAIN.7.2.4.1.4.1; # tipo do papel 1 - plainPaper 5 - IJPaper 6 - lightPaper 7 - heavyPaper 26 - Outro 27 - Recycled 28 - Special 30 - Coateds 31 - Transparencies 257 - Transfer 258 - Preprinted 259 - Cardstock 260 - Thick 261 - Envelope 262 - Labels 263 - Tab Stock 264 - Custom 516 - Bond 517 - Letterhead 1540 - PlainColor 1541 - RecycledColor 1547 - ThickColor 1551 - CoatedColor 1553 - BondColor 1559 - EnvelopeColor 1614 - PaperSlot
            int tipoPapel = 0;

            

            // Probes paper slots 1 to 10. For each slot, the type code is read from the .4 column
            // and its usage count from the .5 column with the same index. A slot whose type fails
            // to parse or has no case below is skipped. If two slots share a type, two counters of
            // that type are added.
            for (int i = 1; i <= 10; i++)
            {
                
                // The slot index is appended to the OID string, so slot 3 reads
                // .1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1.3.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1." + i, _printerDevice).ToString(), out valor) == true)    
                {
                    // Keeps the parsed type code. valor is overwritten by the usage read inside
                    // each case.
                    tipoPapel = valor;

                    // Switches on the code's decimal text. The cases handled are a subset of the
                    // type list in the comment above; other codes such as 7 or 262 fall through
                    // with no counter.
                    switch (tipoPapel.ToString())
                    {
                        case "1":
                            {
                                // Plain paper slot. Its usage count comes from the .5 column with
                                // the same slot index.
                                c = new Counters.Counter(Counters.CounterType.PlainPaper);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    // The usage count is stored even when it is zero or negative;
                                    // the check below then decides whether it is kept.
                                    c.Total = valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the plain paper counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the plain paper case.
                                break;
                            }
                        case "259":
                            {
                                // Cardstock slot. It follows the same read-then-keep-if-positive
                                // pattern as plain paper.
                                c = new Counters.Counter(Counters.CounterType.CARDSTOCK);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    c.Total = valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the cardstock counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the cardstock case.
                                break;
                            }
                        case "260":
                            {
                                // Thick paper slot.
                                c = new Counters.Counter(Counters.CounterType.THICK);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    c.Total = valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the thick paper counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the thick paper case.
                                break;
                            }
                        case "261":
                            {
                                // Envelope slot.
                                c = new Counters.Counter(Counters.CounterType.Envelope);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    c.Total = valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the envelope counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the envelope case.
                                break;
                            }
                        case "516":
                            {
                                // Bond paper slot.
                                c = new Counters.Counter(Counters.CounterType.BOND);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    c.Total = valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the bond paper counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the bond paper case.
                                break;
                            }
                        case "517":
                            {
                                // Letterhead slot.
                                c = new Counters.Counter(Counters.CounterType.LETTERHEAD);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    c.Total = valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the letterhead counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the letterhead case.
                                break;
                            }
                        case "1541":
                            {
                                // Recycled colour slot. This case and PLAINCOLOR add to a freshly
                                // created counter instead of assigning.
                                c = new Counters.Counter(Counters.CounterType.RECYCLEDCOLOR);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    // Adds the usage count to the new counter's Total.
                                    c.Total += valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the recycled colour counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the recycled colour case.
                                break;
                            }
                        case "1540":
                            {
                                // Plain colour slot, using the same additive pattern as recycled
                                // colour.
                                c = new Counters.Counter(Counters.CounterType.PLAINCOLOR);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    // Adds the usage count to the new counter's Total.
                                    c.Total += valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the plain colour counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the plain colour case.
                                break;
                            }
                        case "1551":
                            {
                                // Coated colour slot.
                                c = new Counters.Counter(Counters.CounterType.COATEDCOLOR);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    c.Total = valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the coated colour counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the coated colour case.
                                break;
                            }
                        case "1547":
                            {
                                // Thick colour slot.
                                c = new Counters.Counter(Counters.CounterType.THICKCOLOR);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    c.Total = valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the thick colour counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the thick colour case.
                                break;
                            }
                        case "1559":
                            {
                                // Envelope colour slot.
                                c = new Counters.Counter(Counters.CounterType.ENVELOPECOLOR);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    c.Total = valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the envelope colour counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the envelope colour case.
                                break;
                            }
                        case "1553":
                            {
                                // Bond colour slot.
                                c = new Counters.Counter(Counters.CounterType.BONDCOLOR);
                                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i, _printerDevice).ToString(), out valor) == true)
                                {
                                    c.Total = valor;

                                    if (c.Total > 0)
                                    {
                                        // Adds the bond colour counter.
                                        li.Add(c);
                                    }
                                }
                                // Ends the bond colour case.
                                break;
                            }
                    }   // finaliza switch                                            
                }   // Finaliza if TryParse
            }



            // Logged just before the finished list is handed to the device.
            _trace.Write("terminou contadores de papel, retornndo lista..");

            // Replaces the device's whole counter list with the one built in this call, rather
            // than merging into it.
            _printerDevice.CountersList = li;

        }


        /// <summary>
        /// Adds nothing of its own and calls the base implementation directly.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Supplies loading is done entirely by KonicaStatistics.
            base.LoadSuppliesList();
        }
    }
}
