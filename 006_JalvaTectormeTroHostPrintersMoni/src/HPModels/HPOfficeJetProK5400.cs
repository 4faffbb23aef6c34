/*
 * Collects counters and ink cartridge data for a model whose status page is fetched with a
 * hand-built HTTP request over a TCP socket and then cut apart with string searches. The
 * constructor downloads the page into _html, so constructing the object performs network I/O and
 * can throw. LoadCountersList adds the SNMP total and scrapes the page only when that total is not
 * positive. LoadSuppliesList always scrapes four cartridges from the page. Capabilities are fixed:
 * copier and color are supported; fax, duplex and scan are not.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Common;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficeJetProK5400 : HPStatistics
    {
        /// <summary>
        /// Holds the socket of the latest SendPacket call, which creates it and closes it before
        /// returning.
        /// </summary>
        private Socket _socket;
        /// <summary>
        /// The whole HTTP response from LoadHTML, headers included; both Load methods search this
        /// text.
        /// </summary>
        private string _html;
        public HPOfficeJetProK5400(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            LoadHTML();
        }

        #region Counters
        public override void LoadCountersList()
        {
            // The SNMP total is always added, even when it is zero or negative; if the HTML
            // fallback below finds a value, it adds a second Total counter.
            Counter counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            int startPos;
            int endPos;

            if (counter.Total <= 0)
            {
                // A page shorter than 50 characters ends the method with only the SNMP counter
                // recorded.
                if (_html.Length < 50) { return; }

                // The device-details table is searched for first and the accumulated media usage
                // section second; the text up to the next closing table tag becomes the search
                // area.
                startPos = _html.ToLower().IndexOf("tabledevicedetails");
                endPos = 0;

                if (startPos == -1)
                {
                    startPos = _html.ToLower().IndexOf("accumulated media usage");
                    endPos = _html.ToLower().IndexOf("</table>", startPos);
                }

                endPos = _html.ToLower().IndexOf("</table>", startPos);
                string html = _html.Substring(startPos, endPos - startPos);

                // The total label is tried in Portuguese, then English, then Spanish; the first
                // match sets where the search for the value cell starts.
                startPos = html.ToLower().IndexOf("contagem total ");
                if (startPos == -1)
                {
                    startPos = html.ToLower().IndexOf("total page count");
                    if (startPos == -1)
                        startPos = html.ToLower().IndexOf("recuento total de");
                }
                // Adding 4 skips the four characters of "<td>", so the value is the first cell
                // after the label. For example, "<td>\r\n 12 345 </td>" becomes "12345" once CR,
                // LF and spaces are removed.
                startPos = html.ToLower().IndexOf("<td>", startPos) + 4;
                endPos = html.ToLower().IndexOf("</td>", startPos);
                string counterString = html.Substring(startPos, endPos - startPos).Replace("\r", "").Replace("\n", "").Replace(" ", "");

                counter = new Counter(CounterType.Total);
                // An empty cell adds nothing; any other text must be a whole number, or
                // Convert.ToInt32 throws.
                if (counterString != "")
                {
                    counter.Total = Convert.ToInt32(counterString);
                    Statistic.AddCounter(_printerDevice, counter);
                }
            }
        }

        #endregion

        #region Supplies
        /// <summary>
        /// Each cartridge block repeats the same steps: find the color's image name, take the next
        /// table cell as the label, cut the part number from its parentheses, map it to a capacity,
        /// and read the percentage from the page script variable for that color. The blocks run
        /// cyan, magenta, yellow, black, and each adds its supply as soon as it is done. An
        /// exception in a later block therefore leaves the earlier supplies already added.
        /// </summary>
        public override void LoadSuppliesList()
        {
            if (_html != null)
            {
                // A page that is not null but is shorter than 50 characters aborts all four
                // cartridges with an exception.
                if (_html.Length < 50) { throw new Exception("HTML nulo ou menor que 50 caracteres."); }
            }

            Supply supply = new Supply();
            string valeu;
            int startPosition;
            int endPosition;

            #region Cartridge Cyan
            supply = new Supply();
            supply.Description = "Cartridge Cyan ";
            // The first cell after the cyan image holds the cartridge label, which is appended to
            // the description; for example, a cell "X (C9386A)" gives "Cartridge Cyan X (C9386A)".
            startPosition = _html.ToLower().IndexOf("/cyan.gif");
            startPosition = _html.ToLower().IndexOf("<td>", startPosition) + 4;
            endPosition = _html.ToLower().IndexOf("</td>", startPosition);
            supply.Description += _html.Substring(startPosition, endPosition - startPosition);
            supply.ClientControlID = @"/index.htm?cat=info&page=printerInfo/cyan.gif";

            // The part number is the text between the first "(" and the first ")" of the
            // description, for example "C9386A".
            startPosition = supply.Description.ToLower().IndexOf("(") + 1;
            endPosition = supply.Description.ToLower().IndexOf(")");
            supply.PartNumber = supply.Description.Substring(startPosition, endPosition - startPosition);
            supply.Type = SupplyType.InkCartridge;
            supply.ColorantValue = "Cyan";
            // Part numbers are compared in lowercase. Exact matches get fixed capacities (620, 860
            // and 1700 for cyan), any other number containing "xl" gets 1200, and anything else
            // gets -2. The exact checks come first, so a listed number never falls through to the
            // xl rule.
            if (supply.PartNumber.ToLower() == "c9386a")
            {
                supply.MaxCapacity = 620;
            }else if (supply.PartNumber.ToLower() == "c9386an")
            {
                supply.MaxCapacity = 860;
            }else if (supply.PartNumber.ToLower() == "c9391an")
            {
                supply.MaxCapacity = 1700;
            }else if ((supply.PartNumber.ToLower().IndexOf("xl") > -1))
            {
                supply.MaxCapacity = 1200;
            }else
            {
                supply.MaxCapacity = -2;
            }
            // Level is always -3 for these cartridges; only StatusRemain carries a reading from
            // the page.
            supply.Level = -3;

            // The percentage is the value assigned in the page script, found case-insensitively;
            // for example, "var cyanInk = 45;" yields "45" once spaces are removed, and then 45. A
            // value that is not an integer throws.
            startPosition = _html.ToLower().IndexOf("var cyanink");
            startPosition = _html.ToLower().IndexOf("=", startPosition) + 1;
            endPosition = _html.ToLower().IndexOf(";", startPosition);
            valeu = _html.Substring(startPosition, endPosition - startPosition).Replace(" ", "");
            supply.StatusRemain = Convert.ToInt32(valeu);

            Statistic.AddSupply(_printerDevice, supply);
            #endregion

            #region Cartridge Magenta
            supply = new Supply();
            supply.Description = "Cartridge Magenta ";
            startPosition = _html.ToLower().IndexOf("/magenta.gif");
            startPosition = _html.ToLower().IndexOf("<td>", startPosition) + 4;
            endPosition = _html.ToLower().IndexOf("</td>", startPosition);
            supply.Description += _html.Substring(startPosition, endPosition - startPosition);
            supply.ClientControlID = @"/index.htm?cat=info&page=printerInfo/magenta.gif";

            startPosition = supply.Description.ToLower().IndexOf("(") + 1;
            endPosition = supply.Description.ToLower().IndexOf(")");
            supply.PartNumber = supply.Description.Substring(startPosition, endPosition - startPosition);
            supply.Type = SupplyType.InkCartridge;
            supply.ColorantValue = "Magenta";

            // Same steps as cyan, with magenta's own capacities: 620, 860, 1980, and 1200 for
            // other xl numbers.
            if (supply.PartNumber.ToLower() == "c9387a")
            {
                supply.MaxCapacity = 620;
            }
            else if (supply.PartNumber.ToLower() == "c9387an")
            {
                supply.MaxCapacity = 860;
            }
            else if (supply.PartNumber.ToLower() == "c9392an")
            {
                supply.MaxCapacity = 1980;
            }
            else if ((supply.PartNumber.ToLower().IndexOf("xl") > -1))
            {
                supply.MaxCapacity = 1200;
            }
            else
            {
                supply.MaxCapacity = -2;
            }
            supply.Level = -3;

            startPosition = _html.ToLower().IndexOf("var magentaink");
            startPosition = _html.ToLower().IndexOf("=", startPosition) + 1;
            endPosition = _html.ToLower().IndexOf(";", startPosition);
            valeu = _html.Substring(startPosition, endPosition - startPosition).Replace(" ", "");
            supply.StatusRemain = Convert.ToInt32(valeu);

            Statistic.AddSupply(_printerDevice, supply);
            #endregion

            #region Cartridge Yellow
            supply = new Supply();
            supply.Description = "Cartridge Yellow ";
            startPosition = _html.ToLower().IndexOf("/yellow.gif");
            startPosition = _html.ToLower().IndexOf("<td>", startPosition) + 4;
            endPosition = _html.ToLower().IndexOf("</td>", startPosition);
            supply.Description += _html.Substring(startPosition, endPosition - startPosition);
            supply.ClientControlID = @"/index.htm?cat=info&page=printerInfo/yellow.gif";

            startPosition = supply.Description.ToLower().IndexOf("(") + 1;
            endPosition = supply.Description.ToLower().IndexOf(")");
            supply.PartNumber = supply.Description.Substring(startPosition, endPosition - startPosition);
            supply.Type = SupplyType.InkCartridge;
            supply.ColorantValue = "Yellow";
            // Same steps as cyan, with yellow's own capacities: 620, 860, 1540, and 1200 for other
            // xl numbers.
            if (supply.PartNumber.ToLower() == "c9388a")
            {
                supply.MaxCapacity = 620;
            }
            else if (supply.PartNumber.ToLower() == "c9388an")
            {
                supply.MaxCapacity = 860;
            }
            else if (supply.PartNumber.ToLower() == "c9393an")
            {
                supply.MaxCapacity = 1540;
            }
            else if ((supply.PartNumber.ToLower().IndexOf("xl") > -1))
            {
                supply.MaxCapacity = 1200;
            }
            else
            {
                supply.MaxCapacity = -2;
            }
            supply.Level = -3;

            startPosition = _html.ToLower().IndexOf("var yellowink");
            startPosition = _html.ToLower().IndexOf("=", startPosition) + 1;
            endPosition = _html.ToLower().IndexOf(";", startPosition);
            valeu = _html.Substring(startPosition, endPosition - startPosition).Replace(" ", "");
            supply.StatusRemain = Convert.ToInt32(valeu);

            Statistic.AddSupply(_printerDevice, supply);
            #endregion

            #region Cartridge Black
            supply = new Supply();
            supply.Description = "Cartridge Black ";
            startPosition = _html.ToLower().IndexOf("/black.gif");
            startPosition = _html.ToLower().IndexOf("<td>", startPosition) + 4;
            endPosition = _html.ToLower().IndexOf("</td>", startPosition);
            supply.Description += _html.Substring(startPosition, endPosition - startPosition);
            supply.ClientControlID = @"/index.htm?cat=info&page=printerInfo/black.gif";

            startPosition = supply.Description.ToLower().IndexOf("(") + 1;
            endPosition = supply.Description.ToLower().IndexOf(")");
            supply.PartNumber = supply.Description.Substring(startPosition, endPosition - startPosition);
            supply.Type = SupplyType.InkCartridge;
            supply.ColorantValue = "Black";
            // Black has its own capacities: 820, 850, 2450, and 2350 for other xl numbers.
            if (supply.PartNumber.ToLower() == "c9385a")
            {
                supply.MaxCapacity = 820;
            }
            else if (supply.PartNumber.ToLower() == "c9385an")
            {
                supply.MaxCapacity = 850;
            }
            else if (supply.PartNumber.ToLower() == "c9396an")
            {
                supply.MaxCapacity = 2450;
            }
            else if ((supply.PartNumber.ToLower().IndexOf("xl") > -1))
            {
                supply.MaxCapacity = 2350;
            }
            else
            {
                supply.MaxCapacity = -2;
            }
            supply.Level = -3;

            startPosition = _html.ToLower().IndexOf("var blackink");
            startPosition = _html.ToLower().IndexOf("=", startPosition) + 1;
            endPosition = _html.ToLower().IndexOf(";", startPosition);
            valeu = _html.Substring(startPosition, endPosition - startPosition).Replace(" ", "");
            supply.StatusRemain = Convert.ToInt32(valeu);

            Statistic.AddSupply(_printerDevice, supply);
            #endregion
        }
        #endregion
        #region Supported Features
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }
        #endregion

        #region Suporte a Web

        private void LoadHTML()
        {
            // Builds a minimal HTTP/1.1 GET for the printer info page by hand. The Host header
            // uses the resolved address, and the request always goes to port 80.
            byte[] method = System.Text.Encoding.UTF8.GetBytes("GET /index.htm?cat=info&page=printerInfo HTTP/1.1");
            byte[] accept = System.Text.Encoding.UTF8.GetBytes("Accept: image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, application/x-shockwave-flash, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, */*");
            byte[] language = System.Text.Encoding.UTF8.GetBytes("Accept-Language: pt-br");
            byte[] encoding = System.Text.Encoding.UTF8.GetBytes("Accept-Encoding: identity");
            byte[] useragent = System.Text.Encoding.UTF8.GetBytes("User-Agent: Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322; InfoPath.1)");
            byte[] host = System.Text.Encoding.UTF8.GetBytes("Host: " + _printerDevice.IpAddressResolved);
            byte[] connection = System.Text.Encoding.UTF8.GetBytes("Connection: Keep-Alive");

            List<byte> packet = new List<byte>();

            foreach (byte b in method) { packet.Add(b); }
            // Each header line ends with CR LF (13, 10), as HTTP requires.
            packet.Add(13); packet.Add(10);
            foreach (byte b in accept) { packet.Add(b); }
            packet.Add(13); packet.Add(10);
            foreach (byte b in language) { packet.Add(b); }
            packet.Add(13); packet.Add(10);
            foreach (byte b in encoding) { packet.Add(b); }
            packet.Add(13); packet.Add(10);
            foreach (byte b in host) { packet.Add(b); }
            packet.Add(13); packet.Add(10);
            foreach (byte b in connection) { packet.Add(b); }
            packet.Add(13); packet.Add(10);

            // The extra CR LF after the last header ends the header block; without it the server
            // would keep waiting for more header lines.
            packet.Add(13); packet.Add(10);

            _html = SendPacket(packet.ToArray(), _printerDevice.IpAddressResolved, 80);
        }
        /// <summary>
        /// Connects, sends the request and reads until a receive returns no data or fails.
        /// ipAddressDestination must be an IPv4 literal, because it is parsed with IPAddress.Parse
        /// for the endpoint and the socket is created for InterNetwork.
        /// </summary>
        private string SendPacket(byte[] packet, string ipAddressDestination, int port)
        {
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.DontFragment = true;
            IPEndPoint remoteEndPoint = new IPEndPoint(IPAddress.Parse(ipAddressDestination), port);

            #region Conecta ao host remoto
            try
            {
                _socket.Connect(ipAddressDestination, port);//Server IP
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao se conectar ao host " + ipAddressDestination + ":" + port.ToString() + ". " + ex.Message);
            }
            #endregion

            #region Envia pacote ao host remoto
            try
            {
                _socket.SendTo(packet, SocketFlags.None, remoteEndPoint);
                // The 5000 ms receive timeout is set after the send but before any receive, so
                // each ReceiveFrom below waits at most 5 seconds.
                _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 5000);
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao enviar pacote ao host " + ipAddressDestination + ":" + port.ToString() + ". " + ex.Message);
            }
            #endregion

            #region Recebe retorno do host remoto
            IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
            EndPoint servEnd = (EndPoint)remote;
            string objectReturn = "";
            while (true)
            {
                try
                {
                    // A fresh, zeroed buffer for each read means buffer[0] is 0 when a read
                    // returns no bytes, which happens once the server closes the connection, and
                    // that ends the loop. A chunk whose first byte is 0 also ends it.
                    byte[] buffer = new byte[10000];
                    int recv = _socket.ReceiveFrom(buffer, ref servEnd);
                    objectReturn += Encoding.UTF8.GetString(buffer, 0, recv);

                    if (buffer[0] == 0)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // On a receive failure such as the timeout, more than 1500 characters already
                    // received are treated as a complete page and returned; anything shorter is
                    // rethrown with the host and port in the message.
                    if (objectReturn != null)
                    {
                        if (objectReturn.Length > 1500) { break; }
                    }
                    throw new Exception("Falha ao receber pacote do host " + ipAddressDestination + ":" + port.ToString() + ". " + ex.Message);
                }
            }
            #endregion
            #region Fecha conexão
            // Errors while closing are ignored so that the received page is still returned.
            try { _socket.Close(); }
            catch { }
            #endregion
            return (objectReturn);
        }
        #endregion
    }
}
