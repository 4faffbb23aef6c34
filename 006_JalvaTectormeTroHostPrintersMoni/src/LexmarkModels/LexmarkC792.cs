/*
 * Collects page counters for this printer model from two sources: a total read over SNMP, and
 * figures parsed from the printer's device-statistics web page. The page is split into a mono
 * section and a colour section. One HtmlHelper is reused for every lookup by swapping its Content
 * to the section being read, so a label found in one section never picks up the other section's
 * number. Each counter is passed to Statistic.AddCounter for the device as soon as it is built.
 * When the page download fails, only the SNMP total is reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Model-specific statistics: counters are read here, and supplies are left wholly to
    /// LexmarkStatistics.
    /// </summary>
    public class LexmarkC792 : LexmarkStatistics
    {
        #region Constructors
        public LexmarkC792(Host.Business.PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }
        #endregion
        #region Methods
        public override void LoadCountersList()
        {
            Host.Business.Counters.Counter counter = new Host.Business.Counters.Counter(CounterType.Total);
            // The total is read through the inherited OIDGeneral and registered before any HTTP
            // work, so it is kept even when the web page cannot be fetched.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            PrintersMonitor.Business.HtmlHelper html = new HtmlHelper();
            // Every counter after this point depends on this download, which targets the resolved
            // IP address rather than a host name.
            if (html.Download("http://" + this._printerDevice.IpAddressResolved + "/cgi-bin/dynamic/printer/config/reports/devicestatistics.html", true))
            {
                // This lookup runs on the full downloaded page, before Content is narrowed to a
                // section further down. A duplex counter is produced only when the lookup succeeds
                // and both the SNMP total and the value read are positive.
                if (html.GetValueAtRigthOf("Folhas impressas") && counter.Total > 0 && html.ValueBuffer > 0)
                {
                    Host.Business.Counters.Counter countDuplexs = new Counter(CounterType.Duplexes);
                    // Example: SNMP total 1000 and a value of 800 read beside "Folhas impressas"
                    // give 2 × (1000 − 800) = 400.
                    countDuplexs.Total = 2 * (counter.Total - html.ValueBuffer);
                    Statistic.AddCounter(_printerDevice, countDuplexs);
                }

                string colorTemp;
                string monoTemp;
                monoTemp = "ladosmonocrom";
                colorTemp = "ladoscoloridosimpressos";

                // The mono section runs from its marker up to the colour marker. When the marker
                // is absent, monoTemp still holds the marker text itself and becomes the Content
                // searched below.
                if (html.Content.Contains(monoTemp))
                {
                    monoTemp = html.Content.Substring(html.Content.IndexOf(monoTemp));
                    if (monoTemp.Contains(colorTemp))
                    {
                        monoTemp = monoTemp.Remove(monoTemp.IndexOf(colorTemp)); 
                    }
                }
                // The colour section runs from its marker up to the next "ladosmonoc", so it stops
                // where a later mono block would begin.
                if (html.Content.Contains(colorTemp))
                {
                    colorTemp = html.Content.Substring(html.Content.IndexOf(colorTemp));
                    string proximo = "ladosmonoc";
                    if (colorTemp.Contains(proximo))
                    {
                        colorTemp = colorTemp.Remove(colorTemp.IndexOf(proximo));
                    }
                }

                // "total" is looked up once inside each section, and the print Total is their sum,
                // e.g. mono 300 + colour 700 = 1000.
                Host.Business.Counters.Counter outerPaperCounter = new Host.Business.Counters.Counter(CounterType.Print);
                html.Content = monoTemp;
                if (html.GetValueAtRigthOf("total"))
                    outerPaperCounter.Mono = html.ValueBuffer;
                html.Content = colorTemp;
                if (html.GetValueAtRigthOf("total"))
                    outerPaperCounter.Color = html.ValueBuffer;
                outerPaperCounter.Total = outerPaperCounter.Mono + outerPaperCounter.Color;
                Statistic.AddCounter(_printerDevice, outerPaperCounter);

                // A4 adds the plain, labels and custom-type-6 rows of each section. Only the first
                // row assigns; the others use +=, and a lookup that reports failure leaves the
                // running value unchanged.
                Host.Business.Counters.Counter counterA4 = new Host.Business.Counters.Counter(CounterType.A4);
                html.Content = monoTemp;
                if (html.GetValueAtRigthOf("A4-Papel Comum"))
                    counterA4.Mono = html.ValueBuffer;
                if (html.GetValueAtRigthOf("A4-Etiquetas"))
                    counterA4.Mono += html.ValueBuffer;
                if (html.GetValueAtRigthOf("a4-tipopersonalizado6"))
                    counterA4.Mono += html.ValueBuffer;

                html.Content = colorTemp;
                if (html.GetValueAtRigthOf("A4-Papel Comum"))
                    counterA4.Color = html.ValueBuffer;
                if (html.GetValueAtRigthOf("A4-Etiquetas"))
                    counterA4.Color += html.ValueBuffer;
                if (html.GetValueAtRigthOf("a4-tipopersonalizado6"))
                    counterA4.Color += html.ValueBuffer;
                counterA4.Total = counterA4.Mono + counterA4.Color;
                Statistic.AddCounter(_printerDevice, counterA4);

                // Letter uses the plain and labels rows only, and Folio (below) uses only the
                // plain row, with the same per-section sum.
                Host.Business.Counters.Counter counterLetter = new Host.Business.Counters.Counter(CounterType.Letter);
                html.Content = monoTemp;
                if (html.GetValueAtRigthOf("Carta-Papel Comum"))
                    counterLetter.Mono = html.ValueBuffer;
                if (html.GetValueAtRigthOf("Carta-Etiquetas"))
                    counterLetter.Mono += html.ValueBuffer;

                html.Content = colorTemp;
                if (html.GetValueAtRigthOf("Carta-Papel Comum"))
                    counterLetter.Color = html.ValueBuffer;
                if (html.GetValueAtRigthOf("Carta-Etiquetas"))
                    counterLetter.Color += html.ValueBuffer;
                counterLetter.Total = counterLetter.Mono + counterLetter.Color;

                Statistic.AddCounter(_printerDevice, counterLetter);

                Host.Business.Counters.Counter counterFolio = new Host.Business.Counters.Counter(CounterType.Folio);
                html.Content = monoTemp;
                if (html.GetValueAtRigthOf("Folio-Papel Comum"))
                    counterFolio.Mono = html.ValueBuffer;

                html.Content = colorTemp;
                if (html.GetValueAtRigthOf("Folio-Papel Comum"))
                    counterFolio.Color = html.ValueBuffer;
                counterFolio.Total = counterFolio.Mono + counterFolio.Color;

                Statistic.AddCounter(_printerDevice, counterFolio);
            }
        }
        /// <summary>
        /// Supplies need nothing model-specific and come entirely from the base implementation.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
        #endregion
    }
    
}
