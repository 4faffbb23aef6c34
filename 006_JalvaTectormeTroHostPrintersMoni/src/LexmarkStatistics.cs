/*
 * Chooses the Lexmark model class for a device and holds reads that the models share.
 * GetLexmarkInstance loads the model name, strips the maker word and maps the rest to a model
 * class, falling back to LexmarkDefaultModel. GetFirmwareVersion joins ten SNMP rows of component
 * name and version. DoAuth logs in over HTTP and fetches the device statistics page; the static
 * getCounterInHtmlWhere passes such a page to LexmarkDefaultModel's parser. The login request and
 * the page request must share one cookie container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Base for Lexmark devices. The factory picks the model class from the model name; the
    /// helpers below read the device statistics web page that many models parse.
    /// </summary>
    public abstract class LexmarkStatistics : Statistic
    {
        /// <summary>
        /// Language the device statistics page is written in; each parser reads one language.
        /// </summary>
        public enum Language
        {
            /// <summary>
            /// Unknown is the first member and has the value 0, so an unset Language is Unknown.
            /// </summary>
            Unknown,
            EN_EN,
            ES_ES,
            PT_BR
        }

        /// <summary>
        /// Page with the device statistics, reached after DoAuth logs in.
        /// </summary>
        private const string DeviceStatisticsPath = "/cgi-bin/dynamic/printer/config/reports/devicestatistics.html";

        /// <summary>
        /// LoadModelName takes the device by ref and must run before the switch, which reads
        /// printerDevice.Model; ToLower is called on that model directly, so it must not be null
        /// here.
        /// </summary>
        internal static LexmarkStatistics GetLexmarkInstance(PrinterDevice printerDevice)
        {
            LoadModelName(ref printerDevice);

            // Devices found under the "nucleus" and "laser" makers keep "Lexmark" in the model
            // text, so it is dropped before matching.
            string model = printerDevice.Model.ToLower().Replace("lexmark", string.Empty).Trim();

            // The match is exact. For example, "Lexmark MS610dn" becomes "ms610dn" and gets
            // LexmarkMS610dn. Inner spaces are kept, unlike in the Infotec factory, so "cs 410dn"
            // matches no case and falls to the default.
            switch (model)
            {
                case "c925": return new LexmarC925(printerDevice);
                case "2580": return new Lexmark2580(printerDevice);
                case "c2132": return new LexmarkC2132(printerDevice);
                case "c4150": return new LexmarkC4150(printerDevice);
                case "c544": return new LexmarkC544(printerDevice);
                case "c6160": return new LexmarkC6160(printerDevice);
                case "c734": return new LexmarkC734(printerDevice);
                case "c736": return new LexmarkC736(printerDevice);
                case "c792": return new LexmarkC792(printerDevice);
                case "c935": return new LexmarkC935(printerDevice);
                case "c950": return new LexmarkC950(printerDevice);
                case "cs410dn": return new LexmarkCS410dn(printerDevice);
                case "cs521dn": return new LexmarkCS521dn(printerDevice);
                case "cs720": return new LexmarkCS720(printerDevice);
                case "cs725": return new LexmarkCS725(printerDevice);
                case "cs921de": return new LexmarkCS921de(printerDevice);
                case "cs923de": return new LexmarkCS923de(printerDevice);
                case "cx421adn": return new LexmarkCX421adn(printerDevice);
                case "cx522ade": return new LexmarkCX522ade(printerDevice);
                case "cx625adn": return new LexmarkCX625adn(printerDevice);
                case "cx725": return new LexmarkCX725(printerDevice);
                case "cx820": return new LexmarkCX820(printerDevice);
                case "cx825": return new LexmarkCX825(printerDevice);
                case "e250dn": return new LexmarkE250DN(printerDevice);
                case "e352dn": return new LexmarkE352dn(printerDevice);
                case "e360dn": return new LexmarkE360dn(printerDevice);
                case "e460dn": return new lexmarkE460dn(printerDevice);
                case "m1145": return new LexmarkM1145(printerDevice);
                case "m5155": return new LexmarkM5155(printerDevice);
                case "m521dn": return new LexmarkM521dn(printerDevice);
                case "m5255": return new LexmarkM5255(printerDevice);
                case "m5270": return new LexmarkM5270(printerDevice);
                case "mb2442adwe": return new LexmarkMB2442adwe(printerDevice);
                case "ms415dn": return new LexmarkMS415dn(printerDevice);
                case "ms610dn": return new LexmarkMS610dn(printerDevice);
                case "ms621dn": return new LexmarkMS621dn(printerDevice);
                case "ms622de": return new LexmarkMS622de(printerDevice);
                case "ms812": return new LexmarkMS812(printerDevice);
                case "ms826de": return new LexmarkMS826de(printerDevice);
                case "mx421ade": return new LexmarkMX421ade(printerDevice);
                case "mx511de": return new LexmarkMX511de(printerDevice);
                case "mx522adhe": return new LexmarkMX522adhe(printerDevice);
                case "mx622adhe": return new LexmarkMX622adhe(printerDevice);
                case "mx711": return new LexmarkMX711(printerDevice);
                case "mx722adhe": return new LexmarkMX722adhe(printerDevice);
                case "mx910de": return new LexmarkMX910de(printerDevice);
                case "pro5500": return new LexmarkPro5500(printerDevice);
                // Both pro800 and pro900 map to the same class.
                case "pro800":
                case "pro900": return new LexmarkPro800Pro900(printerDevice);
                case "t464": return new LexmarkT464(printerDevice);
                case "t630": return new LexmarkT630(printerDevice);
                case "t640": return new LexmarkT640(printerDevice);
                case "t644": return new LexmarkT644(printerDevice);
                case "x364dn": return new LexmarkX364dn(printerDevice);
                case "x422": return new LexmarkX422(printerDevice);
                case "x463de": return new LexmarkX463DE(printerDevice);
                case "x464de": return new LexmarkX464de(printerDevice);
                case "x500": return new LexmarkX500(printerDevice);
                case "x543": return new LexmarkX543(printerDevice);
                case "x560n": return new LexmarkX560n(printerDevice);
                case "x642e": return new LexmarkX642e(printerDevice);
                case "x644e": return new LexmarkX644e(printerDevice);
                case "x656de": return new LexmarkX656de(printerDevice);
                case "x850": return new LexmarkX850(printerDevice);
                case "x850e": return new LexmarkX850e(printerDevice);
                case "x945e": return new LexmarkX945e(printerDevice);
                case "x950": return new LexmarkX950(printerDevice);
                case "xc4140": return new LexmarkXC4140(printerDevice);
                case "xc6152": return new LexmarkXC6152(printerDevice);
                case "xc8160": return new LexmarkXC8160(printerDevice);
                case "xc9235": return new LexmarkXC9235(printerDevice);
                case "xm1145": return new LexmarkXM1145(printerDevice);
                case "xm1246": return new LexmarkXM1246(printerDevice);
                case "xm3150": return new LexmarkXM3150(printerDevice);
                case "xm7355": return new LexmarkXM7355(printerDevice);
                case "xm9145": return new LexmarkXM9145(printerDevice);
                case "xm9165": return new LexmarkXM9165(printerDevice);
                // Any model not listed here, including an empty name, is read by
                // LexmarkDefaultModel.
                default: return new LexmarkDefaultModel(printerDevice);
            }
        }

        /// <summary>
        /// Joins the Lexmark firmware table (component name and version, rows 1 to 10) with "¬".
        /// Any failed read gives an empty string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            // Every one of the ten rows must read; any exception while reading any row discards
            // the rows already read and returns an empty string.
            try
            {
                string strVersion = "";
                for (int i = 1; i <= 10; i++)
                {
                    // Row i of the name column and row i of the version column describe the same
                    // component. Each row adds "name version¬", for example "Engine 2.3¬".
                    strVersion += SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1." + i.ToString(), _printerDevice).ToString() + " " +
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1." + i.ToString(), _printerDevice).ToString() + "¬";
                }
                // Drops only the trailing "¬". The loop always appends ten rows, so the string is
                // never empty at this point.
                return strVersion.Remove(strVersion.Length - 1, 1);
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Reads one counter from the device statistics page into the list; see
        /// LexmarkDefaultModel.GetCounterInHtmlWhere.
        /// </summary>
        public static void getCounterInHtmlWhere(string html, string subtitle, string counter, CounterType type, bool color, bool mono, List<Counter> countersList)
        {
            // The arguments are passed through unchanged; this only gives model classes a static
            // entry point to the shared parser.
            LexmarkDefaultModel.GetCounterInHtmlWhere(html, subtitle, counter, type, color, mono, countersList);
        }

        /// <summary>
        /// Logs in with the device password (HttpCredential) and returns the device statistics
        /// page. The login answer carries the session cookies that the page request sends back.
        /// </summary>
        protected string DoAuth(string ip)
        {
            // One container is shared by both requests, so the session cookies set by the login
            // answer are sent with the page request.
            CookieContainer cookies = new CookieContainer();

            // The password is escaped so that characters such as "&" or "=" cannot split the form
            // body; a null password is sent as empty.
            string body = "login_type=password_only&goto=%2Fcgi-bin%2Fdynamic%2Freports_and_information.html&accid=13&password=" + Uri.EscapeDataString(_printerDevice.HttpCredential.Password ?? "");
            byte[] data = Encoding.UTF8.GetBytes(body);

            HttpWebRequest login = (HttpWebRequest)WebRequest.Create("http://" + ip + "/cgi-bin/posttest/printer/login.html");
            login.Method = "POST";
            login.ContentType = "application/x-www-form-urlencoded";
            // ContentLength has to be set before GetRequestStream and must equal the number of
            // bytes written below.
            login.ContentLength = data.Length;
            login.CookieContainer = cookies;
            // The login answer is taken as is and not followed to a redirect target; the next
            // request goes straight to the statistics page.
            login.AllowAutoRedirect = false;
            using (Stream stream = login.GetRequestStream())
                stream.Write(data, 0, data.Length);
            // The response is closed at once because only its cookies are needed. An error status
            // throws WebException, which is not caught here and reaches the caller.
            login.GetResponse().Close();

            HttpWebRequest page = (HttpWebRequest)WebRequest.Create("http://" + ip + DeviceStatisticsPath);
            page.CookieContainer = cookies;
            // The page is read to the end as text, and both the response and the reader are
            // disposed after that.
            using (WebResponse response = page.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Only derived model classes call this constructor; callers get instances through
        /// GetLexmarkInstance.
        /// </summary>
        protected LexmarkStatistics()
        {
        }
    }
}
