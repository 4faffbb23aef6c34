/*
 * Reads usage counters and adjusts supplies for one printer. LoadCountersList first tries to
 * download a JSON counters path and, if that works, hands the work to SamsungSCX5835FN with that
 * path. Otherwise it fetches the billing counters page, cuts out the block between the total
 * impressions and platen labels, and reads each counter at a fixed character offset after its
 * label, with scan counts taken through GetInHtml. After an SNMP general counter, each counter
 * goes to Statistic.AddCounter from its own try block. LoadSuppliesList marks non-toner supplies
 * as having no colorant.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    #region Imports

    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.DeviceDetector;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;
    using System.Net;

    #endregion

    internal class SamsungSCX6545x : SamsungStatistics
    {
        /// <summary>
        /// Address of the counters page, fixed at construction from the device's resolved IP
        /// address.
        /// </summary>
        private string _urlCounters;

        public SamsungSCX6545x(PrinterDevice pd)
        {
            this._printerDevice = pd;
            this._urlCounters = "http://" + pd.IpAddressResolved + "/Information/billing_counters.htm";
        }

        /// <summary>
        /// Any exception counts as unreachable. The whole response is downloaded and discarded just
        /// to prove the path exists, and the WebClient is disposed either way.
        /// </summary>
        private bool TestLink(string linkPath)
        {
            using (WebClient wb = new WebClient())
            {
                try
                {
                    wb.DownloadData("http://" + this._printerDevice.IpAddressResolved + linkPath);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The JSON path decides the route: only a successful download delegates, and any failure,
        /// including a timeout, falls through to the HTML page.
        /// </summary>
        public override void LoadCountersList()
        {
            string path = "/sws/app/information/counters/counters.json";
            if (this.TestLink(path))
            {
                // The delegate receives the same device object, so the counters it loads land on
                // this device.
                new SamsungSCX5835FN(this._printerDevice, path).LoadCountersList();
            }
            else
            {
                string htmlContador = string.Empty;
                try
                {
                    HttpInspector httpInspector = new HttpInspector(this._urlCounters);
                    htmlContador = httpInspector.RequestHTML();
                }
                catch (Exception ex)
                {
                    // Unlike the counter reads below, a failed page request leaves the method: a
                    // new Exception carries the original message and stack trace as text only, not
                    // as an inner exception.
                    throw new Exception("Falha ao buscar contadores: " + ex.Message + ex.StackTrace);
                }

                int nStartIndex = 0;
                int nEndIndex = 0;
                string htmlSplitted = string.Empty;
                Counter monoCounter;

                try
                {
                    // The working block runs from the total impressions label to 150 characters
                    // past the first platen after it, and every later label search is confined to
                    // it. If the slice cannot be taken, for instance when the page ends within 150
                    // characters of platen, the method returns before adding any counter, the SNMP
                    // one included.
                    nStartIndex = htmlContador.ToLower().IndexOf("total impressions");
                    nEndIndex = htmlContador.ToLower().IndexOf("platen", nStartIndex) + 150;
                    htmlSplitted = htmlContador.Substring(nStartIndex, nEndIndex - nStartIndex);
                }
                catch
                {
                    return;
                }

                //SNMP COUNTER
                monoCounter = new Counter();
                monoCounter = new Counter(CounterType.General);
                // This read is not inside a try, so an exception from it leaves the method before
                // any HTML counter is added.
                monoCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
                Statistic.AddCounter(this._printerDevice, monoCounter);

                // Copy counter
                try
                {
                    monoCounter = new Counter(CounterType.Copy);
                    // The offset is the label, six tabs, &nbsp;:</td>, six more tabs, the value
                    // cell tag, then 4 more: 24 + 6 + 7 + 5 + 6 + 22 + 4 = 74 characters from the
                    // label's start. A change in the page's whitespace shifts the value, so the
                    // conversion fails and this counter is silently left out.
                    nStartIndex = htmlSplitted.ToLower().IndexOf("black copied impressions") + "Black Copied Impressions\t\t\t\t\t\t&nbsp;:</td>\t\t\t\t\t\t<td class=\"valueFont\">".Length + 4;
                    nEndIndex = htmlSplitted.ToLower().IndexOf("</td>", nStartIndex);
                    // Total and Mono get the same value. Failures are swallowed with no trace, and
                    // counters are added even when zero.
                    monoCounter.Total = monoCounter.Mono = Convert.ToInt32(htmlSplitted.Substring(nStartIndex, nEndIndex - nStartIndex));
                    Statistic.AddCounter(this._printerDevice, monoCounter);
                }
                catch
                {
                }

                // Print counter
                try
                {
                    monoCounter = new Counter(CounterType.Print);
                    // Same layout as copy with a 25-character label: 25 + 46 + 4 = 75 characters
                    // to the value.
                    nStartIndex = htmlSplitted.ToLower().IndexOf("black printed impressions") + "Black Printed Impressions\t\t\t\t\t\t&nbsp;:</td>\t\t\t\t\t\t<td class=\"valueFont\">".Length + 4;
                    nEndIndex = htmlSplitted.ToLower().IndexOf("</td>", nStartIndex);
                    monoCounter.Total = monoCounter.Mono = Convert.ToInt32(htmlSplitted.Substring(nStartIndex, nEndIndex - nStartIndex));
                    Statistic.AddCounter(this._printerDevice, monoCounter);
                }
                catch
                {
                }

                // Fax Input counter
                try
                {
                    monoCounter = new Counter(CounterType.FAXINPUT);
                    // This literal holds only the markup of a script-written row, without the
                    // label; the added 21 completes the distance from the label's start to the
                    // value, and Trim clears spaces around the number.
                    nStartIndex = htmlSplitted.ToLower().IndexOf("fax images received") + "&nbsp;: </td>\");\t\t\t\t\t\t\tdocument.writeln( \"<td class=valueFont>".Length + 21;
                    nEndIndex = htmlSplitted.ToLower().IndexOf("</td>", nStartIndex);
                    monoCounter.Total = Convert.ToInt32(htmlSplitted.Substring(nStartIndex, nEndIndex - nStartIndex).Trim());
                    Statistic.AddCounter(this._printerDevice, monoCounter);
                }
                catch
                {
                }

                // Fax Output counter
                try
                {
                    monoCounter = new Counter(CounterType.FAXOUTPUT);
                    // This literal already includes the label and a trailing space, so its length
                    // alone reaches the value. The fax totals leave Mono unset.
                    nStartIndex = htmlSplitted.ToLower().IndexOf("analog fax images sent") + "Analog Fax Images Sent&nbsp;: </td>\");\t\t\t\t\t\t  \tdocument.writeln( \"<td class=valueFont> ".Length;
                    nEndIndex = htmlSplitted.ToLower().IndexOf("</td>", nStartIndex);
                    monoCounter.Total = Convert.ToInt32(htmlSplitted.Substring(nStartIndex, nEndIndex - nStartIndex).Trim());
                    Statistic.AddCounter(this._printerDevice, monoCounter);
                }
                catch
                {
                }

                // Scan counter
                try
                {
                    monoCounter = new Counter(CounterType.SCAN);
                    // GetInHtml returns 0 instead of throwing, so a missing ADF or platen figure
                    // only lowers the sum: 120 from the ADF and an unreadable platen give 120.
                    monoCounter.Total = this.GetInHtml(htmlSplitted, "adf scan page count");
                    monoCounter.Total += this.GetInHtml(htmlSplitted, "platen scan page count");
                    Statistic.AddCounter(this._printerDevice, monoCounter);
                }
                catch
                {
                }

                // Duplex counter
                try
                {
                    monoCounter = new Counter(CounterType.Duplex);
                    // 2 sided sheets is 14 characters: 14 + 46 + 4 = 64 characters to the value.
                    nStartIndex = htmlSplitted.ToLower().IndexOf("2 sided sheets") + "2 sided sheets\t\t\t\t\t\t&nbsp;:</td>\t\t\t\t\t\t<td class=\"valueFont\">".Length + 4;
                    nEndIndex = htmlSplitted.ToLower().IndexOf("</td>", nStartIndex);
                    htmlSplitted.Substring(nStartIndex, nEndIndex - nStartIndex).Trim();
                    monoCounter.Total = monoCounter.Mono = Convert.ToInt32(htmlSplitted.Substring(nStartIndex, nEndIndex - nStartIndex).Trim());
                    monoCounter.Mono = monoCounter.Total;
                    Statistic.AddCounter(this._printerDevice, monoCounter);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Converte string html em int
        /// </summary>
        private int GetInHtml(string html, string name)
        {
            // The tag is written lowercase and without spaces because it is matched against a
            // normalized copy of the text. For example, <td class='valueFont'>1520 pages becomes
            // <tdclass="valuefont">1520pages, and the digits between the tag and page give 1520.
            string tag = "<tdclass=\"valuefont\">";
            try
            {
                // Normalizing removes case, quote style, &nbsp; and all whitespace, so spacing
                // differences in the page do not move the match, unlike the fixed offsets used
                // elsewhere.
                html = html.ToLower().Replace("'", "\"").Replace("&nbsp;", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty);
                name = name.ToLower().Replace("'", "\"").Replace("\t", string.Empty).Replace(" ", string.Empty);
                // Cuts the text at the label, so the first tag found next belongs to this label; a
                // missing label makes Substring throw, and the catch returns 0.
                html = html.Substring(html.IndexOf(name));
                int nStartIndex = html.IndexOf(tag) + tag.Length;
                html = html.Substring(nStartIndex);
                // Everything from the first page after the value is dropped; if what remains is
                // not a plain integer, the result is 0, not an error.
                html = html.Remove(html.IndexOf("page"));
                int count = 0;
                if (int.TryParse(html, out count))
                {
                    return count;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// The base builds the supply list; every entry other than a toner cartridge then gets the
        /// colorant value NoApply.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                if (supply.Type != SupplyType.TonerCartridge)
                {
                    supply.ColorantValue = "NoApply";
                }
            }
        }
    }
}
