/*
 * Reads usage counters and adjusts supplies for one printer. LoadCountersList tries to download a
 * JSON counters path and delegates to SamsungSCX5835FN when that works. Otherwise it parses the
 * billing counters page: it cuts out the block from total impressions to just past platen, reads
 * each counter at a fixed offset after its label, and takes the scan counts through GetInHtml.
 * Each counter goes to Statistic.AddCounter, and afterwards Mono is cleared on every General
 * counter in the device's list. LoadSuppliesList turns drums into black developer units.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    #region Imports

    using JalvaTec.Core.Net.Protocols.SNMP;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.DeviceDetector;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;
    using System.Net;

    #endregion

    internal class SamsungSCX6x55 : SamsungStatistics
    {
        /// <summary>
        /// Counters page address, fixed at construction from the device's resolved IP address.
        /// </summary>
        private string _urlCounters;

        public SamsungSCX6x55(PrinterDevice pd)
        {
            this._printerDevice = pd;
            this._urlCounters = "http://" + pd.IpAddressResolved + "/Information/billing_counters.htm";
        }

        /// <summary>
        /// Any exception means unreachable. The full response is downloaded and thrown away only to
        /// prove the path answers, and the WebClient is disposed on both outcomes.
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

        public override void LoadCountersList()
        {
            string path = "/sws/app/information/counters/counters.json";
            // Only a successful JSON download delegates; every failure, including a timeout, falls
            // through to the HTML page parsing below.
            if (this.TestLink(path))
            {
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
                    // A failed page request is not swallowed: the new Exception carries the
                    // original message and stack trace as text, without the inner exception.
                    throw new Exception("Falha ao buscar contadores: " + ex.Message + ex.StackTrace);
                }

                int nStartIndex = 0;
                int nEndIndex = 0;
                string htmlSplitted = string.Empty;
                Counter monoCounter;

                try
                {
                    // The block spans from total impressions to 150 characters past the first
                    // platen after it, and later searches look only inside it. If it cannot be
                    // cut, for instance when fewer than 150 characters follow platen, the method
                    // returns before any counter is added, the SNMP one included.
                    nStartIndex = htmlContador.ToLower().IndexOf("total impressions");
                    nEndIndex = htmlContador.ToLower().IndexOf("platen", nStartIndex) + 150;
                    htmlSplitted = htmlContador.Substring(nStartIndex, nEndIndex - nStartIndex);
                }
                catch
                {
                    return;
                }

                //Counter SNMP
                monoCounter = new Counter();
                monoCounter = new Counter(CounterType.General);
                // Mono is filled from SNMP here, but the loop at the end of this branch sets it
                // back to zero for every General counter. This read sits outside any try, so an
                // SNMP exception leaves the method.
                monoCounter.Total = monoCounter.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
                Statistic.AddCounter(this._printerDevice, monoCounter);
                // Copy counter
                try
                {
                    monoCounter = new Counter(CounterType.Copy);
                    // The fixed offset assumes the exact tab and &nbsp; markup of the page, plus 4
                    // characters, from the label's start.
                    nStartIndex = htmlSplitted.ToLower().IndexOf("black copied impressions") + "Black Copied Impressions\t\t\t\t\t\t&nbsp;:</td>\t\t\t\t\t\t<td class=\"valueFont\">".Length + 4;
                    nEndIndex = htmlSplitted.ToLower().IndexOf("</td>", nStartIndex);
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
                    // With a 25-character label, the same layout gives 25 + 6 + 7 + 5 + 6 + 22 + 4
                    // = 75 characters from the label's start to the value.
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
                    // This literal covers only the markup of a script-written row, without the
                    // label; the extra 21 completes the distance from the label's start, and Trim
                    // clears spaces around the number.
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
                    // The literal includes the label and a trailing space, so its length alone
                    // reaches the value. Fax totals leave Mono unset.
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
                    // GetInHtml yields 0 rather than throwing, so an unreadable ADF or platen
                    // figure just drops out of the sum: 120 and an unreadable platen give 120.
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
                    // Any failure here is swallowed, and the counter is left out.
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
                // Runs only on the HTML branch, after every counter has been added, and clears
                // Mono on every General counter in the device's list, not just the one added
                // above; the JSON branch skips this step.
                foreach (Counter count in this._printerDevice.CountersList)
                {
                    if (count.Type == CounterType.General)
                    {
                        count.Mono = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Converte string html em int
        /// </summary>
        private int GetInHtml(string html, string name)
        {
            // Lowercase and space-free because it is matched against a normalized copy: <td
            // class='valueFont'>1520 pages becomes <tdclass="valuefont">1520pages, and the digits
            // before page give 1520.
            string tag = "<tdclass=\"valuefont\">";
            try
            {
                html = html.ToLower().Replace("'", "\"").Replace("&nbsp;", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Replace(" ", string.Empty);
                name = name.ToLower().Replace("'", "\"").Replace("\t", string.Empty).Replace(" ", string.Empty);
                // Cutting at the label makes the next tag found belong to it; a missing label
                // makes Substring throw, and the catch returns 0.
                html = html.Substring(html.IndexOf(name));
                int nStartIndex = html.IndexOf(tag) + tag.Length;
                html = html.Substring(nStartIndex);
                // Text from the first page after the value onward is dropped; anything other than
                // a plain integer left over yields 0.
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

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                // After the base load, each drum entry is reclassified as a developer unit with
                // colorant Black. Only the entries change; the list keeps the same items.
                if (supply.Type == SupplyType.Drum)
                {
                    supply.ColorantValue = "Black";
                    supply.Type = SupplyType.DeveloperUnit;
                }
            }
        }
    }
}
