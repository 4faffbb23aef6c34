/*
 * Reads one printer's usage counters from its device-statistics web page by cutting values out of
 * the Portuguese HTML with plain string searches, and reads supply statuses over NPAP. The
 * constructor fixes the page URL from the device's resolved IP. LoadCountersList fetches the page,
 * checks that it is in Portuguese and stores the parser's list on the device. The parser reads the
 * general count first and fails as a whole if it can't; every later counter is read in its own try
 * block, so a bad row only drops that counter. The lowercased slices generalCounters, monocrom and
 * color are cut once and shared by later blocks, so the blocks' order matters.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Devices.Supplies;
using System;
using System.Collections.Generic;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Counter source for one device. The page URL and trace writer are fixed when it is built, so
    /// one instance keeps reading the same address.
    /// </summary>
    internal class LexmarkX543 : LexmarkStatistics
    {
        /// <summary>
        /// Built once in the constructor from the resolved IP, so a later change of the device's IP
        /// is not seen by this instance.
        /// </summary>
        string _urlDeviceStatistics;
        /// <summary>
        /// Receives the raw page or the cut slice when the general, print or copy parse fails.
        /// Print and copy failures are swallowed, so this trace is the only record they leave.
        /// </summary>
        JalvaTec.tormeTro.Host.Business.Tracer.TraceHelper _trace;

        public LexmarkX543(PrinterDevice printerDevice)
        {
            _trace = new JalvaTec.tormeTro.Host.Business.Tracer.TraceHelper("Monitoration",printerDevice.AddressName);
            // Must be set before the URL line, which reads its resolved IP address.
            _printerDevice = printerDevice;
            _urlDeviceStatistics = "http://" + _printerDevice.IpAddressResolved + "/cgi-bin/dynamic/printer/config/reports/devicestatistics.html";
        }

        /// <summary>
        /// Fetches the page with the device's HTTP credentials and replaces the device's
        /// CountersList with the parsed list. If either Portuguese marker is missing, it throws and
        /// the old list stays. A failed general count also throws from the parser, which again
        /// leaves the old list in place.
        /// </summary>
        public override void LoadCountersList()
        {
            HttpInspector inspector = new HttpInspector(_urlDeviceStatistics, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
            string html = inspector.RequestHTML();
            // Both markers are matched in a lowercased copy, so the page's capitalisation doesn't
            // matter. The first marker is also where the duplex step starts its sheet-count
            // search.
            if ((html.ToLower().IndexOf("contagem folhas de") > -1) && (html.ToLower().IndexOf("imprimir") > -1))
            {
                _printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(html);
            }
            else throw new Exception("Pagina html do equipamento não encontra-se em portugues");
        }
        
        /// <summary>
        /// Reads, in this order: the general, print and copy counts from the sides table; per-size
        /// counts from its monochrome and colored sections; a duplex estimate; and the scan rows.
        /// Only a failed general count throws. Every other block catches its own failure and leaves
        /// its counter out, and a missing monochrome section ends the walk early.
        /// </summary>
        List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            List<Counter> counters = new List<Counter>();
            
            // Shared cursor pair. Each block sets both values before cutting, so nothing from an
            // earlier block carries into a later cut.
            int indexOfStart = 0, indexOfEnd=0;
            // Reused for every counter. Each block assigns a new Counter before filling it, so
            // counters already in the list are not touched by later blocks.
            Counter counter = new Counter();

            #region Contador Geral
            // Stays empty until the cut succeeds, which tells the catch whether to trace the whole
            // page or only the slice.
            string generalCounters = "";
            try
            {
                // Case-sensitive search on the raw page. A missing heading gives -1, and the next
                // IndexOf with a negative start throws ArgumentOutOfRangeException, which lands in
                // the catch.
                indexOfStart = html.IndexOf("Contagem lados de");
                // The slice ends at the first </TABLE> after the heading. Every row read below
                // from generalCounters, monocrom or color therefore has to lie inside that one
                // table.
                indexOfEnd = html.IndexOf("</TABLE>", indexOfStart);
                // The slice is lowercased, so later searches in it use lowercase labels. The
                // mixed-case literals added after a search only supply a length, and lowercasing
                // does not change that length.
                generalCounters = html.Substring(indexOfStart, indexOfEnd - indexOfStart).ToLower();
                
                // Every value in this method is read the same way: find the label cell, step past
                // its length, step past the next <p>, and cut up to the next </p></td>. A cell
                // '<p>1 234</p></td>' yields '1 234', and removing the spaces gives 1234.
                indexOfStart = generalCounters.IndexOf("lados selecionados</p></td>") + "Lados selecionados</P></TD>".Length;
                // Adding the length of '<p>' puts the start on the first character of the value.
                indexOfStart = generalCounters.IndexOf("<p>", indexOfStart) + "<p>".Length;
                indexOfEnd = generalCounters.IndexOf("</p></td>", indexOfStart);
                string generalCounter = generalCounters.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                counter = new Counter(Counters.CounterType.General);
                // Convert.ToInt32 throws on an empty or non-numeric cut, which fails the whole
                // method through the catch below.
                counter.Total = Convert.ToInt32(generalCounter);
                // A zero general count is left out rather than treated as an error, and the method
                // goes on.
                if (counter.Total > 0) counters.Add(counter);
            }
            catch(Exception ex)
            {
                // Traces the whole page if the slice was never cut, otherwise just the slice. It
                // then throws a new exception carrying only the original message, so the caller
                // gets no counters at all for this read.
                if (generalCounters=="")
                    _trace.Write("Falha ao carregar contador geral: " + html);
                else _trace.Write("Falha ao carregar contador geral: " + generalCounters);
                throw new Exception("Falha ao buscar contador geral via web: " + ex.Message);
            }

            #endregion

            #region Counter Print
            try
            {

                // The print section starts at the bold print heading inside the sides slice.
                indexOfStart = generalCounters.IndexOf("<b>imprimir</b></p></td>");
                // The cut ends 60 characters past the start of the next 'total</p></td>', a fixed
                // margin so the slice reaches the total's value cell. The mono row must come
                // before that total to fall inside the slice.
                indexOfEnd = generalCounters.IndexOf("total</p></td>", indexOfStart) + 60;
                // If the margin runs past the end of the sides slice, Substring throws and only
                // the print counter is lost.
                string printCounters = generalCounters.Substring(indexOfStart, indexOfEnd - indexOfStart);
                
                // The first 'monocrom' in the print slice marks the mono row. The literal's length
                // only steps past the label before the <p> search.
                indexOfStart = printCounters.IndexOf("monocrom") + "Monocrom?tica</p></td>".Length;
                indexOfStart = printCounters.IndexOf("<p>", indexOfStart) + "<p>".Length;
                indexOfEnd = printCounters.IndexOf("</p></td>", indexOfStart);
                // Any '>' left in the cut is stripped as well as the spaces before conversion.
                string printMono = printCounters.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "").Replace(">","");

                // This adds the length of "Total</p></td>" only, so the next IndexOf of "<p>"
                // finds the total's own value cell.
                indexOfStart = printCounters.IndexOf("total</p></td>") + "Total</p></td>".Length;
                indexOfStart = printCounters.IndexOf("<p>", indexOfStart) + "<p>".Length;
                indexOfEnd = printCounters.IndexOf("</p></td>", indexOfStart);
                string printTotal = printCounters.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                counter = new Counter(Counters.CounterType.Print);
                // Both conversions run before the list is touched, so a half-read print counter is
                // never added.
                counter.Total = Convert.ToInt32(printTotal);
                counter.Mono = Convert.ToInt32(printMono);
                // Color is derived, not read: a total of 900 and mono of 700 give color 200.
                counter.Color = counter.Total - counter.Mono;
                if(counter.Total>0) counters.Add(counter);
                
            }
            catch
            {
                // A failed print parse is only traced; the method goes on without a print counter.
                _trace.Write("Falha ao carregar contador print: " + generalCounters);
            }
            #endregion

            #region Counter Copy
            try
            {

                // The copy heading is found by the end of its bold label, and its first match in
                // the slice is used.
                indexOfStart = generalCounters.IndexOf("pia</b></p></td>");
                // The cut starts at the first <p> after the heading rather than at the heading
                // itself. As in the print block, it ends 60 characters past the next
                // 'total</p></td>'.
                indexOfStart = generalCounters.IndexOf("<p>", indexOfStart) + "<p>".Length;
                indexOfEnd = generalCounters.IndexOf("total</p></td>", indexOfStart) + 60;
                string printCounters = generalCounters.Substring(indexOfStart, indexOfEnd - indexOfStart);
                
                // The mono and total reads repeat the print block's steps on this slice.
                indexOfStart = printCounters.IndexOf("monocrom") + "Monocromatica</p></td>".Length;
                indexOfStart = printCounters.IndexOf("<p>", indexOfStart) + "<p>".Length;
                indexOfEnd = printCounters.IndexOf("</p></td>", indexOfStart);
                string printMono = printCounters.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "").Replace(">", "");

                indexOfStart = printCounters.IndexOf("total</p></td>") + "Total</p></td>".Length;
                indexOfStart = printCounters.IndexOf("<p>", indexOfStart) + "<p>".Length;
                indexOfEnd = printCounters.IndexOf("</p></td>", indexOfStart);
                string printTotal = printCounters.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                counter = new Counter(Counters.CounterType.Copy);
                counter.Total = Convert.ToInt32(printTotal);
                counter.Mono = Convert.ToInt32(printMono);
                // Copy color is derived the same way: a total of 1500 and mono of 1200 give color
                // 300.
                counter.Color = counter.Total - counter.Mono;
                if (counter.Total > 0) counters.Add(counter);

            }
            catch
            {
                // Traced with the whole sides slice and otherwise ignored, so the size counters
                // are still read.
                _trace.Write("Falha ao carregar contador copy: " + generalCounters);
            }
            #endregion

            // Cut once and shared by all the size blocks below; both slices start empty.
            string monocrom = "";
            // Stays empty on a page without a colored-sides section. Every size block then skips
            // its color rows and sets its total to mono.
            string color = "";

            #region Obtem campos monocrom e color

            try
            {
                //MONO COUNTERS
                indexOfStart = generalCounters.IndexOf("lados monocrom");
                // The mono section runs from 'lados monocrom' to the next 'total', so a size row
                // has to appear before that word to be counted.
                indexOfEnd = generalCounters.IndexOf("total", indexOfStart);
                monocrom = generalCounters.Substring(indexOfStart, indexOfEnd - indexOfStart);

                // Nested so that a color failure only leaves color empty, while a mono failure
                // skips both sections.
                try
                {
                    //COLOR COUNTERS
                    indexOfStart = generalCounters.IndexOf("lados coloridos");
                    // If 'lados coloridos' is missing, the -1 start makes this IndexOf throw and
                    // color stays empty.
                    indexOfEnd = generalCounters.IndexOf("total", indexOfStart);
                    color = generalCounters.Substring(indexOfStart, indexOfEnd - indexOfStart);

                }
                catch { }
            }
            catch
            {
                // Without a mono section, no size, duplex or scan counter is read. The general,
                // print and copy counters found so far are returned.
                return counters;
            }
            #endregion

            #region A3 COUNTER

            // Sums the A3 rows over paper types into one counter: mono rows from the mono section,
            // color rows from the color section, and the total as their sum. Each row has its own
            // try, so a row that fails to cut or convert adds nothing while the others still
            // count.
            try
            {
                string counterA3 = "";
                counter = new Counter(Counters.CounterType.A3_PAPEL_COMUM);

                #region A3 - PAPEL COMUM - MONO

                try
                {
                    // The plain-paper row comes first because it sets Mono with '='; the rows
                    // after it add with '+='.
                    indexOfStart = monocrom.IndexOf("a3-papel comum</p></td>") + "A3-Papel comum</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA3 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    // The counter is created at the start of this size. If the plain-paper row does
                    // not parse, the later += lines add to that fresh counter.
                    counter = new Counter(Counters.CounterType.A3_PAPEL_COMUM);
                    counter.Mono = Convert.ToInt32(counterA3);
                }
                catch { }
                #endregion

                #region A3 - Personalizado 6 - Mono

                try
                {

                    indexOfStart = monocrom.IndexOf("a3-tipo personalizado 6</p></td>") + "A3-Tipo personalizado 6</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA3 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                    // Custom type 6 adds to the plain-paper mono: 400 plus 25 gives mono 425.
                    counter.Mono += Convert.ToInt32(counterA3);
                }
                catch { }
                #endregion

                #region A3 - Personalizado 2 - Mono

                try
                {

                    indexOfStart = monocrom.IndexOf("a3-tipo personalizado 2</p></td>") + "A3-Tipo personalizado 2</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA3 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    // The '+=' rows are independent of each other, so their order does not change
                    // the sum.
                    counter.Mono += Convert.ToInt32(counterA3);
                }
                catch { }
                #endregion

                #region A3 - Etiquetas - Mono

                try
                {

                    indexOfStart = monocrom.IndexOf("a3-etiquetas</p></td>") + "A3-etiqutas</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA3 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                    counter.Mono += Convert.ToInt32(counterA3);

                }
                catch { }
                #endregion

                #region A3 - PAPEL COMUM - SE COLOR NOT ""

                // Color rows are read only when the color section was cut.
                if (color != "")
                {
                    try
                    {

                        // The same label text as the mono rows is searched, only in the color
                        // section, so the section alone separates mono counts from color counts.
                        indexOfStart = color.IndexOf("a3-papel comum</p></td>") + "A3-Papel comum</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA3 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        // Assigning here makes the plain-paper color row the base that the
                        // following color rows add to.
                        counter.Color = Convert.ToInt32(counterA3);
                    }
                    catch { }


                    #region A3 - Personalizado 6 - SE COLOR NOT ""

                    try
                    {

                        indexOfStart = color.IndexOf("a3-tipo personalizado 6</p></td>") + "A3-Tipo personalizado 6</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA3 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA3);
                    }
                    catch { }

                    #endregion

                    #region A3 - Personalizado 2 - SE COLOR NOT ""

                    try
                    {
                        indexOfStart = color.IndexOf("a3-tipo personalizado 2</p></td>") + "A3-Tipo personalizado 2</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA3 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA3);
                    }
                    catch { }
                    #endregion

                    #region A3 - Etiquetas - SE COLOR NOT ""

                    try
                    {

                        indexOfStart = color.IndexOf("a3-etiquetas</p></td>") + "A3-etiquetas</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA3 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA3);

                    }
                    catch { }

                    #endregion

                    // Mono 425 and color 80 give an A3 total of 505.
                    counter.Total = counter.Mono + counter.Color;

                }
                else counter.Total = counter.Mono;

                #endregion

                // The A3 counter is kept only when its total is above zero.
                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            #endregion

            #region A4 COUNTER

            // Same scheme as A3 with more rows: plain paper, custom types 1 to 6, etiquetas,
            // timbrado and the A4 card row. Each row is read from the mono section and, when it
            // exists, from the color section.
            try
            {
                string counterA4 = "";
                // As in the A3 block, this fresh counter is what later rows add to if the
                // plain-paper row fails.
                counter = new Counter(Counters.CounterType.A4_PAPEL_COMUM);

                #region A4 - PAPEL COMUM - MONO

                try
                {
                    indexOfStart = monocrom.IndexOf("a4-papel comum</p></td>") + "A4-Papel comum</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA4 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                    // Re-creating the counter here discards nothing, since no row has been added
                    // yet.
                    counter = new Counter(Counters.CounterType.A4_PAPEL_COMUM);
                    counter.Mono = Convert.ToInt32(counterA4);

                }
                catch { }

                #endregion

                #region A4 - Personalizado 1 - Mono

                try
                {

                    indexOfStart = monocrom.IndexOf("a4-tipo personalizado 1</p></td>") + "A4-Tipo personalizado 1</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA4 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    // Custom types 1 to 6 each add their cut to mono in turn.
                    counter.Mono += Convert.ToInt32(counterA4);
                }
                catch { }
                #endregion

                #region A4 - Personalizado 3 - Mono

                try
                {

                    indexOfStart = monocrom.IndexOf("a4-tipo personalizado 3</p></td>") + "A4-Tipo personalizado 3</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA4 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    counter.Mono += Convert.ToInt32(counterA4);
                }
                catch { }
                #endregion

                #region A4 - Personalizado 4 - Mono

                try
                {

                    indexOfStart = monocrom.IndexOf("a4-tipo personalizado 4</p></td>") + "a4-tipo personalizado 4</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA4 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    counter.Mono += Convert.ToInt32(counterA4);
                }
                catch { }
                #endregion

                #region A4 - Personalizado 5 - Mono

                try
                {
 
                    indexOfStart = monocrom.IndexOf("a4-tipo personalizado 5</p></td>") + "A4-Tipo personalizado 5</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA4 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    counter.Mono += Convert.ToInt32(counterA4);
                }
                catch { }
                #endregion

                #region A4 - Personalizado 6 - Mono

                try
                {                    
                    indexOfStart = monocrom.IndexOf("a4-tipo personalizado 6</p></td>") + "A4-Tipo personalizado 6</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA4 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    counter.Mono += Convert.ToInt32(counterA4);
                }
                catch { }
                #endregion

                #region A4 - Personalizado 2 - Mono

                try
                {                    
                    indexOfStart = monocrom.IndexOf("a4-tipo personalizado 2</p></td>") + "A4-Tipo personalizado 2</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA4 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    counter.Mono += Convert.ToInt32(counterA4);
                }
                catch { }
                #endregion

                #region A4 - Etiquetas - Mono

                try
                {                
                    indexOfStart = monocrom.IndexOf("a4-etiquetas</p></td>") + "A4-Etiquetas</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA4 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    counter.Mono += Convert.ToInt32(counterA4);
                }
                catch { }
                #endregion

                #region A4 - Timbrado - Mono

                try
                {                    
                    indexOfStart = monocrom.IndexOf("a4-timbrado</p></td>") + "a4-Timbrado</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA4 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    counter.Mono += Convert.ToInt32(counterA4);
                }
                catch { }
                #endregion

                #region A4 - ES - Mono

                try
                {                    
                    // "es</p></td>" ends the A4 card row ("a4-cartões"); it is looked for from
                    // that row on so that no other row ending in "es" is added to A4.
                    indexOfStart = monocrom.IndexOf("es</p></td>", monocrom.IndexOf("a4-cart")) + "es</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA4 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    counter.Mono += Convert.ToInt32(counterA4);
                }
                catch { }
                #endregion

                #region A4 - PAPEL COMUM - COLOR - SOMENTE SE COLOR != ""

                if (color != "")
                {
                    try
                    {

                        // The plain-paper color row sets Color; the custom types, etiquetas,
                        // timbrado and card rows below add to it.
                        indexOfStart = color.IndexOf("a4-papel comum</p></td>") + "A4-Papel comum</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA4 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color = Convert.ToInt32(counterA4);
                    }
                    catch { }


                    #region A4 - Personalizado 1 - COLOR

                    try
                    {

                        indexOfStart = color.IndexOf("a4-tipo personalizado 1</p></td>") + "A4-Tipo personalizado 1</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA4 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA4);
                    }
                    catch { }

                    #endregion

                    #region A4 - Personalizado 2 - COLOR

                    try
                    {
                        indexOfStart = color.IndexOf("a4-tipo personalizado 2</p></td>") + "A4-Tipo personalizado 2</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA4 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA4);
                    }
                    catch { }
                    #endregion


                    #region A4 - Personalizado 3 - COLOR

                    try
                    {
                        indexOfStart = color.IndexOf("a4-tipo personalizado 3</p></td>") + "A4-Tipo personalizado 3</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA4 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA4);
                    }
                    catch { }
                    #endregion

                    #region A4 - Personalizado 4 - COLOR

                    try
                    {
                        indexOfStart = color.IndexOf("a4-tipo personalizado 4</p></td>") + "A4-Tipo personalizado 4</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA4 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA4);
                    }
                    catch { }
                    #endregion

                    #region A4 - Personalizado 5 - COLOR

                    try
                    {

                        indexOfStart = color.IndexOf("a4-tipo personalizado 5</p></td>") + "a4-tipo personalizado 5</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA4 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA4);
                    }
                    catch { }
                    #endregion

                    #region A4 - Personalizado 6 - COLOR

                    try
                    {
                        indexOfStart = color.IndexOf("a4-tipo personalizado 6</p></td>") + "A4-Tipo personalizado 6</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA4 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA4);
                    }
                    catch { }
                    #endregion

                    #region A4 - Etiquetas - COLOR

                    try
                    {
                        indexOfStart = color.IndexOf("a4-etiquetas</p></td>") + "A4-Etiquetas</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA4 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA4);

                    }
                    catch { }

                    #endregion

                    #region A4 - Timbrado - COLOR

                    try
                    {
                        indexOfStart = color.IndexOf("a4-timbrado</p></td>") + "A4-Timbrado</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA4 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA4);
                    }
                    catch { }

                    #endregion

                    #region A4 - ES - COLOR

                    try
                    {
                        // The same A4 card row is looked for on the color slice.
                        indexOfStart = color.IndexOf("es</p></td>", color.IndexOf("a4-cart")) + "es</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA4 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA4);
                    }
                    catch { }

                    #endregion

                    // For example, mono 2000 and color 350 give an A4 total of 2350.
                    counter.Total = counter.Mono + counter.Color;
                }
                else counter.Total = counter.Mono;

                #endregion

                // Kept only when the total is above zero.
                if (counter.Total > 0) counters.Add(counter);


            
        }

            catch { }

            #endregion

            #region A5 COUNTER

            // A5 reads only plain paper and custom type 6, in both sections.
            try
            {
                string counterA5 = "";
                counter = new Counter(Counters.CounterType.A5_PAPEL_COMUM);

                #region A5 - PAPEL COMUM - MONO

                try
                {
                    indexOfStart = monocrom.IndexOf("a5-papel comum</p></td>") + "a5-papel comum</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA5 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                    counter = new Counter(Counters.CounterType.A5_PAPEL_COMUM);
                    counter.Mono = Convert.ToInt32(counterA5);
                }
                catch { }

                #endregion

                #region A5 - Personalizado 6 - Mono

                try
                {
                    indexOfStart = monocrom.IndexOf("a5-tipo personalizado 6</p></td>") + "A5-Tipo personalizado 6</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterA5 = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    // Custom type 6 adds to the A5 plain-paper mono value.
                    counter.Mono += Convert.ToInt32(counterA5);
                }
                catch { }
                #endregion

                #region A5 - PAPEL COMUM - COLOR - SOMENTE SE NOT COLOR == ""

                if (color != "")
                {
                    try
                    {

                        indexOfStart = color.IndexOf("a5-papel comum</p></td>") + "a5-papel comum</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA5 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        // Assigned, so the plain-paper color value is the base that type 6 adds
                        // to.
                        counter.Color = Convert.ToInt32(counterA5);
                    }
                    catch { }

                    #region A5 - Personalizado 6 - COLOR

                    try
                    {
                        indexOfStart = color.IndexOf("a5-tipo personalizado 6</p></td>") + "A5-Tipo personalizado 6</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterA5 = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterA5);
                    }
                    catch { }
                    #endregion

                    // The total is the sum of the two sections; without a color section it is mono
                    // alone.
                    counter.Total = counter.Mono + counter.Color;
                }
                else counter.Total = counter.Mono;

                #endregion


                if (counter.Total > 0) counters.Add(counter);

            }
            catch { }

            #endregion

            #region Cartão de visita COUNTER

            // Card-size counter, matched by label tails: 'cio-papel comum', 'cio 2-papel comum'
            // and 'cio-tipo personalizado 6'.
            try
            {
                string counterCartaoDeVisita = "";
                counter = new Counter(Counters.CounterType.CARTAO_VIZITA_PAPEL_COMUM);

                #region Cartão de visita - PAPEL COMUM - MONO

                try
                {
                    // 'cio-papel comum' cannot match the 'cio 2-papel comum' row, since the hyphen
                    // must follow 'cio' directly.
                    indexOfStart = monocrom.IndexOf("cio-papel comum</p></td>") + "cio-Papel comum</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterCartaoDeVisita = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                    counter = new Counter(Counters.CounterType.CARTAO_VIZITA_PAPEL_COMUM);
                    counter.Mono = Convert.ToInt32(counterCartaoDeVisita);
                }
                catch { }

                #endregion

                #region Cartão de visita - Personalizado 2 - Mono

                try
                {
                    // The second card row, 'cio 2-papel comum', is added to mono.
                    indexOfStart = monocrom.IndexOf("cio 2-papel comum</p></td>") + "cio 2-Tipo personalizado 6</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterCartaoDeVisita = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    counter.Mono += Convert.ToInt32(counterCartaoDeVisita);
                }
                catch { }
                #endregion

                #region Cartão de visita  - Personalizado 6 - Mono

                try
                {

                    indexOfStart = monocrom.IndexOf("cio-tipo personalizado 6</p></td>") + "cio-Tipo personalizado 6</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterCartaoDeVisita = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");
                    
                    counter.Mono += Convert.ToInt32(counterCartaoDeVisita);
                }
                catch { }
                #endregion

                #region Cartão de visita - PAPEL COMUM - COLOR - SOMENTE SE COLOR != ""

                // Color mirrors the mono rows: plain paper sets Color and the two other card rows
                // add to it.
                if (color != "")
                {
                    try
                    {
                        indexOfStart = color.IndexOf("cio-papel comum</p></td>") + "cio-Papel comum</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterCartaoDeVisita = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color = Convert.ToInt32(counterCartaoDeVisita);
                    }
                    catch { }
                    #region Cartão de visita - Personalizado 2 - COLOR

                    try
                    {
                        indexOfStart = color.IndexOf("cio 2-papel comum</p></td>") + "cio 2-Tipo personalizado 6</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterCartaoDeVisita = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterCartaoDeVisita);
                    }
                    catch { }
                    #endregion

                    #region Cartão de visita  - Personalizado 6 - COLOR

                    try
                    {

                        indexOfStart = color.IndexOf("cio-tipo personalizado 6</p></td>") + "cio-Tipo personalizado 6</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterCartaoDeVisita = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterCartaoDeVisita);
                    }
                    catch { }
                    #endregion

                    // The card total is mono plus color, or mono alone when there is no color
                    // section.
                    counter.Total = counter.Mono + counter.Color;

                }
                else counter.Total = counter.Mono;
                #endregion

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }

            #endregion

            #region Executivo COUNTER
            // Executivo size: plain paper plus custom type 6, each read in both sections and
            // summed like the other sizes.
            try
            {
                string counterExecutivo = "";
                counter = new Counter(Counters.CounterType.EXECUTIVO_PAPEL_COMUM);

                #region Executivo - PAPEL COMUM - MONO
                try
                {
                    // The first 'executivo-papel comum' cell in the mono section is used.
                    indexOfStart = monocrom.IndexOf("executivo-papel comum</p></td>") + "Executivo-Papel comum</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterExecutivo = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                    counter = new Counter(Counters.CounterType.EXECUTIVO_PAPEL_COMUM);
                    counter.Mono = Convert.ToInt32(counterExecutivo);
                }
                catch { }
                #endregion

                #region Executivo - Personalizado 6 - Mono
                try
                {
                    indexOfStart = monocrom.IndexOf("executivo-tipo personalizado 6</p></td>") + "Executivo-Tipo personalizado 6</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterExecutivo = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                    counter.Mono += Convert.ToInt32(counterExecutivo);
                }
                catch { }
                #endregion

                #region Executivo - PAPEL COMUM - COLOR - SOMENTE SE COLOR != ""
                if (color != "")
                {
                    try
                    {
                        indexOfStart = color.IndexOf("executivo-papel comum</p></td>") + "Executivo-Papel comum</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterExecutivo = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color = Convert.ToInt32(counterExecutivo);
                    }
                    catch { }
                    #region Executivo - Personalizado 6 - COLOR
                    try
                    {
                        indexOfStart = color.IndexOf("executivo-tipo personalizado 6</p></td>") + "Executivo-Tipo personalizado 6</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterExecutivo = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterExecutivo);
                    }
                    catch { }
                    #endregion

                    counter.Total = counter.Mono + counter.Color;

                }
                else counter.Total = counter.Mono;
                #endregion

                // Kept only when its total is above zero.
                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }
            #endregion

            #region Carta COUNTER
            // Carta size: plain paper plus custom types 6 and 4, read and summed like the other
            // sizes.
            try
            {
                string counterCarta = "";
                counter = new Counter(Counters.CounterType.CARTA_PAPEL_COMUM);

                #region Carta - PAPEL COMUM - MONO
                try
                {
                    indexOfStart = monocrom.IndexOf("carta-papel comum</p></td>") + "Carta-Papel comum</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterCarta = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                    counter = new Counter(Counters.CounterType.CARTA_PAPEL_COMUM);
                    counter.Mono = Convert.ToInt32(counterCarta);
                }
                catch { }
                #endregion

                #region Carta - Personalizado 6 - Mono
                try
                {
                    indexOfStart = monocrom.IndexOf("carta-tipo personalizado 6</p></td>") + "Carta-Tipo personalizado 6</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterCarta = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                    counter.Mono += Convert.ToInt32(counterCarta);
                }
                catch { }
                #endregion

                #region Carta - Personalizado 4 - Mono
                try
                {
                    indexOfStart = monocrom.IndexOf("carta-tipo personalizado 4</p></td>") + "Carta-Tipo personalizado 6</p></td>".Length;
                    indexOfStart = monocrom.IndexOf("<p>", indexOfStart) + "<p>".Length;
                    indexOfEnd = monocrom.IndexOf("</p></td>", indexOfStart);
                    counterCarta = monocrom.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                    counter.Mono += Convert.ToInt32(counterCarta);
                }
                catch { }
                #endregion

                #region Carta - PAPEL COMUM - COLOR - SOMENTE SE COLOR != ""
                if (color != "")
                {
                    try
                    {
                        indexOfStart = color.IndexOf("carta-papel comum</p></td>") + "Carta-Papel comum</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterCarta = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color = Convert.ToInt32(counterCarta);
                    }
                    catch { }
                    #region Carta - Personalizado 6 - COLOR
                    try
                    {
                        indexOfStart = color.IndexOf("carta-tipo personalizado 6</p></td>") + "carta-Tipo personalizado 6</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterCarta = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterCarta);
                    }
                    catch { }
                    #endregion

                    #region Carta - Personalizado 4 - COLOR
                    try
                    {
                        indexOfStart = color.IndexOf("carta-tipo personalizado 4</p></td>") + "carta-Tipo personalizado 6</p></td>".Length;
                        indexOfStart = color.IndexOf("<p>", indexOfStart) + "<p>".Length;
                        indexOfEnd = color.IndexOf("</p></td>", indexOfStart);
                        counterCarta = color.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", "");

                        counter.Color += Convert.ToInt32(counterCarta);
                    }
                    catch { }
                    #endregion

                    // The Carta total follows the same rule: mono plus color, or mono when color
                    // is empty.
                    counter.Total = counter.Mono + counter.Color;

                }
                else counter.Total = counter.Mono;
                #endregion

                if (counter.Total > 0) counters.Add(counter);
            }
            catch { }
            #endregion

            #region DUPLEX HACK

            // Estimates duplex use from the page's sheet count and side count. Positions are found
            // in a lowercased copy and then used on the original page. The two line up because
            // lowercasing keeps each character in its place.
            try
            {
                // The sheet count is searched from the first 'contagem folhas de' heading, the
                // marker LoadCountersList already checked.
                indexOfStart = html.ToLower().IndexOf("contagem folhas de");

                indexOfStart = html.ToLower().IndexOf("ginas usadas</p></td>", indexOfStart) + "ginas usadas </p></td>".Length;
                indexOfStart = html.ToLower().IndexOf("<p>", indexOfStart) + "<p>".Length;
                indexOfEnd = html.ToLower().IndexOf("</p></td>", indexOfStart);
                // Spaces are removed before conversion, as in the other cuts.
                int paginas = Convert.ToInt32(html.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", ""));
                
                // The side count is searched from the start of the page, so the first 'lados
                // selecionados' cell is used.
                indexOfStart = html.ToLower().IndexOf("lados selecionados</p></td>");
                indexOfStart = html.ToLower().IndexOf("<p>", indexOfStart) + "<p>".Length;
                indexOfEnd = html.ToLower().IndexOf("</p></td>", indexOfStart);
                // A failed cut or conversion of either count also ends in the empty catch, with no
                // duplex counter.
                int lados = Convert.ToInt32(html.Substring(indexOfStart, indexOfEnd - indexOfStart).Replace(" ", ""));

                // The excess of sides over sheets is doubled: 1500 sides on 1000 sheets gives
                // (1500 - 1000) x 2 = 1000. When sides do not exceed sheets, the code throws into
                // the empty catch and no duplex counter is added.
                if (lados > paginas)
                {
                    counter = new Counter(Counters.CounterType.Duplex);
                    counter.Total = (lados - paginas) * 2;
                    // The total is positive whenever this line is reached, unless the doubling
                    // overflows int.
                    if (counter.Total > 0) counters.Add(counter);
                }
                else throw new Exception("Valores inválidos para calculo de contador duplex.");

            }
            catch { } 
            #endregion

            #region OUTROS CONTADORES
            // The scan rows are handed to getCounterInHtmlWhere on the page with CR, LF and every
            // space removed, which is why the markers are written without spaces. Every call gets
            // the same section marker, a row marker, a counter type and the shared counters list.
            string uso = "usodedigitaliza";
            getCounterInHtmlWhere(html.Replace("\r", "").Replace("\n", "").Replace(" ", ""), uso, "pia", Counters.CounterType.DIGITALIZA_PIA, false, false, counters);
            getCounterInHtmlWhere(html.Replace("\r", "").Replace("\n", "").Replace(" ", ""), uso, "fax", Counters.CounterType.SCAN_FAX, false, false, counters);
            getCounterInHtmlWhere(html.Replace("\r", "").Replace("\n", "").Replace(" ", ""), uso, "rede", Counters.CounterType.DIGITALIZA_REDE, false, false, counters);
            // The 'usbdireta' and 'local' rows are passed with the same DIGITALIZA_REDE type as
            // 'rede'.
            getCounterInHtmlWhere(html.Replace("\r", "").Replace("\n", "").Replace(" ", ""), uso, "usbdireta", Counters.CounterType.DIGITALIZA_REDE, false, false, counters);
            getCounterInHtmlWhere(html.Replace("\r", "").Replace("\n", "").Replace(" ", ""), uso, "local", Counters.CounterType.DIGITALIZA_REDE, false, false, counters);
            #endregion

            // Counters appear in the order the blocks read them: general, print, copy, sizes and
            // duplex, followed by whatever the scan calls contribute.
            return counters;
        }

        

        /// <summary>
        /// Runs the base supply load first. It then reads one status per supply over NPAP and
        /// copies the statuses onto the device's supplies by list position.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // NpapHelper is given only the resolved IP address, not the HTTP credentials that the
            // counter read uses.
            NpapHelper npap = new NpapHelper(_printerDevice.IpAddressResolved);
            // Statuses are matched to supplies by index only, so the i-th status goes to the i-th
            // supply in the list.
            List<int> statusSuppliesList = npap.GetAllSuppliesStatus();
            // The status list must hold at least as many entries as the loop reads, or indexing it
            // throws.
            for (int i = 0; i < _printerDevice.SuppliesList.Count - 1; i++)
            {
                _printerDevice.SuppliesList[i].StatusRemain = statusSuppliesList[i];
            }
        }
    }
}
