/*
 * Reads this printer model's usage counters from its device-statistics web page, which is fetched
 * over HTTP with the device's credentials, and replaces the device's CountersList with the result.
 * Parsing is plain string slicing: the page is first cut down to the table after the side-count
 * heading. Each counter (print, fax, copy, paper sizes, duplex, scanner) is then found by its
 * Portuguese label and read from the following table cell. Most counters sit in their own try
 * block, so a missing or unparsable row drops only that counter. A failure on the overall total
 * abandons the page and falls back to the base class's counter loading. A separate helper reports
 * which language is selected in a page's SELECT element.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkC935 : LexmarkStatistics
    {
        /// <summary>
        /// Address of the printer's general settings page, built from AddressName in the
        /// constructor.
        /// </summary>
        private string _urlGeneralSettings;
        /// <summary>
        /// The statistics page that LoadCountersList fetches. It is built from AddressName, so it
        /// follows the configured name rather than a resolved IP.
        /// </summary>
        private string _urlDeviceStatistics;
        /// <summary>
        /// Tracer scoped to the "Monitoration" category and this device's address. LoadCountersList
        /// writes the raw page through it.
        /// </summary>
        private Host.Business.Tracer.TraceHelper _trace;

        #region Constructors
        public LexmarkC935(Host.Business.PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            _urlGeneralSettings = "http://" + printerDevice.AddressName + "/cgi-bin/dynamic/config/gen/general.html";
            _urlDeviceStatistics = "http://" + printerDevice.AddressName + "/cgi-bin/dynamic/config/reports/devicestatistics.html";

            _trace = new Host.Business.Tracer.TraceHelper("Monitoration", this._printerDevice.AddressName);
        }
        #endregion
        #region Methods
        /// <summary>
        /// The parser's return value replaces CountersList wholesale. This also holds on the
        /// fallback path, where the parser hands back the device's own list. The raw HTML is traced
        /// before parsing, so a page that fails to parse can still be inspected.
        /// </summary>
        public override void LoadCountersList()
        {
            PrintersMonitor.Business.HttpInspector tickHelp = new PrintersMonitor.Business.HttpInspector(this._urlDeviceStatistics, 
                this._printerDevice.HttpCredential.UserName, this._printerDevice.HttpCredential.Password);
            string html = tickHelp.RequestHTML();
            _trace.Write("Html" + html);
            _printerDevice.CountersList = this.GetCountersListHtmlParserInPortuguese(html);
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
                
        /// <summary>
        /// Builds a fresh list in the order total, print, fax, copy, A3, A4, A5, Officio,
        /// Executive, Letter, duplex, scanner. Later steps read the paginasTotais slice, while
        /// duplex and scanner read the whole page. A failure on the total returns the base fallback
        /// list. A failure to find the mono media section returns the list as built so far.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            List<Counter> countersList = new List<Counter>();
            int i = 0;
            int f = 0;
            string paginasTotais = string.Empty; 
            string buffer;

            try
            {
                // The heading is matched without its first letter, so either capitalisation
                // matches. The slice ends at the first </TABLE> after it, which confines the
                // print, fax, copy and paper-size lookups to that one table.
                i = html.IndexOf("ontagem lados de");
                f = html.IndexOf("</TABLE>", i);
                paginasTotais = html.Substring(i, f - i);

                //Gerais
                i = paginasTotais.IndexOf("Lados selecionados</p></td><td><p> ") + "Lados selecionados</p></td><td><p>".Length;
                f = paginasTotais.IndexOf("</p></td>", i);
                // The search pattern above ends in a space, but the offset added is the length
                // without it, so the slice begins with that space. Replace strips it together with
                // any other spaces inside the number.
                buffer = paginasTotais.Substring(i, f - i).Replace(" ", "");
                Counter c = new Counter(CounterType.Total);
                c.Total = Convert.ToInt32(buffer);
                countersList.Add(c);
            }
            catch
            {
                // This path is reached when the heading or the total cell is missing, because an
                // IndexOf of −1 makes the bounded IndexOf or Substring throw. It is also reached
                // when the total is not numeric. The list returned is whatever CountersList holds
                // after the base call, and LoadCountersList then assigns it back to the device.
                base.LoadCountersList();
                return this._printerDevice.CountersList;
            }                
                        
                try
                {
                    i = paginasTotais.IndexOf("<b>Imprimir</b></p></td><td><p>") ;
                    // Sixty characters are added past the start of the Total row label, so the
                    // slice runs on into that row's value cell. That cell is read below.
                    f = paginasTotais.IndexOf("Total</p></td><td><p>", i) + 60;
                    string temp = paginasTotais.Substring(i, f-i);

                    // The offset is the literal's length counted from where "Monocrom" starts, so
                    // it lands on the value only when the page's label has the same number of
                    // characters. Removing '>' drops a leftover tag end if the offset stops just
                    // short of the value.
                    i = temp.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;                  
                    f = temp.IndexOf("</p></td>", i);
                    string Mono = temp.Substring(i, f - i).Replace(" ", "").Replace(">","");
                    
                    i = temp.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                    f = temp.IndexOf("</p></td>", i);
                    string Total = temp.Substring(i, f - i).Replace(" ", "");

                    Counter c = new Counter(CounterType.Print);
                    c.Mono = Convert.ToInt32(Mono);
                    c.Total = Convert.ToInt32(Total);
                    // Colour is derived only when mono is positive, e.g. Total 5000 and Mono 3200
                    // give Color 1800. When mono is 0, Color keeps whatever value the Counter
                    // starts with.
                    if (c.Mono > 0)
                        c.Color = c.Total - c.Mono;
                    countersList.Add(c);
                }
                catch
                {

                }

                try
                {
                    // Fax follows the print pattern. The difference is that the counter is created
                    // first and given its Type afterwards, and colour is derived even when mono is
                    // 0.
                    i = paginasTotais.IndexOf("<b>Fax</b></p></td><td><p>");
                    f = paginasTotais.IndexOf("Total</p></td><td><p>", i) + 60;
                    string temp = paginasTotais.Substring(i, f - i);

                    i = temp.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                    f = temp.IndexOf("</p></td>", i);
                    string Mono = temp.Substring(i, f - i).Replace(" ", "").Replace(">", "");

                    i = temp.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                    f = temp.IndexOf("</p></td>", i);
                    string Total = temp.Substring(i, f - i).Replace(" ", "");

                    Counter c = new Counter();
                    c.Type = CounterType.Fax;
                    c.Total = Convert.ToInt32(Total);
                    c.Mono = Convert.ToInt32(Mono);
                    c.Color = c.Total - c.Mono;

                    countersList.Add(c);
                }
                catch
                {

                }

                try
                {
                    // The copy heading is found by the tail "pia</b>". The mono offset here is one
                    // character longer than in the print and fax blocks, because the literal's
                    // length is increased by 1.
                    i = paginasTotais.IndexOf("pia</b></p></td><td><p>");
                    f = paginasTotais.IndexOf("Total</p></td><td><p>", i) + 60;
                    string temp = paginasTotais.Substring(i, f - i);

                    i = temp.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length + 1;
                    f = temp.IndexOf("</p></td>", i);
                    string Mono = temp.Substring(i, f - i).Replace(" ", "").Replace(">", "");

                    // On the copy row, the second value is read from the Total row, which the
                    // slice extends past.
                    i = temp.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                    f = temp.IndexOf("</p></td>", i);
                    string Total = temp.Substring(i, f - i).Replace(" ", "");

                    Counter c = new Counter(CounterType.Copy);
                    c.Total = Convert.ToInt32(Total);
                    c.Mono = Convert.ToInt32(Mono);
                    // As with print, colour is derived only when there is a positive mono count.
                    if (c.Mono > 0)
                        c.Color = c.Total - c.Mono;

                    countersList.Add(c);
                }
                catch
                {

                }
                
                #region Tamanhos e Tipos de Midia
                // An empty string marks a section that was not found, and each paper-size block
                // checks paginasColoridas against it.
                string paginasMonocromaticas = "";
                string paginasColoridas = "";

                try
                {
                    // The mono media section runs from its marker to the next "Total". If it
                    // cannot be cut, the list is returned at once, so paper sizes, duplex and
                    // scanner counters are all skipped.
                    i = paginasTotais.IndexOf("ticos impressos</b></p></td><td><p>");
                    f = paginasTotais.IndexOf("Total", i);
                    paginasMonocromaticas = paginasTotais.Substring(i, f - i);

                    try
                    {
                        // The colour section is optional. If it fails, paginasColoridas stays
                        // empty and every paper size below is counted as mono only.
                        i = paginasTotais.IndexOf("Lados coloridos impressos</b></p></td><td><p>");
                        f = paginasTotais.IndexOf("Total", i);
                        paginasColoridas = paginasTotais.Substring(i, f - i);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                    return countersList;
                }
                #region A3
                try
                {
                    // Each paper-size block follows the same rule. The plain-paper row is
                    // required, and if it fails the whole counter is dropped by the outer catch.
                    // Each custom-type row has its own try, so a missing custom row only leaves
                    // that amount out.
                    i = paginasMonocromaticas.IndexOf("A3-Papel comum</p></td><td><p>") + "A3-Papel comum</p></td><td><p>".Length;
                    f = paginasMonocromaticas.IndexOf("</p></td>", i);
                    buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");

                    Counter c = new Counter();
                    c.Type = CounterType.A3;
                    c.Mono = Convert.ToInt32(buffer);

                    try
                    {
                        i = paginasMonocromaticas.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                        f = paginasMonocromaticas.IndexOf("</p></td>", i);
                        buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
                        c.Mono += Convert.ToInt32(buffer);
                    }
                    catch
                    {

                    }

                    try
                    {
                        i = paginasMonocromaticas.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                        f = paginasMonocromaticas.IndexOf("</p></td>", i);
                        buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
                        c.Mono += Convert.ToInt32(buffer);
                    }
                    catch
                    {
                    }

                    if (paginasColoridas != "")
                    {
                        // The colour plain-paper read is not wrapped in its own try, so a failure
                        // here also drops the A3 counter built so far.
                        i = paginasColoridas.IndexOf("A3-Papel comum</p></td><td><p>") + "A3-Papel comum</p></td><td><p>".Length;
                        f = paginasColoridas.IndexOf("</p></td>", i);
                        buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                        c.Color = Convert.ToInt32(buffer);

                        try
                        {
                            i = paginasColoridas.IndexOf("A3-Tipo personalizado 6</p></td><td><p>") + "A3-Tipo personalizado 6</p></td><td><p>".Length;
                            f = paginasColoridas.IndexOf("</p></td>", i);
                            buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                            c.Color += Convert.ToInt32(buffer);
                        }
                        catch
                        {

                        }

                        try
                        {
                            i = paginasColoridas.IndexOf("A3-Tipo personalizado 2</p></td><td><p>") + "A3-Tipo personalizado 2</p></td><td><p>".Length;
                            f = paginasColoridas.IndexOf("</p></td>", i);
                            buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                            c.Color += Convert.ToInt32(buffer);
                        }
                        catch
                        {

                        }

                        // Example: mono 120 + 5 + 0 = 125 and colour 80 give Total 205. Without a
                        // colour section, Total is the mono sum alone.
                        c.Total = c.Mono + c.Color;
                    }
                    else
                        c.Total = c.Mono;
                    countersList.Add(c);
                }
                catch
                {
                }
                #endregion

                #region A4
                try
                {
                    // A4 is the only size that also adds a cards row, and it does so in both
                    // sections.
                    i = paginasMonocromaticas.IndexOf("A4-Papel comum</p></td><td><p>") + "A4-Papel comum</p></td><td><p>".Length;
                    f = paginasMonocromaticas.IndexOf("</p></td>", i);
                    buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
                   
                    Counter c = new Counter();
                    c.Type = CounterType.A4;
                    c.Mono = Convert.ToInt32(buffer);
                    
                    try
                    {
                        i = paginasMonocromaticas.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                        f = paginasMonocromaticas.IndexOf("</p></td>", i);
                        buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
                        c.Mono += Convert.ToInt32(buffer);
                    }
                    catch
                    {

                    }

                    try
                    {
                        i = paginasMonocromaticas.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                        f = paginasMonocromaticas.IndexOf("</p></td>", i);
                        buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
                        c.Mono += Convert.ToInt32(buffer);
                    }
                    catch
                    {

                    }
                    try
                    {
                        // "es" ends the A4 card row ("A4-Cartões"), looked for from that row on so
                        // that no other row ending in "es" is taken. Its value is added to A4.
                        i = paginasMonocromaticas.IndexOf("es</p></td><td><p>", paginasMonocromaticas.IndexOf("A4-Cart")) + "es</p></td><td><p>".Length;
                        f = paginasMonocromaticas.IndexOf("</p></td>", i);
                        buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
                        c.Mono += Convert.ToInt32(buffer);
                    }
                    catch
                    {

                    }

                    if (paginasColoridas != "")
                    {
                        i = paginasColoridas.IndexOf("A4-Papel comum</p></td><td><p>") + "A4-Papel comum</p></td><td><p>".Length;
                        f = paginasColoridas.IndexOf("</p></td>", i);
                        buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                        c.Color = Convert.ToInt32(buffer);

                        try
                        {
                            i = paginasColoridas.IndexOf("A4-Tipo personalizado 6</p></td><td><p>") + "A4-Tipo personalizado 6</p></td><td><p>".Length;
                            f = paginasColoridas.IndexOf("</p></td>", i);
                            buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                            c.Color += Convert.ToInt32(buffer);
                        }
                        catch
                        {

                        }

                        try
                        {
                            i = paginasColoridas.IndexOf("A4-Tipo personalizado 2</p></td><td><p>") + "A4-Tipo personalizado 2</p></td><td><p>".Length;
                            f = paginasColoridas.IndexOf("</p></td>", i);
                            buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                            c.Color += Convert.ToInt32(buffer);
                        }
                        catch
                        {

                        }

                        try
                        {
                            // The colour cards row uses the same search as the mono one, anchored
                            // at the first "A4-Cart" in the colour section.
                            i = paginasColoridas.IndexOf("es</p></td><td><p>", paginasColoridas.IndexOf("A4-Cart")) + "es</p></td><td><p>".Length;
                            f = paginasColoridas.IndexOf("</p></td>", i);
                            buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                            c.Color += Convert.ToInt32(buffer);
                        }
                        catch
                        {

                        }


                        c.Total = c.Mono + c.Color;
                    }
                    else
                        c.Total = c.Mono;

                    countersList.Add(c);
                }
                catch
                {
                }
                #endregion

                #region A5           
                try
                {
                    // A5 adds only plain paper and custom type 6 in each section.
                    i = paginasMonocromaticas.IndexOf("A5-Papel comum</p></td><td><p>") + "A5-Papel comum</p></td><td><p>".Length;                  
                    f = paginasMonocromaticas.IndexOf("</p></td>", i);
                    buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");

                    Counter c = new Counter();
                    c.Type = CounterType.A5;
                    c.Mono = Convert.ToInt32(buffer);

                    try
                    {
                        i = paginasMonocromaticas.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                        f = paginasMonocromaticas.IndexOf("</p></td>", i);
                        buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
                        c.Mono += Convert.ToInt32(buffer);
                    }
                    catch
                    {

                    }

                    if (paginasColoridas != "")
                    {
                        i = paginasColoridas.IndexOf("A5-Papel comum</p></td><td><p>") + "A5-Papel comum</p></td><td><p>".Length;
                        f = paginasColoridas.IndexOf("</p></td>", i);
                        buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                        c.Color = Convert.ToInt32(buffer);

                        try
                        {
                            i = paginasColoridas.IndexOf("A5-Tipo personalizado 6</p></td><td><p>") + "A5-Tipo personalizado 6</p></td><td><p>".Length;
                            f = paginasColoridas.IndexOf("</p></td>", i);
                            buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                            c.Color += Convert.ToInt32(buffer);
                        }
                        catch
                        {

                        }




                        c.Total = c.Mono + c.Color;
                    }
                    else
                        c.Total = c.Mono;

                    countersList.Add(c);
                }
                catch
                {

                }
                #endregion

                #region Officio
                try
                {
                    // This size is located by the label tail "cio-", both for plain paper and for
                    // custom type 6, and is stored as CounterType.Officio.
                    i = paginasMonocromaticas.IndexOf("cio-Papel comum</p></td><td><p>") + "cio-Papel comum</p></td><td><p>".Length;
                    f = paginasMonocromaticas.IndexOf("</p></td>", i);
                    buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
              
                    Counter c = new Counter();
                    c.Type = CounterType.Officio;
                    c.Mono = Convert.ToInt32(buffer);

                    try
                    {
                        i = paginasMonocromaticas.IndexOf("cio-Tipo personalizado 6</p></td><td><p>") + "cio-Tipo personalizado 6</p></td><td><p>".Length;
                        f = paginasMonocromaticas.IndexOf("</p></td>", i);
                        buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
                        c.Mono += Convert.ToInt32(buffer);
                    }
                    catch
                    {

                    }

                    if (paginasColoridas != "")
                    {
                        i = paginasColoridas.IndexOf("cio-Papel comum</p></td><td><p>") + "cio-Papel comum</p></td><td><p>".Length;
                        f = paginasColoridas.IndexOf("</p></td>", i);
                        buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                        c.Color = Convert.ToInt32(buffer);

                        try
                        {
                            i = paginasColoridas.IndexOf("cio-Tipo personalizado 6</p></td><td><p>") + "cio-Tipo personalizado 6</p></td><td><p>".Length;
                            f = paginasColoridas.IndexOf("</p></td>", i);
                            buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                            c.Color += Convert.ToInt32(buffer);
                        }
                        catch
                        {

                        }

                        c.Total = c.Mono + c.Color;
                    }
                    else
                        c.Total = c.Mono;

                    countersList.Add(c);
                }
                catch
                {

                }
                #endregion

                #region Executivo
                try
                {
                    // The "Executivo" rows are stored as CounterType.Executive, with the same
                    // plain plus custom-type-6 sum.
                    i = paginasMonocromaticas.IndexOf("Executivo-Papel comum</p></td><td><p>") + "Executivo-Papel comum</p></td><td><p>".Length;
                    f = paginasMonocromaticas.IndexOf("</p></td>", i);
                    buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");

                    Counter c = new Counter();
                    c.Type = CounterType.Executive;
                    c.Mono = Convert.ToInt32(buffer);

                    try
                    {
                        i = paginasMonocromaticas.IndexOf("Executivo-Tipo personalizado 6</p></td><td><p>") + "Executivo-Tipo personalizado 6</p></td><td><p>".Length;
                        f = paginasMonocromaticas.IndexOf("</p></td>", i);
                        buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
                        c.Mono += Convert.ToInt32(buffer);
                    }
                    catch
                    {

                    }

                    if (paginasColoridas != "")
                    {
                        i = paginasColoridas.IndexOf("Executivo-Papel comum</p></td><td><p>") + "Executivo-Papel comum</p></td><td><p>".Length;
                        f = paginasColoridas.IndexOf("</p></td>", i);
                        buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                        c.Color = Convert.ToInt32(buffer);

                        try
                        {
                            i = paginasColoridas.IndexOf("Executivo-Tipo personalizado 6</p></td><td><p>") + "Executivo-Tipo personalizado 6</p></td><td><p>".Length;
                            f = paginasColoridas.IndexOf("</p></td>", i);
                            buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                            c.Color += Convert.ToInt32(buffer);
                        }
                        catch
                        {

                        }

                        c.Total = c.Mono + c.Color;
                    }
                    else
                        c.Total = c.Mono;

                    countersList.Add(c);
                }
                catch
                {

                }
                #endregion

                #region Carta
                try
                {
                    // The "Carta" rows are stored as CounterType.Letter.
                    i = paginasMonocromaticas.IndexOf("Carta-Papel comum</p></td><td><p>") + "Carta-Papel comum</p></td><td><p>".Length;
                    f = paginasMonocromaticas.IndexOf("</p></td>", i);
                    buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");

                    Counter c = new Counter();
                    c.Type = CounterType.Letter;
                    c.Mono = Convert.ToInt32(buffer);

                    try
                    {
                        i = paginasMonocromaticas.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                        f = paginasMonocromaticas.IndexOf("</p></td>", i);
                        buffer = paginasMonocromaticas.Substring(i, f - i).Replace(" ", "");
                        c.Mono += Convert.ToInt32(buffer);
                    }
                    catch
                    {

                    }

                    if (paginasColoridas != "")
                    {
                        i = paginasColoridas.IndexOf("Carta-Papel comum</p></td><td><p>") + "Carta-Papel comum</p></td><td><p>".Length;
                        f = paginasColoridas.IndexOf("</p></td>", i);
                        buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                        c.Color = Convert.ToInt32(buffer);

                        try
                        {
                            i = paginasColoridas.IndexOf("Carta-Tipo personalizado 6</p></td><td><p>") + "Carta-Tipo personalizado 6</p></td><td><p>".Length;
                            f = paginasColoridas.IndexOf("</p></td>", i);
                            buffer = paginasColoridas.Substring(i, f - i).Replace(" ", "");
                            c.Color += Convert.ToInt32(buffer);
                        }
                        catch
                        {

                        }

                        c.Total = c.Mono + c.Color;
                    }
                    else
                        c.Total = c.Mono;

                    countersList.Add(c);
                }
                catch
                {

                }
                #endregion
                #endregion

                #region Duplexs
                try
                {
                    // Duplex reads the whole page rather than the slice. Positions are found in a
                    // lowercased copy and then applied to the original html for the Substring.
                    i = html.ToLower().IndexOf("contagem folhas de m");
                    i = html.ToLower().IndexOf("ginas usadas", i);
                    // Sixteen is the length of "</p></td><td><p>", so i lands on the first
                    // character of the value cell.
                    i = html.ToLower().IndexOf("</p></td><td><p>", i) + 16;
                    f = html.ToLower().IndexOf("</p></td>", i);
                    int GinasUsadas = Convert.ToInt32(html.Substring(i, f - i).Replace(" ", ""));

                    // The search restarts from the top of the page, so the first "lados
                    // selecionados" anywhere in it is used.
                    i = html.ToLower().IndexOf("lados selecionados");
                    i = html.ToLower().IndexOf("</p></td><td><p>", i) + 16;
                    f = html.ToLower().IndexOf("</p></td>", i);
                    int LadosSelecionados = Convert.ToInt32(html.Substring(i, f - i).Replace(" ", ""));

                    // Example: 1500 sides and 1000 sheets give (1500 − 1000) × 2 = 1000. An equal
                    // or smaller side count throws, the catch below absorbs it, and no duplex
                    // counter is added.
                    if (LadosSelecionados > GinasUsadas)
                    {
                        Counter c = new Counter(CounterType.Duplexes);
                        c.Total = (LadosSelecionados - GinasUsadas) * 2;
                        countersList.Add(c);
                    }
                    else
                        throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
                catch
                {
                }
                #endregion

                #region Uso de scanner
                // Scanner counters are delegated to the shared static helper, which works on the
                // whole page with a base text and a sub-label and adds to the same list. The
                // "rede", "usb direta" and "local" calls all pass CounterType.ScanNetworkMode.
                string textoBase = "uso de digitaliza";
                LexmarkStatistics.getCounterInHtmlWhere(html, textoBase, "pia", CounterType.Scan, false, false, countersList);
                LexmarkStatistics.getCounterInHtmlWhere(html, textoBase, "fax", CounterType.ScanFaxMode, false, false, countersList);
                LexmarkStatistics.getCounterInHtmlWhere(html, textoBase, "rede", CounterType.ScanNetworkMode, false, false, countersList);
                LexmarkStatistics.getCounterInHtmlWhere(html, textoBase, "usb direta", CounterType.ScanNetworkMode, false, false, countersList);
                LexmarkStatistics.getCounterInHtmlWhere(html, textoBase, "local", CounterType.ScanNetworkMode, false, false, countersList);                
                #endregion
                return countersList;
        }
                            
        /// <summary>
        /// The method takes the first SELECT element and its selected OPTION, and matches the
        /// option text in lower case. The "&gt; 0" test works because the option tag always comes
        /// before the name. Unmatched text returns Unknown, and a page with no SELECT throws, since
        /// IndexOf rejects a start of −1.
        /// </summary>
        private Language GetLanguageHtmlParser(string html)
        {
            int i = html.IndexOf("<SELECT NAME=");
            int f = html.IndexOf("</SELECT>", i);
            string selectElement = html.Substring(i, f - i);

            i = selectElement.IndexOf("<OPTION SELECTED VALUE=");
            f = selectElement.IndexOf("</OPTION>", i);
            string selectedOption = selectElement.Substring(i, f - i);//<OPTION SELECTED VALUE="en_en">English

            if (selectedOption.ToLower().IndexOf("english") > 0)
                return Language.EN_EN;
            if (selectedOption.ToLower().IndexOf("español") > 0)
                return Language.ES_ES;
            if (selectedOption.ToLower().IndexOf("português") > 0)
                return Language.PT_BR;

            return Language.Unknown;
        }
        #endregion
        
    }
}
