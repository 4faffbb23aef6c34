/*
 * Fetches the device's status page over a raw TCP connection while the object is constructed, then
 * parses page counts by paper size out of its first HTML table. DownLoadHTML builds an HTTP GET
 * request by hand, and SendPacket sends it to port 80 and returns the whole response, headers
 * included, which is kept in _html. LoadCountersList cuts out the first table, and GetCountersDic
 * turns its rows into a label-to-count dictionary by walking fixed markup strings. The counts are
 * then summed into seven counters by substrings of the labels. Supplies come unchanged from the
 * base class.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;

    public class HPLaserJet9000 : HPStatistics
    {
        /// <summary>
        /// Raw response text, set only by the constructor through DownLoadHTML; LoadCountersList
        /// needs it to be non-null.
        /// </summary>
        private string _html;
        /// <summary>
        /// Created anew on each SendPacket call and closed at its end.
        /// </summary>
        private Socket _socket;

        public HPLaserJet9000(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            DownLoadHTML();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            // Only the first table is used, and the closing tag is left out of tableString. If
            // either tag is missing, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            int posIni = _html.ToLower().IndexOf("<table");
            int posFin = _html.ToLower().IndexOf("</table>");
            string tableString = _html.Substring(posIni, posFin - posIni);
            Dictionary<string, int> counters = GetCountersDic(tableString); 

            Counter newCounter = new Counter(CounterType.Carta);
            Counter newCounter2 = new Counter(CounterType.A3);
            Counter newCounter3 = new Counter(CounterType.A4);
            Counter newCounter4 = new Counter(CounterType.A5);
            Counter newCounter5 = new Counter(CounterType.Oficio);
            Counter newCounter6 = new Counter(CounterType.Executivo);
            Counter newCounter7 = new Counter(CounterType.General);

            // Each test is a separate if, so one label can feed several counters: a label
            // containing both "a4" and "total" adds to both the A4 and the General counter.
            // Matching uses the lowercased label, so "Letter" and "CARTA" both land in Carta. Mono
            // and Total always receive the same amount, so they stay equal.
            foreach (string key in counters.Keys)
            {
                if ((key.ToLower().IndexOf("carta") > -1) || (key.ToLower().IndexOf("letter") > -1))
                {
                    newCounter.Mono += counters[key];
                    newCounter.Total += counters[key];
                }

                if (key.ToLower().IndexOf("a4") > -1)
                {
                    newCounter3.Mono += counters[key];
                    newCounter3.Total += counters[key];
                }

                if (key.ToLower().IndexOf("a5") > -1)
                {
                    newCounter4.Mono += counters[key];
                    newCounter4.Total += counters[key];
                }

                if (key.ToLower().IndexOf("a3") > -1)
                {
                    newCounter2.Mono += counters[key];
                    newCounter2.Total += counters[key];
                }

                if (key.ToLower().IndexOf("ofício") > -1)
                {
                    newCounter5.Mono += counters[key];
                    newCounter5.Total += counters[key];
                }

                if (key.ToLower().IndexOf("executivo") > -1)
                {
                    newCounter6.Mono += counters[key];
                    newCounter6.Total += counters[key];
                }

                if (key.ToLower().IndexOf("total") > -1)
                {
                    newCounter7.Mono += counters[key];
                    newCounter7.Total += counters[key];
                }
            }

            // All seven counters are added even when no label matched them, and General is added
            // before Executivo.
            Statistic.AddCounter(_printerDevice, newCounter);
            Statistic.AddCounter(_printerDevice, newCounter2);
            Statistic.AddCounter(_printerDevice, newCounter3);
            Statistic.AddCounter(_printerDevice, newCounter4);
            Statistic.AddCounter(_printerDevice, newCounter5);
            Statistic.AddCounter(_printerDevice, newCounter7);
            Statistic.AddCounter(_printerDevice, newCounter6);
        }

        /// <summary>
        /// Walks the table text with the cursor posIni, where each step jumps past a fixed marker
        /// using IndexOf plus the marker's length. A row's label is the text after the next "size"
        /// attribute's closing bracket, up to the following "&lt;/". Its value is read the same way
        /// after skipping five right-aligned cells. Markers are matched against a lowercased copy,
        /// so the HTML must use these exact spellings, unquoted align values included.
        /// </summary>
        private Dictionary<string, int> GetCountersDic(string table)
        {
            Dictionary<string, int> counters = new Dictionary<string, int>();
            // If no left-aligned cell exists, IndexOf returns -1 and posIni becomes 14. The loop
            // then never runs and an empty dictionary is returned.
            int posIni = table.ToLower().IndexOf("<td align=left>") + 15;
            int posFin;
            string key;
            string valorC;
            while (posIni > 16)
            {
                posIni = table.ToLower().IndexOf("size", posIni) + 4;
                posIni = table.ToLower().IndexOf(">", posIni) + 1;
                posFin = table.ToLower().IndexOf("</", posIni);
                key = table.Substring(posIni, posFin - posIni);
                posIni = table.ToLower().IndexOf("td align=right", posIni) + 14;
                posIni = table.ToLower().IndexOf("td align=right", posIni) + 14;
                posIni = table.ToLower().IndexOf("td align=right", posIni) + 14;
                posIni = table.ToLower().IndexOf("td align=right", posIni) + 14;
                posIni = table.ToLower().IndexOf("td align=right", posIni) + 14;
                posIni = table.ToLower().IndexOf("size", posIni) + 4;
                posIni = table.ToLower().IndexOf(">", posIni) + 1;
                posFin = table.ToLower().IndexOf("</", posIni);
                valorC = table.Substring(posIni, posFin - posIni);
                // Keeps only the text before the first dot, so "1523.00" becomes 1523. A value
                // with no dot makes Substring throw. A label already in the dictionary makes Add
                // throw ArgumentException.
                valorC = valorC.Substring(0, valorC.IndexOf("."));
                counters.Add(key, Convert.ToInt32(valorC));

                // A result of 14 means IndexOf returned -1, so no further left-aligned row exists.
                // The final row is then read from a colspan=5 cell followed by a single
                // right-aligned value cell, and the loop ends.
                int posIniN = (table.ToLower().IndexOf("<td align=left>", posIni) + 15);
                if (posIniN == 14)
                {
                    posIni = table.ToLower().IndexOf("<td colspan=5>", posIni) + 14;
                    posIni = table.ToLower().IndexOf("size", posIni) + 4;
                    posIni = table.ToLower().IndexOf(">", posIni) + 1;
                    posFin = table.ToLower().IndexOf("</", posIni);
                    key = table.Substring(posIni, posFin - posIni);
                    posIni = table.ToLower().IndexOf("td align=right", posIni) + 14;
                    posIni = table.ToLower().IndexOf("size", posIni) + 4;
                    posIni = table.ToLower().IndexOf(">", posIni) + 1;
                    posFin = table.ToLower().IndexOf("</", posIni);
                    valorC = table.Substring(posIni, posFin - posIni);
                    valorC = valorC.Substring(0, valorC.IndexOf("."));
                    counters.Add(key, Convert.ToInt32(valorC));
                    break;
                }
                else
                {
                    posIni = posIniN;
                }
            }
            return counters;
        }

        /// <summary>
        /// Each header line is followed by bytes 13 and 10 (CR LF). The extra pair after the last
        /// line makes the blank line that ends an HTTP request head. The Host header carries the
        /// resolved IP address, which is also the connection target on port 80.
        /// </summary>
        public void DownLoadHTML()
        {
            byte[] dataHost = Encoding.UTF8.GetBytes("GET /tester/LaserJet9000/HP%20LaserJet%209000%20Series_172.31.63.185.htm HTTP/1.1");
            byte[] dataAccept = Encoding.UTF8.GetBytes("Accept: image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*");
            byte[] dataLanguage = Encoding.UTF8.GetBytes("Accept-Language: pt-br");
            byte[] dataEncoding = Encoding.UTF8.GetBytes("Accept-Encoding: identity");
            byte[] dataAgent = Encoding.UTF8.GetBytes("User-Agent: Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322; InfoPath.1)");
            byte[] dataHostPage = Encoding.UTF8.GetBytes("Host: "+_printerDevice.IpAddressResolved);
            byte[] dataConnection = Encoding.UTF8.GetBytes("Connection: Keep-Alive");

            List<byte> packet = new List<byte>();
            foreach (byte b in dataHost)
                packet.Add(b);
            packet.Add(13);
            packet.Add(10);

            foreach (byte b in dataAccept)
                packet.Add(b);
            packet.Add(13);
            packet.Add(10);

            foreach (byte b in dataLanguage)
                packet.Add(b);
            packet.Add(13);
            packet.Add(10);

            foreach (byte b in dataEncoding)
                packet.Add(b);
            packet.Add(13);
            packet.Add(10);

            foreach (byte b in dataHostPage)
                packet.Add(b);
            packet.Add(13);
            packet.Add(10);

            foreach (byte b in dataConnection)
                packet.Add(b);
            packet.Add(13);
            packet.Add(10);
            packet.Add(13);
            packet.Add(10);

            _html = SendPacket(packet.ToArray(), _printerDevice.IpAddressResolved, 80);
        }

        /// <summary>
        /// Sends the request over one TCP connection and collects text until the peer stops
        /// sending. ipAddressDestination must be a literal IPv4 address, because IPAddress.Parse is
        /// applied to it. Connect and send failures are rethrown as plain Exception with the
        /// original message appended.
        /// </summary>
        private string SendPacket(byte[] packet, string ipAddressDestination, int port)
        {
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); // Inicializa o socket
            _socket.DontFragment = true;
            IPEndPoint ep = new IPEndPoint(IPAddress.Parse(ipAddressDestination), port); // Endereço de recepcao
            EndPoint remote;

            // Tratamento de falha de conexão
            try
            {
                _socket.Connect(ipAddressDestination, port);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao se conectar ao host " + ipAddressDestination + ":" + port.ToString() + ". " + ex.Message);
            }

            // Tratamento de falha de envio de dados
            try
            {
                _socket.SendTo(packet, SocketFlags.None, ep); // Envia o pacote
                // The one-second receive timeout is set only after sending, so it applies to the
                // reads below.
                _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1000);
            }
            catch (Exception exception)
            {
                throw new Exception("Falha ao enviar pacote ao host " + ipAddressDestination + ":" + port.ToString() + ". " + exception.Message);
            }

            // Tratamento de falha de recepcao de dados
            remote = new IPEndPoint(IPAddress.Any, 0); // Endpoint recepcao
            string packetReceived = "";
            // Each read gets a fresh 10000-byte buffer, and its bytes are appended as UTF-8 text.
            // The loop ends when the buffer's first byte is zero, which happens when a read
            // returns zero bytes because the peer closed the connection.
            while (true)
            {
                try
                {
                    byte[] receiveBuffer = new byte[10000];
                    int receivedBytes = _socket.ReceiveFrom(receiveBuffer, ref remote); // Recebe os dados
                    packetReceived = packetReceived + System.Text.Encoding.UTF8.GetString(receiveBuffer, 0, receivedBytes);
                    
                    if (receiveBuffer[0] == 0) // Conferência de chegada do último pacote
                    {
                        break;
                    }
                }
                catch (Exception exception)
                {
                    // A timeout or other read error counts as the end of data only if more than
                    // 1500 characters have already arrived; otherwise the call fails. For example,
                    // 4000 characters followed by a one-second silence return normally.
                    if ((packetReceived != null) && (packetReceived.Length > 1500))
                    {
                        break;
                    }
                    else
                    {
                        throw new Exception("Falha ao receber pacote do host " + ipAddressDestination + ":" + port.ToString() + ". " + exception.Message);
                    }
                }
            }

            // Errors while closing are ignored, so the received text is still returned.
            try
            {
                _socket.Close(); // Fecha o socket
            }
            catch
            {
            }
            return packetReceived; // Retorna os dados recebidos
        }
    }
}
