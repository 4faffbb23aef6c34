/*
 * Loads usage counters for a model that exposes them through its HTTPS web interface as well as
 * SNMP. CanonMaxifyEngine first records an SNMP total, then asks CanonMaxifyWebHelper for an XML
 * usage report and turns each known section of it into counters. The helper logs in by posting a
 * SHA-256 hash of the device's HTTP password, scrapes a session id (SBID) and a cookie from the
 * reply, and posts both back to fetch the report. Any failure inside the helper yields an empty
 * string, which the engine turns into an exception.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Xml;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.IO;
using System.Text;
using System.Net.Sockets;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonMaxifyEngine : CanonStatistics
    {
        /// <summary>
        /// This document is reused between calls; each LoadXml replaces its previous contents.
        /// </summary>
        private XmlDocument _xmlDoc;
        private CanonMaxifyWebHelper _webHelper;

        public CanonMaxifyEngine(PrinterDevice pd)
        {
            _printerDevice = pd;
            _xmlDoc = new XmlDocument();
            // With no resolver, the parser fetches no external DTDs or entities referenced by the
            // reply.
            _xmlDoc.XmlResolver = null;
            _webHelper = new CanonMaxifyWebHelper(_printerDevice);
        }

        public override void LoadCountersList()
        {
            // This total is passed to Statistic.AddCounter before the web request, so that has
            // already happened when the XML fetch below fails and throws.
            Counter c = new Counter(CounterType.PrintsTotal);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            c.Color = 0;
            c.Mono = 0;
            Statistic.AddCounter(_printerDevice, c);

            string xmlCounters = _webHelper.GetMaxfyCountersXml();

            try
            {
                // An empty string from the helper makes LoadXml throw, and the catch rethrows it
                // as "Response xml is null". Any other parse failure becomes a generic exception.
                _xmlDoc.LoadXml(xmlCounters);
            }
            catch (Exception)
            {
                if (string.IsNullOrEmpty(xmlCounters))
                {
                    throw new Exception("Response xml is null");
                }
                else
                {
                    throw new Exception("Not expected exception in load xml");
                }
            }

            // Each section is matched by absolute path, so zero matches add no counter and each
            // repeated section adds its own counter. A missing child element makes
            // SelectSingleNode return null and the InnerText access throw. Non-numeric text makes
            // Convert.ToInt32 throw FormatException, and neither error is caught here.
            foreach (XmlNode device in _xmlDoc.SelectNodes("/response/OTHER_FUNC_PRINT_COUNT"))
            {
                c = new Counter(CounterType.MonoAndColorPrints);
                c.Total = Convert.ToInt32(device.SelectSingleNode("OTHER_TOTAL").InnerText);
                c.Mono = Convert.ToInt32(device.SelectSingleNode("OTHER_MONO").InnerText);
                c.Color = Convert.ToInt32(device.SelectSingleNode("OTHER_COLOR").InnerText);

                Statistic.AddCounter(_printerDevice, c);
            }

            foreach (XmlNode device in _xmlDoc.SelectNodes("/response/COPY_PRINT_COUNT"))
            {
                c = new Counter(CounterType.MonoAndColorCopies);
                c.Total = Convert.ToInt32(device.SelectSingleNode("COPY_TOTAL").InnerText);
                c.Mono = Convert.ToInt32(device.SelectSingleNode("COPY_MONO").InnerText);
                c.Color = Convert.ToInt32(device.SelectSingleNode("COPY_COLOR").InnerText);

                Statistic.AddCounter(_printerDevice, c);
            }

            foreach (XmlNode device in _xmlDoc.SelectNodes("/response/FAX_PRINT_COUNT"))
            {
                c = new Counter(CounterType.MonoAndColorFaxesPrintedCounter);
                c.Total = Convert.ToInt32(device.SelectSingleNode("FAX_PRINT_TOTAL").InnerText);
                c.Mono = Convert.ToInt32(device.SelectSingleNode("FAX_MONO").InnerText);
                c.Color = Convert.ToInt32(device.SelectSingleNode("FAX_COLOR").InnerText);

                Statistic.AddCounter(_printerDevice, c);
            }

            // This one section yields two counters, the duplex and simplex totals, each with Total
            // only.
            foreach (XmlNode device in _xmlDoc.SelectNodes("/response/PRODUCT_PRINT_COUNT"))
            {
                c = new Counter(CounterType.ProductAndDuplexPrints);
                c.Total = Convert.ToInt32(device.SelectSingleNode("PRODUCT_DUP").InnerText);

                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ProductAndSimplexPrints);
                c.Total = Convert.ToInt32(device.SelectSingleNode("PRODUCT_SIMP").InnerText);

                Statistic.AddCounter(_printerDevice, c);
            }

            foreach (XmlNode device in _xmlDoc.SelectNodes("/response/FAX_TRANS_COUNT"))
            {
                c = new Counter(CounterType.MonoAndColorPrintedFaxTransmissionReport);
                c.Total = Convert.ToInt32(device.SelectSingleNode("FAXTRANS_PRINT_TOTAL").InnerText);
                c.Mono = Convert.ToInt32(device.SelectSingleNode("FAXTRANS_MONO").InnerText);
                c.Color = Convert.ToInt32(device.SelectSingleNode("FAXTRANS_COLOR").InnerText);

                Statistic.AddCounter(_printerDevice, c);
            }

            // Scan totals are split into three counters: flatbed, ADF simplex and ADF duplex.
            foreach (XmlNode device in _xmlDoc.SelectNodes("/response/SCAN_COUNT"))
            {
                c = new Counter(CounterType.ScansFlatbed);
                c.Total = Convert.ToInt32(device.SelectSingleNode("SCAN_FLATBED").InnerText);

                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScansAdfSimplex);
                c.Total = Convert.ToInt32(device.SelectSingleNode("SCAN_ADF_SIMP").InnerText);

                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScansAdfDuplex);
                c.Total = Convert.ToInt32(device.SelectSingleNode("SCAN_ADF_DUP").InnerText);

                Statistic.AddCounter(_printerDevice, c);
            }
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // Firmware still comes over SNMP, not from the web interface, and errors propagate.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
        }
    }

    /// <summary>
    /// Performs the two HTTPS posts that log in and then fetch the usage report XML for one device.
    /// </summary>
    public class CanonMaxifyWebHelper
    {
        private static JalvaTec.tormeTro.Host.Business.Tracer.TraceHelper _trace;
        private PrinterDevice _printerDevice;

        public CanonMaxifyWebHelper(PrinterDevice PrinterDevice)
        {
            _printerDevice = PrinterDevice;
            _trace = new JalvaTec.tormeTro.Host.Business.Tracer.TraceHelper("Monitoration", _printerDevice.AddressName);
        }

        /// <summary>
        /// Returns the report body. If any step fails (network, a login reply without SBID, a
        /// missing cookie, a null password), it traces the exception and returns an empty string
        /// instead.
        /// </summary>
        public string GetMaxfyCountersXml()
        {
            _trace.Write("CanonMaxifyWebHelper");
            _trace.Write("IP: " + _printerDevice.IpAddressResolved);

            try
            {
                //Requisicao primeira para obter o SBID
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://" + _printerDevice.IpAddressResolved + "/rui/sendpw.cgi");
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.Headers.Add("Cache-Control", "no-cache");

                // The password is sent only as its lowercase hex SHA-256 digest in the NAMAE
                // field.
                var hash = GenerateHashSha256(_printerDevice.HttpCredential.Password);

                string postData1 = "NAMAE=" + hash + "&IDTYPE=2";
                var data1 = Encoding.UTF8.GetBytes(postData1);
                request.ContentLength = data1.Length;

                request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateCertificate);

                using (var stream1 = request.GetRequestStream())
                {
                    stream1.Write(data1, 0, data1.Length);
                    stream1.Close();
                }
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                var responseString = string.Empty;

                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    responseString = streamReader.ReadToEnd();
                }

                // The SBID is taken from its last occurrence in the login reply. Without it the
                // second request cannot be built, so the exception thrown here is caught below.
                int sbidValueIndex = responseString.LastIndexOf("SBID");
                if (sbidValueIndex == -1) throw new Exception("SBID não encontrado");

                string sbidStringValue = responseString.Substring(sbidValueIndex);

                // The +7 skips "value=" and the opening quote, and the -1 stops before the quote
                // that precedes the first ">". Example: for SBID" value="ab"> the start is 6+7=13
                // and the end is 16-1=15, giving Substring(13, 2) = "ab".
                var sbidsubvaluepos1 = sbidStringValue.IndexOf("value=") + 7;
                var valuesubvaluepos2 = sbidStringValue.IndexOf(">") - 1;

                var sbidvalue = sbidStringValue.Substring(sbidsubvaluepos1, valuesubvaluepos2 - sbidsubvaluepos1);

                var cookies = response.Headers.GetValues("Set-Cookie");

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new Exception("Error in PrinterSettings.AddPrinter: " + responseString);
                }

                // Requisicao para obter XML com informacoes de uso

                request = (HttpWebRequest)WebRequest.Create("https://" + _printerDevice.IpAddressResolved + "/rui/ut_get_use_record.cgi");
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.Headers.Add("Cache-Control", "no-cache");

                request.CookieContainer = new CookieContainer();
                // Only the value of the first Set-Cookie header is kept, and it is resent under
                // the name SCID, scoped to /rui on the device address. Example: "abc=xyz; path=/"
                // splits on "=" to "xyz; path", which is cut at ";" to give "xyz". A value without
                // ";" makes Substring throw.
                Cookie cookie = new Cookie("SCID", cookies[0].Split('=')[1].Substring(0, cookies[0].Split('=')[1].IndexOf(";")), "/rui", _printerDevice.IpAddressResolved);
                request.CookieContainer.Add(cookie);
                Cookie cookie1 = new Cookie("transit_param", "", "/rui", _printerDevice.IpAddressResolved);
                request.CookieContainer.Add(cookie1);
                
                // The second post presents the scraped SBID together with the cookie container.
                // Its body is the XML that the engine parses.
                postData1 = "SBID=" + sbidvalue;
                data1 = Encoding.UTF8.GetBytes(postData1);
                request.ContentLength = data1.Length;

                request.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateCertificate);

                using (var stream1 = request.GetRequestStream())
                {
                    stream1.Write(data1, 0, data1.Length);
                    stream1.Close();
                }
                response = (HttpWebResponse)request.GetResponse();
                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    responseString = streamReader.ReadToEnd();
                }

                return responseString;
            }
            catch (Exception ex)
            {
                _trace.Write(ex.ToString());
                return string.Empty;
            }
        }

        private static bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return true;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the text and formats each digest byte as two lowercase hex
        /// digits, giving a 64-character string; a byte 0x0A becomes "0a". A null text makes
        /// GetBytes throw ArgumentNullException.
        /// </summary>
        public static string GenerateHashSha256(string text)
        {
            byte[] message = Encoding.UTF8.GetBytes(text);
            Array result;
            string hashString = string.Empty;

            System.Security.Cryptography.SHA256Managed sha = new System.Security.Cryptography.SHA256Managed();

            result = sha.ComputeHash(message);

            foreach(var item in result)
            {
                hashString += string.Format("{0:x2}", item);
            }
            return hashString;
        }
    }
}
