/*
 * Fetches an HP device's internal usage page over HTTP in the constructor, using the device's
 * stored credentials. It parses the page with HtmlAgilityPack so callers can read numeric counters
 * by element id and detect the page language from keywords.
 */
using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.Business;
using System;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser
{
    public class HPCountersWebHelper
    {
        /// <summary>
        /// Set when "imprimir" appears anywhere after the first character; IndexOf &gt; 0 excludes
        /// a match at position 0.
        /// </summary>
        public bool UsePtBrHtml;
        public string html;
        HtmlAgilityPack.HtmlDocument resultat = new HtmlAgilityPack.HtmlDocument();

        public HPCountersWebHelper(PrinterDevice printerDevice)
        {
            // The constructor performs the network request itself, and it dereferences
            // HttpCredential, so the device must have one set.
            var inspector = new HttpInspector(string.Format("http://{0}/hp/device/InternalPages/Index?id=UsagePage", printerDevice.IpAddressResolved), printerDevice.HttpCredential.UserName, printerDevice.HttpCredential.Password);
            html = inspector.RequestHTML();
            if (html.ToLower().IndexOf("imprimir") > 0)
            {
                UsePtBrHtml = true;
            }
            resultat.LoadHtml(html);
        }

        //gets the counter value by element id, e.g. T010215
        public int GetCounterValue(string id)
        {
            int s = 0;
            try
            {
                // A missing element or non-numeric text falls into the catch and returns 0;
                // decimals are truncated, so "1234.9" gives 1234.
                s = (int)Convert.ToDouble(resultat.GetElementbyId(id).InnerText, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch { }
            return s;
        }

        public Int32 LanguageIndex()
        {
            // The checks run in order and the first hit wins. A page containing "print" anywhere
            // returns 2 before the German, French or Italian checks run. When no keyword is found,
            // the result is 1.
            if (html.ToLower().IndexOf("imprimir") > 0)
            {
                return 1;
            }
            else if (html.ToLower().IndexOf("print") > 0)
            {
                return 2;
            }
            else if (html.ToLower().IndexOf("drucken") > 0)
            {
                return 3;
            }
            else if (html.ToLower().IndexOf("imprimer") > 0)
            {
                return 4;
            }
            else if (html.ToLower().IndexOf("stampa") > 0)
            {
                return 5;
            }
            return 1;
        }
    }
}
