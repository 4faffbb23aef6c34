/*
 * Reads one total-pages counter, mono only, first over SNMP and, if the device still has no
 * counters, by scraping the printer's status web page. The web fallback strips whitespace and
 * non-breaking-space entities before cutting the number out between fixed text markers. Supplies
 * use the inherited LexmarkStatistics loading.
 */
using System;
using System.Net;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{

    internal class Lexmark2580 : LexmarkStatistics
    {
        public Lexmark2580(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            // The mono figure is set equal to the total, so every page counts as monochrome.
            Counter counter = new Counter(CounterType.PrintedAll);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.7.1.1.2.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // The web page is read only when the device's counter list is still empty after the
            // SNMP attempt.
            if (_printerDevice.CountersList.Count == 0)
            {
                WebClient client = new WebClient();
                string sResponse = null;
                try
                {
                    // Any download failure is swallowed, which leaves sResponse null; the next
                    // step turns that into an empty string, so no counter is added.
                    sResponse = client.DownloadString("http://" + _printerDevice.IpAddressResolved + "/cgi-bin/dynamic/status.html?port=1");
                }
                catch { }

                // After this removal, a page fragment like "...ginasimpresas: </td> <td>1234</td>"
                // becomes "...ginasimpresas:</td><td>1234</td>", which the marker search below
                // relies on.
                sResponse = RemoveChars(sResponse ?? string.Empty, "\n", "\r", " ", "\t", "&nbsp;");
                string textoinicial = "ginasimpresas:", textofinal = @"<td>", textofinal2 = "</td>";
                if (sResponse.Contains(textoinicial))
                {
                    sResponse = sResponse.Substring(sResponse.IndexOf(textoinicial));
                    if (sResponse.Contains(textofinal))
                    {
                        // Skips to just past the first "<td>" that follows the marker, so in the
                        // example above the text now starts with "1234</td>".
                        sResponse = sResponse.Substring(sResponse.IndexOf(textofinal) + textofinal.Length);
                        if (sResponse.Contains(textofinal2))
                        {
                            // Cuts at the first "</td>", leaving "1234"; a non-numeric value fails
                            // TryParse and no counter is added.
                            sResponse = sResponse.Remove(sResponse.IndexOf(textofinal2));
                            int resultado = 0;
                            if (int.TryParse(sResponse, out resultado))
                            {
                                counter = new Counter(CounterType.PrintedAll);
                                counter.Total = resultado;
                                counter.Mono = counter.Total;
                                Statistic.AddCounter(_printerDevice, counter);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes every listed substring in turn, replacing them one after another in argument
        /// order.
        /// </summary>
        private string RemoveChars(string s, params string[] c)
        {
            string paraRetornar = s;
            for (int i = 0; i < c.Length; i++)
            {
                paraRetornar = paraRetornar.Replace(c[i], string.Empty);
            }
            return paraRetornar;
        }

    }
}
