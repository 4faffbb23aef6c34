/*
 * Reads page counters for the Lexmark X422 from its device statistics web page, whose labels are
 * in Portuguese, and falls back to SNMP. LoadCountersList fetches the page with the device's HTTP
 * credentials and stores the parsed list in CountersList. Any exception during the request or the
 * parse sends it to GetCounterDefault instead. The HTML parser builds its own list. If it cannot
 * read the leading total, it hands the work to base.LoadCountersList and returns the device's
 * list. Supplies are left to the base class.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkX422 : LexmarkStatistics
    {
        private string _urlGeneralSettings;
        private string _urlDeviceStatistics;

        public LexmarkX422(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            // Both URLs are fixed at construction from IpAddressResolved, so an address change
            // made later is not seen by this instance.
            _urlGeneralSettings =
                "http://" + _printerDevice.IpAddressResolved + "/cgi-bin/dynamic/config/gen/general.html";

            _urlDeviceStatistics =
                "http://" + _printerDevice.IpAddressResolved +
                "/cgi-bin/dynamic/config/reports/devicestatistics.html";
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
        public override void LoadCountersList()
        {
            // The inspector is built outside the try, so a failure here, such as a null
            // HttpCredential, reaches the caller and skips the SNMP fallback.
            HttpInspector webInspector = new HttpInspector(_urlDeviceStatistics,
                                                           _printerDevice.HttpCredential.UserName,
                                                           _printerDevice.HttpCredential.Password);

            try
            {
                string html =   webInspector.RequestHTML();
                // The returned list replaces the device's CountersList as a whole.
                _printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(html);
            }
            catch
            {
                // Any failure in the request or the parsing ends here, so the page and SNMP
                // sources are never mixed in one run.
                _printerDevice.CountersList = GetCounterDefault();
            }
        }
        /// <summary>
        /// SNMP fallback. Counters are registered through Statistic.AddCounter, and the device's
        /// CountersList holding them is returned.
        /// </summary>
        private List<Counter> GetCounterDefault()
        {
            var listCounters = new List<Counter>();
            var counter = new Counter(CounterType.FeedCount);
      
            // OIDGeneral comes from the base class. The total is registered even when it is zero
            // or negative.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // The three alternative OIDs are only tried when the general OID did not answer above zero;
            // the first id that gives a positive value stops the loop.
            if (counter.Total <= 0)
            {
                for (int id = 1; id <= 3; id++)
                {
                    // For id 1 this builds ".1.3.6.1.4.1.641.2.1.5.1.0". Each attempt registers
                    // the same counter object again with its new total.
                    string oid = string.Format(".1.3.6.1.4.1.641.2.1.5.{0}.0", id);

                    counter.Total = SnmpHelper.GetResponseInt32(oid, _printerDevice);
                    Statistic.AddCounter(_printerDevice, counter);

                    if (counter.Total > 0)
                    {
                        break;
                    }
                }
            }

            // On colour devices Mono is left unset, because this source gives no colour split.
            if (!_printerDevice.IsColor)
            {
                counter.Mono = counter.Total;
            }

            // The photocopier and fax counters are registered only when their OID returns a
            // positive value.
            counter = new Counter(CounterType.PhotocopierImpressions);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.4.7", _printerDevice);

            if (counter.Total > 0)
            {
                if (!_printerDevice.IsColor)
                {
                    counter.Mono = counter.Total;
                }

                Statistic.AddCounter(_printerDevice, counter);
            }


            counter = new Counter(CounterType.FaxImpressions);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.2.1.5.5.0", _printerDevice);

            if (counter.Total > 0)
            {
                if (!_printerDevice.IsColor)
                {
                    counter.Mono = counter.Total;
                }

                Statistic.AddCounter(_printerDevice, counter);
            }

            return _printerDevice.CountersList;
        }

        private List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            List<Counter> listCounter = new List<Counter>();

            Int32 indexBegin = 0;
            Int32 indexEnd = 0;
            String segment = String.Empty;

            Counter counter = new Counter();

            try
            {
                // The segment runs from the statistics heading to the printed-jobs heading. If
                // either marker is missing, IndexOf gives -1, Substring throws, and the catch
                // below takes over.
                indexBegin = html.IndexOf("Estatsticas dispositivo");
                indexEnd = html.IndexOf("Trabalhos impressos", indexBegin);

                segment = html.Substring(indexBegin, indexEnd - indexBegin);

                // The token already contains the "=", so a cell holding "= 12 345" yields "12345"
                // once the spaces are removed, which becomes 12345.
                string tagToken = "Total</P></TD><TD><P>=";
                indexBegin = segment.IndexOf(tagToken) + tagToken.Length;
                indexEnd = segment.IndexOf("</P></TR>", indexBegin);

                String counterInString4 = segment.Substring(indexBegin, indexEnd - indexBegin).Replace(" ", "");

                counter.Type = CounterType.FeedCount;
                counter.Total = Convert.ToInt32(counterInString4);

                listCounter.Add(counter);
            }
            catch
            {
                // The base method loads counters onto the device, and that list is returned. The
                // caller then assigns it back to CountersList.
                base.LoadCountersList();
                return _printerDevice.CountersList;
            }

            try
            {
                // The start is the "Impress" match plus the length of the full label markup.
                // Leading spaces are not stripped here, and Convert.ToInt32 accepts surrounding
                // whitespace. Each optional counter has its own try, so a failure drops only that
                // counter.
                indexBegin = segment.IndexOf("Impress") + "Impressao</P></TD><TD><P>=".Length;
                indexEnd = segment.IndexOf("</P></TR>", indexBegin);

                String counterInString1 = segment.Substring(indexBegin, indexEnd - indexBegin);

                counter = new Counter();
                counter.Type = CounterType.PrintPage;
                counter.Total = Convert.ToInt32(counterInString1);
                counter.Mono = counter.Total;

                listCounter.Add(counter);
            }
            catch
            { }

            try
            {
                indexBegin = segment.IndexOf("Fax</P></TD><TD><P>=") + "Fax</P></TD><TD><P>= ".Length;
                indexEnd = segment.IndexOf("</P></TR>", indexBegin);

                String counterInString2 = segment.Substring(indexBegin, indexEnd - indexBegin);

                // The sent-fax value is searched in the whole page, not in the segment. Both
                // substrings are taken before anything is added. If the second conversion fails,
                // only FaxImpressions has been added.
                indexBegin = html.IndexOf("Enviadas</P></TD><TD><P>=") + "Enviadas</P></TD><TD><P>= ".Length;
                indexEnd = html.IndexOf("</P></TR>", indexBegin);

                String counterInString5 = html.Substring(indexBegin, indexEnd - indexBegin);

                counter = new Counter();
                counter.Type = CounterType.FaxImpressions;
                counter.Total = Convert.ToInt32(counterInString2);
                counter.Mono = counter.Total;
                listCounter.Add(counter);

                Counter counterFaxPrint = new Counter();
                counterFaxPrint.Type = CounterType.FaxImagesReading;
                counterFaxPrint.Total = Convert.ToInt32(counterInString5);
                counterFaxPrint.Mono = counterFaxPrint.Total;
                listCounter.Add(counterFaxPrint);
            }
            catch
            { }

            try
            {
                indexBegin = segment.IndexOf("Cpia</P></TD><TD><P>=") + "Copia</P></TD><TD><P>=".Length;
                indexEnd = segment.IndexOf("</P></TR>", indexBegin);

                String counterInString3 = segment.Substring(indexBegin, indexEnd - indexBegin);

                counter = new Counter();
                counter.Type = CounterType.PhotocopierImpressions;
                counter.Total = Convert.ToInt32(counterInString3);
                counter.Mono = counter.Total;
                listCounter.Add(counter);
            }
            catch
            { }

            // These scanner-usage lookups run outside any try and read the whole page. Three
            // different labels all feed Fac_Usb.
            string memberOfString = "uso do digitalizador";

            getCounterInHtmlWhere(html, memberOfString, "pia", CounterType.Fac_Copied, false, false, listCounter);
            getCounterInHtmlWhere(html, memberOfString, "fax", CounterType.Fac_Fax, false, false, listCounter);
            getCounterInHtmlWhere(html, memberOfString, "rede", CounterType.Fac_Usb, false, false, listCounter);
            getCounterInHtmlWhere(html, memberOfString, "usb direta", CounterType.Fac_Usb, false, false, listCounter);
            getCounterInHtmlWhere(html, memberOfString, "local", CounterType.Fac_Usb, false, false, listCounter);

            return listCounter;
        }
    }
}
