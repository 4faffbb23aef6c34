/*
 * Collects counters for this model by scraping its Portuguese device statistics HTML page.
 * LoadCountersList first tries a password login made of hand-built HTTP requests over a raw TCP
 * socket (DoAuth, then SendPacket). If anything in that path throws, it fetches the statistics
 * page directly through HttpInspector with the device's credentials. The page text goes to
 * GetCountersListHtmlParserInPortuguese, which cuts out values with IndexOf and Substring around
 * literal labels; the print section is required, while the fax, electronic, job, duplex and CPE
 * sections are each optional. The resulting list replaces the device's CountersList, and supplies
 * come from the base class unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.HttpInspectors;
using System.Net.Sockets;
using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels.LexmarkWebParser;
using System.Net;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkC734 : LexmarkStatistics
    {
        /// <summary>
        /// Starts as the login page URL built from the resolved IP, and is overwritten with the
        /// direct statistics page URL when the login path fails.
        /// </summary>
        private string _urlDeviceStatistics;
        
        public LexmarkC734(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _urlDeviceStatistics = @"http://" + printerDevice.IpAddressResolved + "/cgi-bin/dynamic/printer/login.html?login_type=password_only&accid=13&goto=%2Fcgi%2Dbin%2Fdynamic%2Freports_and_information.html";
                                  
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        /// <summary>
        /// Any exception from DoAuth, whether a connection failure, a missing cookie or a parse
        /// error, sends control to the direct HttpInspector request, so the parser always receives
        /// some HTML or throws from the fallback request.
        /// </summary>
        public override void LoadCountersList()
        {
   
            string html = "";
            try
            {
                html = DoAuth(_printerDevice.IpAddressResolved);
            }
            catch (Exception )
            {
                _urlDeviceStatistics = @"http://" + _printerDevice.IpAddressResolved + "/cgi-bin/dynamic/printer/config/reports/devicestatistics.html";
                HttpInspector ht = new HttpInspector(_urlDeviceStatistics, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
                html = ht.RequestHTML();
            }

            // The returned list replaces CountersList wholesale; when the parser fell back to the
            // base class it returns that same CountersList, so the assignment keeps it.
            _printerDevice.CountersList = GetCountersListHtmlParserInPortuguese(html);
        }

        /// <summary>
        /// Works purely on literal Portuguese labels and table markup. An exception anywhere in the
        /// first block (print and page counters) abandons parsing and defers to the base class,
        /// while each later block has its own catch, so a missing section only drops that counter.
        /// </summary>
        private List<Counter> GetCountersListHtmlParserInPortuguese(string html)
        {
            List<Counter> countersList = new List<Counter>();
            int inicio = 0, fim = 0;
            string device = string.Empty;

            try
            {
                // If the label is absent IndexOf returns -1, and the following IndexOf with a
                // start of -1 throws, which lands in the catch and the base-class fallback. A null
                // html throws there as well.
                inicio = html.IndexOf(@"ontagem lados de");
                fim = html.IndexOf(@"</TABLE>",inicio);
                device = html.Substring(inicio, fim - inicio);           

                // Count the number of printed pages. The counters is obtained through the device statistics
                inicio = device.IndexOf(@"<b>Imprimir</b></p></td><td><p>");
                // The 60 extra characters extend the slice past the Total label so that the total
                // value and its closing tag fall inside it; if that runs past the end of device,
                // Substring throws.
                fim = device.IndexOf(@"Total</p></td><td><p>",inicio) + 60;
                string print = device.Substring(inicio, fim - inicio);
                inicio = print.IndexOf("Monocrom") + "Monocromatica</p></td><td><p>".Length;
                fim = print.IndexOf(@"</p></td>", inicio);
                // Spaces and '>' are stripped so only digits reach Convert.ToInt32; any other
                // leftover text makes the conversion throw.
                string printMono = print.Substring(inicio, fim - inicio).Replace(" ","").Replace(">","");
                inicio = print.IndexOf(@"Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                fim = print.IndexOf(@"</p></td>", inicio);
                string printTotal = print.Substring(inicio, fim - inicio).Replace(" ", "");

                Counter c = new Counter(CounterType.JobCounter);
                c.Mono = Convert.ToInt32(printMono);
                c.Total = Convert.ToInt32(printTotal);

                // Color is derived only when Mono is positive, for example total 1500 and mono
                // 1200 give color 300; with mono 0 Color is left unset.
                if( c.Mono > 0 )
                    c.Color = c.Total - c.Mono;

                // The job counter is added only when its total is positive, but the SNMP page
                // counter below is added unconditionally once this block gets that far.
                if (c.Total > 0)
                    countersList.Add(c);

                c = new Counter(CounterType.PageCounter);
                c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
                countersList.Add(c);
            }
            catch
            {
                base.LoadCountersList();
                return _printerDevice.CountersList;
            }

            try
            {
                // Count the number of FAX pages. The counters is obtained through the device statistics
                inicio = device.IndexOf(@"<b>Fax</b></p></td><td><p>");
                fim = device.IndexOf(@"Total</p></td><td><p>",inicio) + 60;
                string fax = device.Substring(inicio, fim - inicio);
                // Same slicing as the print block; the fax counter records Total and Mono only,
                // with no Color.
                inicio = fax.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length + 1;
                fim = fax.IndexOf(@"</p></td>", inicio);
                string faxMono = fax.Substring(inicio, fim - inicio).Replace(" ", "").Replace(">", "");
                inicio = fax.IndexOf(@"Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                fim = fax.IndexOf(@"</p></td>", inicio);
                string faxTotal = fax.Substring(inicio, fim - inicio).Replace(" ", "");

                // Built with the parameterless constructor and the type assigned afterwards,
                // unlike the other counters.
                Counter c = new Counter();
                c.Type = CounterType.PhysicalFax;
                c.Total = Convert.ToInt32(faxTotal);
                c.Mono = Convert.ToInt32(faxMono);

                if (c.Total > 0)
                    countersList.Add(c);
            }
            catch
            {
            }

            try
            {
                // Count the number of ELECTRONIC pages. The counters is obtained through the device statistics
                inicio = device.IndexOf(@"pia</b></p></td><td><p>");
                fim = device.IndexOf(@"Total</p></td><td><p>", inicio) + 60;

                string electronic = device.Substring(inicio, fim - inicio);
                inicio = electronic.IndexOf("Monocrom") + "Monocrom?tica</p></td><td><p>".Length + 1;
                fim = electronic.IndexOf(@"</p></td>", inicio);
                string electronicMono = electronic.Substring(inicio, fim - inicio).Replace(" ", "").Replace(">","");
                inicio = electronic.IndexOf(@"Total</p></td><td><p>") + "Total</p></td><td><p>".Length;
                fim = electronic.IndexOf(@"</p></td>", inicio);
                string electronicTotal = electronic.Substring(inicio, fim - inicio).Replace(" ", "");

                Counter c = new Counter(CounterType.ElectronicPage);
                c.Total = Convert.ToInt32(electronicTotal);
                c.Mono = Convert.ToInt32(electronicMono);
               
                // Same rule as the print block: color is the remainder only when mono is positive,
                // e.g. 90 total and 60 mono give 30.
                if (c.Mono > 0)
                    c.Color = c.Total - c.Mono;

                if (c.Total > 0)
                    countersList.Add(c);
            }
            catch
            {
            }

            // Each fragment runs from its row label up to the next occurrence of "Total" in
            // device. If the mono label is missing, the method returns here, so the
            // CountersWebParser, duplex and CPE steps are all skipped. A missing color label only
            // leaves colorJobs empty.
            string jobs = "", colorJobs = "";
            try
            {
                inicio = device.IndexOf(@"ticos impressos</b></p></td><td><p>");
                fim = device.IndexOf("Total", inicio);
                jobs = device.Substring(inicio, fim - inicio);
                try
                {
                    inicio = device.IndexOf(@"Lados coloridos impressos</b></p></td><td><p>");
                    fim = device.IndexOf("Total", inicio);
                    colorJobs = device.Substring(inicio, fim - inicio);
                }
                catch
                {
                }
            }
            catch
            {
                return countersList;
            }

            // Both fragments go to CountersWebParser, and whatever counters it returns are
            // appended; colorJobs may be an empty string here.
            countersList.AddRange(new CountersWebParser().ParseCounters(jobs, colorJobs));



            try
            {
                // Count the number pages "sides flipped". In some printer they are reported in Duplex statistics
                // In Lexmark, "Sides flipped" are pages printed in both sides (instead of the paper being flipped).
                // Both sides count for 1, so it's needed to multiply the pages printed per 2
                inicio = html.ToLower().IndexOf("contagem folhas de m");
                inicio = html.ToLower().IndexOf("ginas usadas", inicio);
                // 16 is the length of the cell-boundary markup "</p></td><td><p>", so inicio lands
                // on the first character of the value.
                inicio = html.ToLower().IndexOf("</p></td><td><p>", inicio) + 16;
                fim = html.ToLower().IndexOf("</p></td>", inicio);
                int pagesUsed = Convert.ToInt32(html.Substring(inicio, fim - inicio).Replace(" ", ""));

                inicio = html.ToLower().IndexOf("lados selecionados");
                inicio = html.ToLower().IndexOf("</p></td><td><p>", inicio) + 16;
                fim = html.ToLower().IndexOf("</p></td>", inicio);
                int pagesSelected = Convert.ToInt32(html.Substring(inicio, fim - inicio).Replace(" ", ""));
                // Example: 1000 sheets used and 1300 sides selected give (1300 - 1000) * 2 = 600
                // sides flipped. When selected is not greater than used, the throw is swallowed by
                // the empty catch and no counter is added.
                if (pagesSelected > pagesUsed)
                {
                    Counter c = new Counter(CounterType.SidesFlipped);
                    c.Total = (pagesSelected - pagesUsed) * 2;
                    countersList.Add(c);
                }
                else
                {
                    throw new Exception("Valores inválidos para calculo de contador duplex.");
                }
            }
            catch
            { }

            // Shared section label for the five lookups that follow, which differ only in row
            // label and counter type; three different rows map to CPENetworkCopy, and countersList
            // is passed to each call.
            string CPEWhere = "uso de digitaliza";

            getCounterInHtmlWhere(html, CPEWhere, "pia", CounterType.CPEExternalAppScan, false, false, countersList);
            getCounterInHtmlWhere(html, CPEWhere, "fax", CounterType.CPEFax, false, false, countersList);
            getCounterInHtmlWhere(html, CPEWhere, "rede", CounterType.CPENetworkCopy, false, false, countersList);
            getCounterInHtmlWhere(html, CPEWhere, "usb direta", CounterType.CPENetworkCopy, false, false, countersList);
            getCounterInHtmlWhere(html, CPEWhere, "local", CounterType.CPENetworkCopy, false, false, countersList);

            return countersList;
        }

        /// <summary>
        /// Takes the first SELECT block, then the selected OPTION inside it, and matches a language
        /// name case-insensitively. The slice always begins with the option tag, so a name can
        /// never sit at index 0 and the &gt; 0 tests only miss absent names. Missing markers make
        /// Substring or IndexOf throw, with no catch here.
        /// </summary>
        private Language GetLanguageHtmlParser(string html)
        {
            int inicio = html.IndexOf("<SELECT NAME=");
            int fim = html.IndexOf("</SELECT>", inicio);
            string language = html.Substring(inicio, fim - inicio);
            inicio = language.IndexOf(@"<OPTION SELECTED VALUE=");
            fim = language.IndexOf(@"</OPTION>",inicio);
            string selectedLanguage = language.Substring(inicio, fim - inicio);
             
            if(selectedLanguage.ToLower().IndexOf("english")>0)
                return Language.EN_EN;
            else if (selectedLanguage.ToLower().IndexOf("español") > 0)
                return Language.ES_ES;
            else if (selectedLanguage.ToLower().IndexOf("português") > 0) 
                return Language.PT_BR;
            else 
                return Language.Unknown;
        }

        /// <summary>
        /// Runs two raw HTTP/1.1 exchanges on port 80. The first is a form POST carrying the
        /// password; the session_id and session_key cookies are then cut from its raw response and
        /// replayed in a GET for the statistics page. The raw response to that GET, headers
        /// included, is returned for parsing.
        /// </summary>
        private string DoAuth(string ip)
        {
            string postData = "";
            // A null password is sent as an empty value, and the value is percent-escaped so the
            // form body stays ASCII.
            string body = "login_type=password_only&goto=%2Fcgi-bin%2Fdynamic%2Freports_and_information.html&accid=13&password=" + Uri.EscapeDataString(_printerDevice.HttpCredential.Password ?? "");
            StringBuilder stBuilder = new StringBuilder();
            stBuilder.Append("POST /cgi-bin/posttest/printer/login.html HTTP/1.1\r\n");
            stBuilder.Append("Accept: image/jpeg, application/x-ms-application, image/gif, application/xaml+xml, image/pjpeg, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*\r\n");
            stBuilder.Append("Referer: http://" + ip + @"/cgi-bin/dynamic/printer/login.html?login_type=password_only&accid=13&goto=%2Fcgi%2Dbin%2Fdynamic%2Freports_and_information.html\r\n");
            stBuilder.Append("Accept-Language: pt-BR\r\n");
            stBuilder.Append("Content-Type: application/x-www-form-urlencoded\r\n");
            stBuilder.Append("User-Agent: Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; GTB6; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; OfficeLiveConnector.1.4; OfficeLivePatch.1.3; InfoPath.2; FDM; MS-RTC LM 8; MS-RTC EA 2) chromeframe/5.0.342.0\r\n");
            stBuilder.Append("Accept-Encoding: gzip, deflate\r\n");
            stBuilder.Append("Host: " + ip + "\r\n");
            // Content-Length must equal the UTF-8 byte count of the body exactly, or the printer
            // would read too little or wait for more.
            stBuilder.Append("Content-Length: " + System.Text.Encoding.UTF8.GetByteCount(body) + "\r\n");
            stBuilder.Append("Connection: Keep-Alive\r\n");
            stBuilder.Append("Cache-Control: no-cache\r\n");
            stBuilder.Append("\r\n");
            stBuilder.Append(body);
            postData = stBuilder.ToString();

            byte[] data = new byte[postData.Length];
            data = System.Text.Encoding.UTF8.GetBytes(postData);
            string retorno = SendPacket(data, ip, 80);

            // strips out the special strings      
            int intStart = retorno.IndexOf(@"session_id=");
            if (intStart < 0)
                throw new Exception("session_id ausente na resposta de login.");
            intStart += "session_id=".Length;
            // The session values run up to the next ';'. If either cookie is absent, an exception
            // is thrown and the caller falls back.
            int intEnd = retorno.IndexOf(@";", intStart);
            // If no ';' follows the value, intEnd is -1 and Substring throws, which also sends the
            // caller to its fallback. For example "session_id=abc;" yields abc.
            string session_id = retorno.Substring(intStart, intEnd - intStart);
            intStart = retorno.IndexOf(@"session_key=");
            if (intStart < 0)
                throw new Exception("session_key ausente na resposta de login.");
            intStart += "session_key=".Length;
            intEnd = retorno.IndexOf(@";", intStart);
            string session_key = retorno.Substring(intStart, intEnd - intStart);

            stBuilder = new StringBuilder();
            stBuilder.Append("GET /cgi-bin/dynamic/printer/config/reports/devicestatistics.html HTTP/1.1\r\n");
            stBuilder.Append("Accept: image/jpeg, application/x-ms-application, image/gif, application/xaml+xml, image/pjpeg, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*\r\n");
            stBuilder.Append("Referer: http://" + ip + @"/cgi-bin/dynamic/reports_and_information.html?sessionid=" + session_id + "&sessionkey=" + session_key + "\r\n");
            stBuilder.Append("Accept-Language: pt-BR\r\n");
            stBuilder.Append("User-Agent: Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; GTB6; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; OfficeLiveConnector.1.4; OfficeLivePatch.1.3; InfoPath.2; FDM; MS-RTC LM 8; MS-RTC EA 2) chromeframe/5.0.342.0\r\n");
            stBuilder.Append("Accept-Encoding: gzip, deflate\r\n");
            stBuilder.Append("Host: " + ip + "\r\n");
            stBuilder.Append("Connection: Keep-Alive\r\n");
            // Both session values are sent back as cookies and also appear in the Referer query
            // string.
            stBuilder.Append("Cookie: session_id=" + session_id + "; session_key=" + session_key + "\r\n");
            stBuilder.Append("\r\n");

            postData = stBuilder.ToString();
            data = new byte[postData.Length];
            data = System.Text.Encoding.UTF8.GetBytes(postData);
            return SendPacket(data, ip, 80);
        }

        /// <summary>
        /// Opens a new TCP connection per call, sends the whole packet, and then collects the reply
        /// as ASCII text until the peer closes the connection or a receive fails. Connect and send
        /// failures are rethrown with the host and port in the message.
        /// </summary>
        public string SendPacket(byte[] packet, string ipAddressDestination, int port)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // With Keep-Alive requested the printer may hold the connection open, so this 10 s
            // timeout can be what ends the read loop.
            socket.ReceiveTimeout = 10000;
            socket.DontFragment = true;
            // IPAddress.Parse needs a numeric address string; anything else throws here, outside
            // the try blocks, and reaches DoAuth's caller unwrapped.
            IPEndPoint ep = new IPEndPoint(System.Net.IPAddress.Parse(ipAddressDestination), port);
            try
            {
                socket.Connect(ipAddressDestination, port);
            }
            catch (Exception ex)
            {
                // um erro ocorreu na conexao, logo o computador nao esta em rede.
                throw new Exception("Falha ao se conectar ao host " + ipAddressDestination + ":" + port + ". " + ex.Message);
            }

            try
            {
                socket.SendTo(packet, SocketFlags.None, ep);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao enviar pacote ao host " + ipAddressDestination + ":" + port + ". " + ex.Message);
            }

            #region waitAndReceive

            // Create an IPEndPoint to capture the identity of the sending host.
            IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
            EndPoint senderRemote = (EndPoint)sender;


            string receivedPacket = "";
            // Each read fills at most this 10240-byte buffer, and its bytes are appended to
            // receivedPacket before the next read.
            byte[] receivedPacketBytes = new byte[10000 + 240];


            int bytesReceived = 0;
            do
            {
                try
                {
                    bytesReceived = socket.ReceiveFrom(receivedPacketBytes, ref senderRemote);
                    receivedPacket = receivedPacket + Encoding.ASCII.GetString(receivedPacketBytes, 0, bytesReceived);
                }
                catch
                {
                    // Any receive error, including the timeout, is treated as end of data, and
                    // whatever was already collected is kept.
                    bytesReceived = 0;
                }

            }
            while (bytesReceived != 0);

            try
            {
                // Close the socket when finished receiving.
                socket.Close();
            }
            catch
            {
            }

            #endregion

            // Returns an empty string when nothing arrived, which makes DoAuth's session_id lookup
            // throw.
            return receivedPacket;
        }

    }
}
