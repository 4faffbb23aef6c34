/*
 * Fetches an HP inkjet's status page with a hand-built HTTP request over a raw TCP socket, then
 * scrapes a total page counter and four ink cartridges out of the returned text. The constructor
 * does the fetch and stores the whole response, status line and headers included, in _html.
 * LoadCountersList and LoadSuppliesList only parse that stored text, so they see whatever the
 * printer sent when the object was built. Parsing is plain substring search on a lower-cased copy
 * of the text, anchored on a table name, label texts, image file names and script variables in the
 * page. Results go to Statistic.AddCounter and Statistic.AddSupply for the same printer device.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Statistics source for one printer that takes both counters and supplies from a single
    /// scraped HTML page rather than from structured data.
    /// </summary>
    public class HPOfficeJetProL7680 : HPStatistics
    {
        /// <summary>
        /// Raw response text from the constructor's request, headers plus body; both Load methods
        /// parse it and expect their markers to be present in it.
        /// </summary>
        private string _html;
        /// <summary>
        /// Socket of the latest SendPacket call; it is created and closed inside that call.
        /// </summary>
        private Socket _socket;
        /// <summary>
        /// Construction blocks on the network: the printer must answer on port 80 before the object
        /// exists, and connection, send or receive failures surface here as exceptions.
        /// </summary>
        public HPOfficeJetProL7680(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            LoadHTML();
        }

        public override void LoadCountersList()
        {
            // A response shorter than 50 characters is treated as no page and leaves the counter
            // list untouched.
            if (_html.Length < 50) return;

            // Cuts out the section from the device-details table marker to the next closing table
            // tag, so the label search below cannot hit text elsewhere in the page; searching the
            // lowered copy makes matching case-insensitive.
            int start = _html.ToLower().IndexOf("tabledevicedetails");
            int end = _html.ToLower().IndexOf("</table>", start);
            string buffer = _html.Substring(start, end - start);

            // Total
            start = buffer.ToLower().IndexOf("contagem total ");
            // The label depends on the language the page is served in, so three spellings are
            // tried in turn and the first one found wins.
            if (start == -1)
            {
                start = buffer.ToLower().IndexOf("total page count");
                if (start == -1)
                {
                    start = buffer.ToLower().IndexOf("recuento total de");
                }
            }
            // Adding 4 skips the "<td>" tag itself; for example, a tag found at 130 gives start
            // 134, the first character of the value cell.
            start = buffer.ToLower().IndexOf("<td>", start) + 4;
            end = buffer.ToLower().IndexOf("</td>", start);
            Counter counter = new Counter(CounterType.Total);
            int total = 0;
            // Line breaks and spaces are stripped before parsing, so a cell holding "\r\n 12 345 "
            // becomes "12345"; if the result is still not an integer, no Total counter is added
            // and nothing is thrown.
            if (Int32.TryParse(buffer.Substring(start, end - start).Replace("\r", "").Replace("\n", "").Replace(" ", ""), out total))
            {
                counter.Total = total;
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        public override void LoadSuppliesList()
        {

            // Unlike LoadCountersList, this method treats a response under 50 characters as an
            // error rather than skipping it.
            if (_html != null) if (_html.Length < 50) throw new Exception("HTML nulo ou menor que 50 caracteres.");

            #region Cyan
            // Each of the four colour blocks repeats the same steps with its own image name,
            // script variable and capacity table, so changing one usually means changing all four.
            int start, end;
            Supply sup = new Supply();
            // Descrição
            sup.Description = "Cartridge Cyan ";
            // The cartridge's image name anchors the row; the first cell after it holds the
            // cartridge name, which is appended to the description.
            start = _html.ToLower().IndexOf("/cyan.gif");
            start = _html.ToLower().IndexOf("<td>", start) + 4;
            end = _html.ToLower().IndexOf("</td>", start);
            sup.Description += _html.Substring(start, end - start);
            // Endereço do cliente associado
            sup.ClientControlID = "/index.htm?cat=info&page=printerInfo/cyan.gif";
            // Número de partes
            start = sup.Description.ToLower().IndexOf("(") + 1;
            // The part number is the text between the first "(" and the first ")" in the
            // description; "Cartridge Cyan Ink (C9386AN)" gives "C9386AN". A description without
            // parentheses makes Substring throw.
            end = sup.Description.ToLower().IndexOf(")");
            // The part number drives the capacity ladder below. Exact part numbers are compared
            // lower-case first, then any part containing "xl" gets 1200, and anything else gets
            // -3; "C9386AN" gives 860.
            sup.PartNumber = sup.Description.Substring(start, end - start);
            //- Tipo
            sup.Type = SupplyType.Cartridge;
            // Cor
            sup.ColorantValue = "Cyan";
            // Capacidade máxima
            if (sup.PartNumber.ToLower() == "c9386a") sup.MaxCapacity = 620;
            else if (sup.PartNumber.ToLower() == "c9386an") sup.MaxCapacity = 860;
            else if (sup.PartNumber.ToLower() == "c9391an") sup.MaxCapacity = 1700;
            else if (sup.PartNumber.ToLower().IndexOf("xl") > -1) sup.MaxCapacity = 1200;
            else sup.MaxCapacity = -3;
            // Status
            sup.Level = -3;
            // The remaining value comes from a script assignment in the page: the text between the
            // first "=" and ";" after the variable name, with spaces removed. "var cyanInk = 42;"
            // yields 42, while non-numeric text makes Convert.ToInt32 throw and aborts the
            // remaining colours.
            start = _html.ToLower().IndexOf("var cyanink");
            start = _html.ToLower().IndexOf("=", start) + 1;
            end = _html.ToLower().IndexOf(";", start);
            string statusRemain = _html.Substring(start, end - start).Replace(" ", "");
            sup.StatusRemain = Convert.ToInt32(statusRemain);

            // Level stays at -3 while StatusRemain carries the scraped value.
            Statistic.AddSupply(_printerDevice, sup);
            #endregion Cyan

            #region Magenta
            // Descrição
            sup = new Supply();
            sup.Description = "Cartridge Magenta ";
            // Same steps as cyan; only the anchors and the capacity table differ, with 1980 for
            // "c9392an".
            start = _html.ToLower().IndexOf("/magenta.gif");
            start = _html.ToLower().IndexOf("<td>", start) + 4;
            end = _html.ToLower().IndexOf("</td>", start);
            sup.Description += _html.Substring(start, end - start);
            // Endereço do cliente associado
            sup.ClientControlID = "/index.htm?cat=info&page=printerInfo/magenta.gif";
            // Número de partes
            start = sup.Description.ToLower().IndexOf("(") + 1;
            end = sup.Description.ToLower().IndexOf(")");
            sup.PartNumber = sup.Description.Substring(start, end - start);
            //- Tipo
            sup.Type = SupplyType.Cartridge;
            // Cor
            sup.ColorantValue = "Magenta";
            // Capacidade máxima
            if (sup.PartNumber.ToLower() == "c9387a") sup.MaxCapacity = 620;
            else if (sup.PartNumber.ToLower() == "c9387an") sup.MaxCapacity = 860;
            else if (sup.PartNumber.ToLower() == "c9392an") sup.MaxCapacity = 1980;
            else if (sup.PartNumber.ToLower().IndexOf("xl") > -1) sup.MaxCapacity = 1200;
            else sup.MaxCapacity = -3;
            // Status
            sup.Level = -3;
            // Reads the "magentaink" script variable the same way as the cyan one.
            start = _html.ToLower().IndexOf("var magentaink");
            start = _html.ToLower().IndexOf("=", start) + 1;
            end = _html.ToLower().IndexOf(";", start);
            statusRemain = _html.Substring(start, end - start).Replace(" ", "");
            sup.StatusRemain = Convert.ToInt32(statusRemain);

            Statistic.AddSupply(_printerDevice, sup);
            #endregion Magenta

            #region Yellow
            // Descrição
            sup = new Supply();
            sup.Description = "Cartridge Yellow ";
            // Yellow block; its exact-match table ends at 1540 for "c9393an".
            start = _html.ToLower().IndexOf("/yellow.gif");
            start = _html.ToLower().IndexOf("<td>", start) + 4;
            end = _html.ToLower().IndexOf("</td>", start);
            sup.Description += _html.Substring(start, end - start);
            // Endereço do cliente associado
            sup.ClientControlID = "/index.htm?cat=info&page=printerInfo/yellow.gif";
            // Número de partes
            start = sup.Description.ToLower().IndexOf("(") + 1;
            end = sup.Description.ToLower().IndexOf(")");
            sup.PartNumber = sup.Description.Substring(start, end - start);
            //- Tipo
            sup.Type = SupplyType.Cartridge;
            // Cor
            sup.ColorantValue = "Yellow";
            // Capacidade máxima
            if (sup.PartNumber.ToLower() == "c9388a") sup.MaxCapacity = 620;
            else if (sup.PartNumber.ToLower() == "c9388an") sup.MaxCapacity = 860;
            else if (sup.PartNumber.ToLower() == "c9393an") sup.MaxCapacity = 1540;
            else if (sup.PartNumber.ToLower().IndexOf("xl") > -1) sup.MaxCapacity = 1200;
            else sup.MaxCapacity = -3;
            // Status
            sup.Level = -3;
            start = _html.ToLower().IndexOf("var yellowink");
            start = _html.ToLower().IndexOf("=", start) + 1;
            end = _html.ToLower().IndexOf(";", start);
            statusRemain = _html.Substring(start, end - start).Replace(" ", "");
            sup.StatusRemain = Convert.ToInt32(statusRemain);

            Statistic.AddSupply(_printerDevice, sup);
            #endregion Yellow

            #region Black
            // Descrição
            sup = new Supply();
            sup.Description = "Cartridge Black ";
            // Black has its own capacities: 820, 850 and 2450 for the exact part numbers and 2350
            // for any "xl" part.
            start = _html.ToLower().IndexOf("/black.gif");
            start = _html.ToLower().IndexOf("<td>", start) + 4;
            end = _html.ToLower().IndexOf("</td>", start);
            sup.Description += _html.Substring(start, end - start);
            // Endereço do cliente associado
            sup.ClientControlID = "/index.htm?cat=info&page=printerInfo/black.gif";
            // Número de partes
            start = sup.Description.ToLower().IndexOf("(") + 1;
            end = sup.Description.ToLower().IndexOf(")");
            sup.PartNumber = sup.Description.Substring(start, end - start);
            //- Tipo
            sup.Type = SupplyType.Cartridge;
            // Cor
            sup.ColorantValue = "Black";
            // Capacidade máxima
            if (sup.PartNumber.ToLower() == "c9385a") sup.MaxCapacity = 820;
            else if (sup.PartNumber.ToLower() == "c9385an") sup.MaxCapacity = 850;
            else if (sup.PartNumber.ToLower() == "c9396an") sup.MaxCapacity = 2450;
            else if (sup.PartNumber.ToLower().IndexOf("xl") > -1) sup.MaxCapacity = 2350;
            else sup.MaxCapacity = -3;
            // Status
            sup.Level = -3;
            start = _html.ToLower().IndexOf("var blackink");
            start = _html.ToLower().IndexOf("=", start) + 1;
            end = _html.ToLower().IndexOf(";", start);
            statusRemain = _html.Substring(start, end - start).Replace(" ", "");
            sup.StatusRemain = Convert.ToInt32(statusRemain);

            Statistic.AddSupply(_printerDevice, sup);
            #endregion Black
        }

        /// <summary>
        /// Builds the request line by line and sends it to port 80 of the resolved address; the
        /// reply text becomes _html.
        /// </summary>
        private void LoadHTML()
        {
            // Request
            byte[] requestHTMLPrinterInfo = System.Text.Encoding.UTF8.GetBytes("GET /index.htm?cat=info&page=printerInfo HTTP/1.1");
            // Each header is encoded on its own and joined below, with CR LF (0x0D 0x0A) after
            // every line.
            byte[] acceptHTML = System.Text.Encoding.UTF8.GetBytes("Accept: image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*");
            byte[] acceptLanguage = System.Text.Encoding.UTF8.GetBytes("Accept-Language: pt-br");
            // This header asks the printer for an uncompressed body. The body is decoded as plain
            // UTF-8 text below, so a compressed reply would not contain the markers.
            byte[] acceptEncoding = System.Text.Encoding.UTF8.GetBytes("Accept-Encoding: identity");
            byte[] userAgent = System.Text.Encoding.UTF8.GetBytes("User-Agent: Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322; InfoPath.1)");
            // The Host header carries the same resolved address that SendPacket connects to.
            byte[] host = System.Text.Encoding.UTF8.GetBytes("Host: " + _printerDevice.IpAddressResolved);
            byte[] connection = System.Text.Encoding.UTF8.GetBytes("Connection: Keep-Alive");

            // Lines go on the wire in this order: request line, Accept, Accept-Language,
            // Accept-Encoding, Host, Connection.
            List<byte> request = new List<byte>();
            foreach (byte item in requestHTMLPrinterInfo)
            {
                request.Add(item);
            }
            request.Add(0x0D);
            request.Add(0x0A);
            foreach (byte item in acceptHTML)
            {
                request.Add(item);
            }
            request.Add(0x0D);
            request.Add(0x0A);
            foreach (byte item in acceptLanguage)
            {
                request.Add(item);
            }
            request.Add(0x0D);
            request.Add(0x0A);
            foreach (byte item in acceptEncoding)
            {
                request.Add(item);
            }
            request.Add(0x0D);
            request.Add(0x0A);
            foreach (byte item in host)
            {
                request.Add(item);
            }
            request.Add(0x0D);
            request.Add(0x0A);
            foreach (byte item in connection)
            {
                request.Add(item);
            }

            // The second CR LF leaves an empty line, which ends the HTTP header block; without it
            // the printer keeps waiting for more headers.
            request.Add(0x0D);
            request.Add(0x0A);
            request.Add(0x0D);
            request.Add(0x0A);
            // Plain HTTP on port 80; the address must be an IPv4 literal because SendPacket parses
            // it with IPAddress.Parse.
            _html = SendPacket(request.ToArray(), _printerDevice.IpAddressResolved, 80);
        }

        private string SendPacket(byte[] packet, string ipAddressDestination, int port)
        {
            // IPv4 TCP stream; DontFragment sets the IP don't-fragment flag on outgoing packets.
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.DontFragment = true;
            // IPAddress.Parse throws a FormatException for host names, before any connection
            // attempt.
            IPEndPoint remoteEP = new IPEndPoint(IPAddress.Parse(ipAddressDestination), port);
            try
            {
                // CONECTA AO SERVIDOR.
                _socket.Connect(ipAddressDestination, port);
            }
            catch (Exception ex)
            {
                // Failures are rewrapped with host and port, and only the original exception's
                // message text is kept.
                throw new Exception("Falha ao se conectar ao host " + ipAddressDestination + ":" + port + ". " + ex.Message);
            }

            try
            {
                // ENVIA A SOLICITAÇÃO PARA O HTTP.
                _socket.SendTo(packet, SocketFlags.None, remoteEP);
                // The 1000 ms receive timeout applies to the reads below; once the printer pauses
                // longer than that, ReceiveFrom throws.
                _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1000);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao enviar pacote ao host " + ipAddressDestination + ":" + port + ". " + ex.Message);
            }
            EndPoint senderRemote = new IPEndPoint(IPAddress.Any, 0);
            string response = "";
            while (true)
            {
                try
                {
                    // Each read uses a fresh 10000-byte buffer, and only the received count is
                    // decoded and appended.
                    byte[] bReceive = new byte[10000];
                    int nReceived = _socket.ReceiveFrom(bReceive, ref senderRemote);
                    response += System.Text.Encoding.UTF8.GetString(bReceive, 0, nReceived);
                    if (bReceive[0] == 0) break;
                }
                catch (Exception ex)
                {
                    // A timeout after more than 1500 characters counts as the end of the page and
                    // keeps what was read; a shorter response is reported as a receive failure.
                    if (response != null) if (response.Length > 1500) break;
                    throw new Exception("Falha ao receber pacote do host " + ipAddressDestination + ":" + port + ". " + ex.Message);
                }
            }
            try
            {
                // Errors on close are swallowed so that the response already read is still
                // returned.
                _socket.Close();
            }
            catch (Exception)
            {

            }
            return response;
        }
    }
}
