/*
 * Fetches one statistics page from the printer's built-in web server and turns its tables into
 * Counter objects appended to the device's counter list. The constructor fixes the page URL, and
 * LoadCountersList runs the parser. The parser downloads the HTML with a language cookie, strips
 * all whitespace, and cuts the text into sections by their Portuguese label text. It then reads
 * each number from the cell that follows a label's "</p></td><td><p>" markup. Almost every lookup
 * sits in its own try block, so a missing row or section just leaves that counter out, and one
 * counter variable is reused from block to block; SendPacket is a separate raw TCP helper that
 * shares no state with the parser.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkCS410dn : LexmarkStatistics
    {
        /// <summary>
        /// Full address of the statistics page, built once in the constructor from the device's
        /// resolved IP; a later change to IpAddressResolved is not picked up by this instance.
        /// </summary>
        string _urlDeviceStatistics;

        public LexmarkCS410dn(PrinterDevice printerDevice)
            : base()
        {
            // Stores the device in the inherited field that LoadCountersList reads and appends to.
            _printerDevice = printerDevice;

            _urlDeviceStatistics = String.Concat("http://", printerDevice.IpAddressResolved, "/cgi-bin/dynamic/printer/config/reports/devicestatistics.html");
        }

        #region Load Attributes
        /// <summary>
        /// Appends rather than replaces, so calling it twice on the same device adds every parsed
        /// counter a second time. Exceptions the parser lets through, such as a missing statistics
        /// section, reach the caller and nothing is appended.
        /// </summary>
        public override void LoadCountersList()
        {
            _printerDevice.CountersList.AddRange(GetCountersListHtmlParserInPortuguese());
        }

        private List<Counter> GetCountersListHtmlParserInPortuguese()
        {
            // Obtem o response html do dispositivo
            HttpInspector httpInspector = new HttpInspector(_urlDeviceStatistics, new Cookie("lexlang", "16"));
            // This is the only network request in the parser; every counter below is read from
            // this one response.
            String result = httpInspector.RequestHTML();
            // Stripping spaces, tabs, line breaks and &nbsp; turns labels such as "Lados
            // selecionados" into "Ladosselecionados", which is why every search string below has
            // no spaces and the later Replace(" ", "") calls have nothing left to remove.
            result = RemoveChars(result, "\n", "\r", " ", "\t", "&nbsp;");

            List<Counter> counterList = new List<Counter>();

            Counter counter = new Counter();

            // The working section runs from the first "ontagemladosde" to the next
            // "Infodesuprimentos". Neither search is guarded: a missing first label makes the
            // second IndexOf start at -1 and throw, and a missing second label makes the Substring
            // length negative, so the method throws and returns no list at all.
            Int32 indexOf = result.IndexOf("ontagemladosde");
            Int32 limitOf = result.IndexOf("Infodesuprimentos", indexOf);

            String htmlImpressao = result.Substring(indexOf, limitOf - indexOf);
            String htmlMonocromatico, htmlColorido;
            String value = String.Empty;

            try
            {
                // The 33-character key is the label plus its cell markup, so a label found at
                // offset 100 puts the value at 133, running to the next "</p></td>". A Duplex
                // counter is kept only when its total is positive, and a parse failure leaves it
                // out.
                indexOf = htmlImpressao.IndexOf("Ladosselecionados</p></td><td><p>") + "Ladosselecionados</p></td><td><p>".Length;
                limitOf = htmlImpressao.IndexOf("</p></td>", indexOf);
                value = htmlImpressao.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter = new Counter(CounterType.Duplex);
                counter.Total = Convert.ToInt32(value);

                if (counter.Total > 0)
                    counterList.Add(counter);
            }
            catch { }

            try
            {
                // parse1 starts at the bold Imprimir header and serves both the Mono and the Total
                // rows of that table.
                indexOf = htmlImpressao.IndexOf("<b>Imprimir</b></p></td><td><p>");
                // The slice ends 60 characters after the Total label starts, and that label with
                // its cell markup is 21 characters. The Total value and its closing "</p></td>"
                // must therefore fit in the 39 characters after it, or the Total lookup fails and
                // no Impressions counter is added.
                limitOf = htmlImpressao.IndexOf("Total</p></td><td><p>", indexOf) + 60;
                String parse1 = htmlImpressao.Substring(indexOf, limitOf - indexOf);

                // Takes the first "Mono" in the slice and skips the length of
                // "Mono</p></td><td><p>", so the offset lands on the value only when that exact
                // markup follows the label.
                indexOf = parse1.IndexOf("Mono") + "Mono</p></td><td><p>".Length;
                limitOf = parse1.IndexOf("</p></td>", indexOf);
                value = parse1.Substring(indexOf, limitOf - indexOf).Replace(" ", "").Replace(">", "");

                indexOf = parse1.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                limitOf = parse1.IndexOf("</p></td>", indexOf);
                String total = parse1.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter = new Counter(CounterType.Impressions);
                counter.Mono = Convert.ToInt32(value);
                counter.Total = Convert.ToInt32(total);

                // With a zero Total the counter is not kept, so Color is derived only for a
                // counter that will be added.
                if (counter.Total > 0)
                {
                    // Color is derived, not read: a Total of 1000 with Mono 700 gives Color 300.
                    counter.Color = counter.Total - counter.Mono;
                }

                if (counter.Total > 0)
                    counterList.Add(counter);
            }
            catch { }


            // Both slices start empty; an empty htmlColorido later selects the mono-only totals
            // for every paper size.
            htmlMonocromatico = "";
            htmlColorido = "";

            try
            {
                // The mono section runs from the first "Ladosmonocrom" to the next "Total", so
                // every A4, A5, CIO, Executivo and Carta mono row must come before that word. If
                // the label is absent, the next IndexOf gets a start of -1 and throws, which leads
                // to the early return below.
                indexOf = htmlImpressao.IndexOf("Ladosmonocrom");
                limitOf = htmlImpressao.IndexOf("Total", indexOf);
                htmlMonocromatico = htmlImpressao.Substring(indexOf, limitOf - indexOf);

                try
                {
                    // The color section is cut the same way; its own try means a page without it
                    // keeps htmlColorido empty and carries on.
                    indexOf = htmlImpressao.IndexOf("Ladoscoloridosimpressos");
                    limitOf = htmlImpressao.IndexOf("Total", indexOf);
                    htmlColorido = htmlImpressao.Substring(indexOf, limitOf - indexOf);
                }
                catch { }
            }
            catch
            {
                // Without a mono section the method ends here with at most the Duplex and
                // Impressions counters, skipping the paper-size, page and scanner counters.
                return counterList;
            }

            String value2 = String.Empty;
            try
            {
                // Each row lookup searches a lowercased copy with a lowercase key, then adds the
                // length of the mixed-case literal, which is the same length, so the offset fits
                // the original text. "a4-papelcomum</p></td><td><p>" is 29 characters, so a match
                // at 40 puts the value at 69. The closing tag is searched in the original text
                // because that markup is already lowercase.
                indexOf = htmlMonocromatico.ToLower().IndexOf("a4-papelcomum</p></td><td><p>") + "A4-Papelcomum</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                // The A4 counter is created only after plain paper is located; every later A4 row
                // adds into counter.Mono or counter.Color.
                counter = new Counter(CounterType.A4);
                counter.Mono = Convert.ToInt32(value2);
            }
            catch { }

            try
            {
                // Each extra paper type has its own try, so a missing or non-numeric row adds
                // nothing and the remaining rows are still read. With plain paper 500, custom type
                // 1 at 20 and labels at 5, Mono ends at 525.
                indexOf = htmlMonocromatico.ToLower().IndexOf("a4-tipopersonalizado1</p></td><td><p>") + "A4-Tipopersonalizado1</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }

            try
            {
                indexOf = htmlMonocromatico.ToLower().IndexOf("a4-tipopersonalizado3</p></td><td><p>") + "A4-Tipopersonalizado3</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }

            try
            {
                indexOf = htmlMonocromatico.ToLower().IndexOf("a4-tipopersonalizado4</p></td><td><p>") + "A4-Tipopersonalizado4</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }

            try
            {
                indexOf = htmlMonocromatico.ToLower().IndexOf("a4-tipopersonalizado5</p></td><td><p>") + "A4-Tipopersonalizado5</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }

            try
            {
                indexOf = htmlMonocromatico.ToLower().IndexOf("a4-tipopersonalizado6</p></td><td><p>") + "A4-Tipopersonalizado6</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }

            try
            {
                indexOf = htmlMonocromatico.ToLower().IndexOf("a4-tipopersonalizado2</p></td><td><p>") + "A4-Tipopersonalizado2</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }
            try
            {
                indexOf = htmlMonocromatico.ToLower().IndexOf("a4-etiquetas</p></td><td><p>") + "A4-Etiquetas</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }

            try
            {
                indexOf = htmlMonocromatico.ToLower().IndexOf("a4-timbrado</p></td><td><p>") + "A4-Timbrado</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }

            try
            {
                String s = "A4-Papelpesado</p></td><td><p>";
                indexOf = htmlMonocromatico.ToLower().IndexOf(s.ToLower()) + s.Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", String.Empty);
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }

            try
            {
                String s = "A4-Papelcolorido</p></td><td><p>";
                indexOf = htmlMonocromatico.ToLower().IndexOf(s.ToLower()) + s.Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", String.Empty);
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }

            try
            {
                // Matches the first row whose label ends in "ncia", searched case-sensitively in
                // the original slice.
                indexOf = htmlMonocromatico.IndexOf("ncia</p></td><td><p>") + "ncia</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                value2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                counter.Mono += Convert.ToInt32(value2);
            }
            catch { }


            // The color rows mirror the mono ones: the plain-paper row assigns Color and each
            // later row adds to it.
            if (htmlColorido != "")
            {
                try
                {
                    indexOf = htmlColorido.ToLower().IndexOf("a4-papelcomum</p></td><td><p>") + "A4-Papelcomum</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color = Convert.ToInt32(value2);
                }
                catch { }

                try
                {
                    indexOf = htmlColorido.ToLower().IndexOf("a4-tipopersonalizado1</p></td><td><p>") + "A4-Tipopersonalizado1</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                try
                {
                    indexOf = htmlColorido.ToLower().IndexOf("a4-tipopersonalizado2</p></td><td><p>") + "A4-Tipopersonalizado2</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                try
                {
                    indexOf = htmlColorido.ToLower().IndexOf("a4-tipopersonalizado3</p></td><td><p>") + "A4-Tipopersonalizado3</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                try
                {
                    indexOf = htmlColorido.ToLower().IndexOf("a4-tipopersonalizado4</p></td><td><p>") + "A4-Tipopersonalizado4</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                try
                {
                    indexOf = htmlColorido.ToLower().IndexOf("a4-tipopersonalizado5</p></td><td><p>") + "A4-Tipopersonalizado5</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                try
                {
                    indexOf = htmlColorido.ToLower().IndexOf("a4-tipopersonalizado6</p></td><td><p>") + "A4-Tipopersonalizado6</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                

                try
                {
                    indexOf = htmlColorido.ToLower().IndexOf("a4-etiquetas</p></td><td><p>") + "A4-Etiquetas</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                try
                {
                    indexOf = htmlColorido.ToLower().IndexOf("a4-timbrado</p></td><td><p>") + "A4-Timbrado</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                try
                {
                    String s = "A4-papelpesado</p></td><td><p>";
                    indexOf = htmlColorido.ToLower().IndexOf(s.ToLower()) + s.Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                try
                {
                    String s = "A4-papelcolorido</p></td><td><p>";
                    indexOf = htmlColorido.ToLower().IndexOf(s.ToLower()) + s.Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                try
                {
                    indexOf = htmlColorido.IndexOf("ncia</p></td><td><p>") + "ncia</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    value2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color += Convert.ToInt32(value2);
                }
                catch { }

                // For example, Mono 525 and Color 300 give a Total of 825.
                counter.Total = counter.Mono + counter.Color;
            }
            else
            {
                // With no color section the total is the mono sum alone.
                counter.Total = counter.Mono;
            }

            // The A4 counter is kept only when its total is positive.
            if (counter.Total > 0)
                counterList.Add(counter);

            // ============== A5
            try
            {
                // If locating or slicing this first A5 row throws, the outer catch skips the whole
                // A5 counter.
                indexOf = htmlMonocromatico.ToLower().IndexOf("a5-papelcomum</p></td><td><p>") + "A5-Papelcomum</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                String parse2 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");

                counter = new Counter();
                counter.Type = CounterType.A5;

                try
                {
                    // Only the conversion is guarded here, so a non-numeric plain-paper cell
                    // leaves Mono at 0 while the extra types are still summed.
                    counter.Mono = Convert.ToInt32(parse2);
                }
                catch { }


                // The remaining A5 rows go through HtmlParser instead of manual slicing. For each
                // label, a true result from GetValueAtRigthOf adds its ValueBuffer to the sum, and
                // the loop covers custom types 1 to 6.
                HtmlParser htmlParser = new HtmlParser(htmlMonocromatico, true);
                if (htmlParser.GetValueAtRigthOf("a5-papelpesado"))
                    counter.Mono += htmlParser.ValueBuffer;
                if (htmlParser.GetValueAtRigthOf("a5-etiquetas"))
                    counter.Mono += htmlParser.ValueBuffer;
                for (int i = 1; i < 7; i++)
                    if (htmlParser.GetValueAtRigthOf("a5-tipopersonalizado" + i.ToString()))
                        counter.Mono += htmlParser.ValueBuffer;


                if(!String.IsNullOrEmpty(htmlColorido))
                {
                    // This color plain-paper lookup has no inner try, so an exception here
                    // abandons the A5 counter, mono part included.
                    indexOf = htmlColorido.ToLower().IndexOf("a5-papelcomum</p></td><td><p>") + "A5-Papelcomum</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    parse2 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");

                    try
                    {
                        counter.Color = Convert.ToInt32(parse2);
                    }
                    catch { }

                    htmlParser = new HtmlParser(htmlColorido, true);
                    if (htmlParser.GetValueAtRigthOf("a5-papelpesado"))
                        counter.Color += htmlParser.ValueBuffer;
                    if (htmlParser.GetValueAtRigthOf("a5-etiquetas"))
                        counter.Color += htmlParser.ValueBuffer;
                    for (int i = 1; i < 7; i++)
                        if (htmlParser.GetValueAtRigthOf("a5-tipopersonalizado" + i.ToString()))
                            counter.Color += htmlParser.ValueBuffer;

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }

                // Kept only when the total is positive.
                if (counter.Total > 0)
                    counterList.Add(counter);
            }
            catch { }

            // ============== CIO
            try
            {
                // The CIO plain-paper value is converted without a guard, so a missing or
                // non-numeric cell skips the CIO counter. Of the extra rows, only custom type 6 is
                // read.
                indexOf = htmlMonocromatico.ToLower().IndexOf("cio-papelcomum</p></td><td><p>") + "cio-Papelcomum</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                String parse4 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");

                counter = new Counter();
                counter.Type = CounterType.CIO;

                counter.Mono = Convert.ToInt32(parse4);

                try
                {
                    indexOf = htmlMonocromatico.ToLower().IndexOf("cio-tipopersonalizado6</p></td><td><p>") + "cio-Tipopersonalizado6</p></td><td><p>".Length;
                    limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                    parse4 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(parse4);
                }
                catch { }


                // The color plain-paper row is also unguarded, so a failure there drops the whole
                // CIO counter.
                if (htmlColorido != "")
                {
                    indexOf = htmlColorido.ToLower().IndexOf("cio-papelcomum</p></td><td><p>") + "cio-Papelcomum</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    parse4 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color = Convert.ToInt32(parse4);

                    try
                    {
                        indexOf = htmlColorido.ToLower().IndexOf("cio-tipopersonalizado6</p></td><td><p>") + "cio-Tipopersonalizado6</p></td><td><p>".Length;
                        limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                        parse4 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                        counter.Color += Convert.ToInt32(parse4);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }
                // Added even with a zero total, unlike the A4 and A5 counters.
                counterList.Add(counter);
            }
            catch { }

            // ============== EXECUTIVO
            try
            {
                // Executivo follows the CIO pattern: unguarded plain-paper rows, custom type 6 as
                // the only extra, and the counter added whatever its total.
                indexOf = htmlMonocromatico.ToLower().IndexOf("executivo-papelcomum</p></td><td><p>") + "Executivo-Papelcomum</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                String parse4 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");

                counter = new Counter();
                counter.Type = CounterType.Executivo;

                counter.Mono = Convert.ToInt32(parse4);

                try
                {
                    indexOf = htmlMonocromatico.ToLower().IndexOf("executivo-tipopersonalizado6</p></td><td><p>") + "Executivo-Tipopersonalizado6</p></td><td><p>".Length;
                    limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                    parse4 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Mono += Convert.ToInt32(parse4);
                }
                catch { }


                if (htmlColorido != "")
                {
                    indexOf = htmlColorido.ToLower().IndexOf("executivo-papelcomum</p></td><td><p>") + "Executivo-Papelcomum</p></td><td><p>".Length;
                    limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                    parse4 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                    counter.Color = Convert.ToInt32(parse4);

                    try
                    {
                        indexOf = htmlColorido.ToLower().IndexOf("executivo-tipopersonalizado6</p></td><td><p>") + "Executivo-Tipopersonalizado6</p></td><td><p>".Length;
                        limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                        parse4 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                        counter.Color += Convert.ToInt32(parse4);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }
                counterList.Add(counter);
            }
            catch { }

            // ============== CARTA
            try
            {
                // The Letter counter depends on its mono plain-paper row; without it the whole
                // block is skipped.
                indexOf = htmlMonocromatico.ToLower().IndexOf("carta-papelcomum</p></td><td><p>") + "Carta-Papelcomum</p></td><td><p>".Length;
                limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                String parse4 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", "");

                counter = new Counter();
                counter.Type = CounterType.Letter;

                counter.Mono = Convert.ToInt32(parse4);

                // Custom types 1 to 6 are each guarded separately, followed by heavy paper and
                // labels.
                for (int i = 1; i <= 6; i++)
                {
                    try
                    {
                        String s = "Carta-Tipopersonalizado" + i.ToString() + "</p></td><td><p>";
                        indexOf = htmlMonocromatico.ToLower().IndexOf(s.ToLower()) + s.Length;
                        limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                        parse4 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", String.Empty);
                        counter.Mono += Convert.ToInt32(parse4);
                    }
                    catch { }
                }

                try
                {
                    String s = "Carta-Papelpesado</p></td><td><p>";
                    indexOf = htmlMonocromatico.ToLower().IndexOf(s.ToLower()) + s.Length;
                    limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                    parse4 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", String.Empty);
                    counter.Mono += Convert.ToInt32(parse4);
                }
                catch { }

                try
                {
                    String s = "Carta-Etiquetas</p></td><td><p>";
                    indexOf = htmlMonocromatico.ToLower().IndexOf(s.ToLower()) + s.Length;
                    limitOf = htmlMonocromatico.IndexOf("</p></td>", indexOf);
                    parse4 = htmlMonocromatico.Substring(indexOf, limitOf - indexOf).Replace(" ", String.Empty);
                    counter.Mono += Convert.ToInt32(parse4);
                }
                catch { }

                // On the color side the plain-paper row is guarded, so a failure leaves Color at 0
                // and the counter is still built. The color sum covers plain paper, the six custom
                // types and labels.
                if (htmlColorido != String.Empty)
                {
                    try
                    {
                        indexOf = htmlColorido.ToLower().IndexOf("carta-papelcomum</p></td><td><p>") + "Carta-Papelcomum</p></td><td><p>".Length;
                        limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                        parse4 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", "");
                        counter.Color = Convert.ToInt32(parse4);
                    }
                    catch { }

                    for (int i = 1; i <= 6; i++)
                    {
                        try
                        {
                            String s = "Carta-Tipopersonalizado" + i.ToString() + "</p></td><td><p>";
                            indexOf = htmlColorido.ToLower().IndexOf(s.ToLower()) + s.Length;
                            limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                            parse4 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", String.Empty);
                            counter.Color += Convert.ToInt32(parse4);
                        }
                        catch { }
                    }

                    try
                    {
                        String s = "Carta-Etiquetas</p></td><td><p>";
                        indexOf = htmlColorido.ToLower().IndexOf(s.ToLower()) + s.Length;
                        limitOf = htmlColorido.IndexOf("</p></td>", indexOf);
                        parse4 = htmlColorido.Substring(indexOf, limitOf - indexOf).Replace(" ", String.Empty);
                        counter.Color += Convert.ToInt32(parse4);
                    }
                    catch { }

                    counter.Total = counter.Mono + counter.Color;
                }
                else
                {
                    counter.Total = counter.Mono;
                }
                // Letter is added whatever its total.
                counterList.Add(counter);
            }
            catch { }

            // Calculando duplex, pois não há esse campo no relatório
            try
            {
                // Takes the first cell after "ginasusadas" inside the "contagemfolhasdem" section,
                // and the cell after the first "ladosselecionados" anywhere in the page. A missing
                // label gives -1 as the start of the next IndexOf, which throws, so no Page
                // counter is added.
                indexOf = result.ToLower().IndexOf("contagemfolhasdem");
                indexOf = result.ToLower().IndexOf("ginasusadas", indexOf);
                // 16 is the length of "</p></td><td><p>", so the index moves from the start of
                // that markup to the start of the value.
                indexOf = result.ToLower().IndexOf("</p></td><td><p>", indexOf) + 16;
                limitOf = result.ToLower().IndexOf("</p></td>", indexOf);
                Int32 paginasUsadas = Convert.ToInt32(result.Substring(indexOf, limitOf - indexOf).Replace(" ", ""));
                indexOf = result.ToLower().IndexOf("ladosselecionados");
                indexOf = result.ToLower().IndexOf("</p></td><td><p>", indexOf) + 16;
                limitOf = result.ToLower().IndexOf("</p></td>", indexOf);
                Int32 paginasSelecionadas = Convert.ToInt32(result.Substring(indexOf, limitOf - indexOf).Replace(" ", ""));

                // For example, 1200 sides and 1000 sheets give (1200 - 1000) * 2 = 400. When sides
                // do not exceed sheets, the thrown exception is caught at once and no Page counter
                // is added.
                if (paginasSelecionadas > paginasUsadas)
                {
                    counter = new Counter(CounterType.Page);
                    counter.Total = ((paginasSelecionadas - paginasUsadas) * 2);

                    // Adiciona o contador
                    counterList.Add(counter);
                }
                else
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
            }
            catch { }


            #region Load Scanner Counters
            // The mono section variable now holds the scanner section's label text; its HTML slice
            // is no longer needed at this point.
            htmlMonocromatico = "usodedigitaliza";

            try
            {
                // Each scanner row goes through getCounterInHtmlWhere with the whole page, the
                // section label, a row label, a counter type, two false flags and the list to add
                // to. Each call has its own try, so one failing row does not stop the others.
                LexmarkStatistics.getCounterInHtmlWhere(result, htmlMonocromatico, "pia", CounterType.ScanLetterMono, false, false, counterList);
            }
            catch { }

            try
            {
                LexmarkStatistics.getCounterInHtmlWhere(result, htmlMonocromatico, "fax", CounterType.ScanFaxMono, false, false, counterList);
            }
            catch { }

            try
            {
                // These three calls pass the same ScanNetMono type with different row labels.
                LexmarkStatistics.getCounterInHtmlWhere(result, htmlMonocromatico, "rede", CounterType.ScanNetMono, false, false, counterList);
            }
            catch { }

            try
            {
                LexmarkStatistics.getCounterInHtmlWhere(result, htmlMonocromatico, "usb direta", CounterType.ScanNetMono, false, false, counterList);
            }
            catch { }

            try
            {
                LexmarkStatistics.getCounterInHtmlWhere(result, htmlMonocromatico, "local", CounterType.ScanNetMono, false, false, counterList);
            }
            catch { }
            #endregion


            // Counters appear in parse order: Duplex, Impressions, A4, A5, CIO, Executivo, Letter,
            // Page, then scanner entries, each only when its block succeeds.
            return counterList;
        }

        /// <summary>
        /// Applies each Replace in argument order to the running result. Removing " " and "\t"
        /// turns "a b\tc" into "abc", and an empty list returns the input as is.
        /// </summary>
        private String RemoveChars(String s, params String[] c)
        {
            String r = s;

            for (int i = 0; i < c.Length; i++)
                r = r.Replace(c[i], String.Empty);

            return r;
        }
        #endregion

        #region Send Packet


        /// <summary>
        /// Sends one packet over a new TCP connection and returns everything read back, decoded as
        /// ASCII. IPAddress.Parse runs before connecting, so ipAddressDestination must be a literal
        /// IP address; a host name throws FormatException, which is not wrapped.
        /// </summary>
        public String SendPacket(Byte[] packet, String ipAddressDestination, Int32 port)
        {
            Socket sender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // Each receive waits at most 10 seconds, and a timeout ends the read loop when the
            // device keeps the connection open.
            sender.ReceiveTimeout = 10000;
            sender.DontFragment = true;

            IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(ipAddressDestination), port);

            //Connect to a Remote server
            try
            {
                sender.Connect(ipAddressDestination, port);
            }
            catch (Exception ex)
            {
                // Connect and send failures are rethrown as plain Exceptions that keep only the
                // original message, not the original exception.
                throw new Exception("Falha ao se conectar ao host " + ipAddressDestination + ":" + port.ToString() + ". " + ex.Message);
            }

            try
            {
                sender.SendTo(packet, SocketFlags.None, endPoint);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao enviar pacote ao host " + ipAddressDestination + ":" + port.ToString() + ". " + ex.Message);
            }

            EndPoint Remote = (EndPoint)(new IPEndPoint(IPAddress.Any, 0));
            String r = String.Empty;
            // Reads arrive in chunks of up to 10240 bytes. Each chunk is decoded on its own and
            // appended, and bytes above 127 decode as "?" under ASCII.
            Byte[] receivedData = new Byte[10240];
            int recv = 0;
            
            do
            {
                try
                {
                    recv = sender.ReceiveFrom(receivedData, ref Remote);
                    r += Encoding.ASCII.GetString(receivedData, 0, recv);
                }
                catch
                {
                    // Any receive error, including the timeout, is treated like an orderly close
                    // and ends the loop with the text gathered so far; if nothing arrived, the
                    // result is an empty string.
                    recv = 0;
                }
            }while (recv != 0);

            try
            {
                // Errors on close are ignored, so the collected response is still returned.
                sender.Close();
            }
            catch { }

            return r;
        }
        #endregion
    }
}
