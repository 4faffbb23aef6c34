/*
 * Lexmark T640 model, reported as mono and duplex-capable and without fax, scan or copy, that
 * reads its counters by scraping the device statistics HTML page. LoadCountersList fetches the
 * page with the device's HTTP credentials and a lexlang cookie. It replaces the counters with what
 * the Portuguese-label parser extracts: duplex sides, print, fax and copy totals with their
 * mono/color split, and the sections handed to CountersWebParser. When the first section cannot be
 * found, the generic LexmarkStatistics counters are used instead. Supplies come from the generic
 * reader, with remaining status from NpapHelper and maintenance kits relabelled as waste bins.
 */
using System.Collections.Generic;
using System;
using System.Net;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Lexmark T640
    /// </summary>
    public class LexmarkT640 : LexmarkStatistics
    {
        private string _urlDeviceStatistics;


        public LexmarkT640(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // Built once from the resolved address at construction; LoadCountersList requests this
            // page.
            _urlDeviceStatistics = @"http://" + printerDevice.IpAddressResolved + "/cgi-bin/dynamic/config/reports/devicestatistics.html";
        }

        /// <summary>
        /// The capability flags below are fixed for this model rather than queried from the device.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void LoadCountersList()
        {

            HttpInspector http = new HttpInspector(_urlDeviceStatistics, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);

            // The lexlang cookie is sent with the request. The parser below matches only
            // Portuguese labels, so the page must come back in that language.
            http.Cookies = new Cookie[] {
                new Cookie("lexlang", "16")
            };

            var html = http.RequestHTML();
            // The whole counter list is replaced by the parser's result, so counters not found on
            // the page are dropped rather than kept from an earlier read.
            _printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(html);

        }

        private List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            var countersList = new List<Counter>(); // Lista para armazenar as paginas processadas
            int startField = 0; // recebe o inicio do campo
            int endField; // recebe o ponto final do campo
            string field = string.Empty; // recebe o campo encontrado
            var valor = new Counter(); // Valor do campo em questão

            // Besides the sides count, this block leaves field holding the slice from the
            // side-count heading to the next closing table tag, and every later block searches
            // that slice.
            try // Contadores de Lados Selecionados
            {
                startField = html.IndexOf("Contagem lados de m");
                // If the heading is missing, startField is -1 and this IndexOf throws, sending
                // control to the catch fallback. A non-numeric value makes Convert throw the same
                // way.
                endField = html.ToLower().IndexOf("</table>", startField);
                field = html.Substring(startField, endField - startField);

                startField = field.IndexOf("Lados selecionados</p></td><td><p>") + "Lados selecionados</p></td><td><p>".Length;
                endField = field.IndexOf("</p></td>", startField);

                // Spaces are stripped, so a value shown as "1 234" converts as 1234.
                var sides = field.Substring(startField, endField - startField).Replace(" ", "");

                valor = new Counter(CounterType.DulexSide);
                valor.Total = Convert.ToInt32(sides);
                if (valor.Total > 0)
                    countersList.Add(valor);
            }
            catch // Caso não possua o campo, utiliza a leitura padrão da classe LexmarkStatistics
            {
                // Falls back to the generic counters and returns the device's list, which
                // LoadCountersList then assigns back to CountersList.
                base.LoadCountersList();
                return _printerDevice.CountersList;
            }

            try //Impressões Mono, Color e Total
            {
                startField = field.IndexOf("<b>Imprimir</b></p></td><td><p>");
                // Extends the slice 60 characters past the Total label so the total value itself
                // falls inside it.
                endField = field.IndexOf("Total</p></td><td><p>", startField) + 60;
                var printedColors = field.Substring(startField, endField - startField);

                // The offset adds the length of the full label, with one character standing in for
                // the accented letter. It lands just after the label as long as that letter is a
                // single character, and leftover ">" characters are stripped from the value.
                startField = printedColors.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length;
                endField = printedColors.IndexOf("</p></td>", startField);
                var copyMono = printedColors.Substring(startField, endField - startField).Replace(" ", "").Replace(">", "");

                startField = printedColors.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                endField = printedColors.IndexOf("</p></td>", startField);
                var copyTotal = printedColors.Substring(startField, endField - startField).Replace(" ", "");

                valor = new Counter(CounterType.Print);
                valor.Total = Convert.ToInt32(copyTotal);
                valor.Mono = Convert.ToInt32(copyMono);
                // Color is whatever the total holds beyond mono. For example, Total 5000 and Mono
                // 4200 give Color 800.
                valor.Color = valor.Total - valor.Mono;
                if (valor.Total > 0)
                    countersList.Add(valor);
            }
            catch { }
            // Each section's failure is swallowed, so a missing Fax or Copy block only omits that
            // counter and the later blocks still run.
            try // Fax
            {
                startField = field.IndexOf("<b>Fax</b></p></td><td><p>");
                endField = field.IndexOf("Total</p></td><td><p>", startField) + 60;
                var faxes = field.Substring(startField, endField - startField);

                startField = faxes.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                endField = faxes.IndexOf("</p></td>", startField);
                var faxMono = faxes.Substring(startField, endField - startField).Replace(" ", "").Replace(">", "");

                startField = faxes.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                endField = faxes.IndexOf("</p></td>", startField);
                var faxTotal = faxes.Substring(startField, endField - startField).Replace(" ", "");

                valor = new Counter(CounterType.Fax);
                valor.Total = Convert.ToInt32(faxTotal);
                valor.Mono = Convert.ToInt32(faxMono);
                valor.Color = valor.Total - valor.Mono;
                if (valor.Total > 0)
                    countersList.Add(valor);
            }
            catch { }
            try //Cópia
            {
                // Matches the tail of the section label, avoiding the accented letter before it.
                startField = field.IndexOf("pia</b></p></td><td><p>");
                endField = field.IndexOf("Total</p></td><td><p>", startField) + 60;
                var copies = field.Substring(startField, endField - startField);

                startField = copies.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                endField = copies.IndexOf("</p></td>", startField);
                var copiesMono = copies.Substring(startField, endField - startField).Replace(" ", "").Replace(">", "");

                startField = copies.IndexOf("Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                endField = copies.IndexOf("</p></td>", startField);
                var copiesTotal = copies.Substring(startField, endField - startField).Replace(" ", "");

                valor = new Counter(CounterType.Copy);
                valor.Total = Convert.ToInt32(copiesTotal);
                valor.Mono = Convert.ToInt32(copiesMono);
                valor.Color = valor.Total - valor.Mono;
                if (valor.Total > 0)
                    countersList.Add(valor);
            }
            catch { }
            string ticket = "";
            string ticketSide = "";
            try
            {
                // Slices from the printed-pages heading to the next "total", matched in lowercase.
                // If the heading is absent, the counters found so far are returned without calling
                // CountersWebParser.
                startField = field.ToLower().IndexOf("ticos impressos</b></p></td><td><p>");
                endField = field.ToLower().IndexOf("total", startField);
                ticket = field.Substring(startField, endField - startField);
                try
                {
                    // The colored-sides section is optional. If it is missing, ticketSide stays
                    // empty and parsing still goes ahead.
                    startField = field.ToLower().IndexOf("lados coloridos impressos</b></p></td><td><p>");
                    endField = field.ToLower().IndexOf("total", startField);
                    ticketSide = field.Substring(startField, endField - startField);
                }
                catch { }
            }
            catch
            {
                return countersList;
            }
            // Counters from CountersWebParser are appended after the ones built here.
            countersList.AddRange(new LexmarkWebParser.CountersWebParser().ParseCounters(ticket, ticketSide));

            return countersList;


        }

        public override void LoadSuppliesList()
        {

            base.LoadSuppliesList();

            NpapHelper npReader = new NpapHelper(_printerDevice.IpAddressResolved);
            List<int> statusRemain = npReader.GetAllSuppliesStatus();
                        

            // Remaining status is paired with supplies by index, so NpapHelper must report at
            // least as many entries as the list, in the same order.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
                _printerDevice.SuppliesList[i].StatusRemain = statusRemain[i];

            foreach (var item in _printerDevice.SuppliesList)
            {
                // Only entries whose lowercased description contains "maintenance kit" are
                // reclassified. Other maintenance-kit entries keep their type.
                if(item.Type == SupplyType.MaintenanceKit && item.Description.ToLower().Contains("maintenance kit"))
                {
                    item.Type = SupplyType.WasteBin;
                    item.ColorantValue = "NoApply";
                }
            }
        }
    }
}
