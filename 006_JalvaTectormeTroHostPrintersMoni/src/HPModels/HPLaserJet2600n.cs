/*
 * Collects the serial number, toner data and page counters for this model by scraping three of its
 * web pages, fetched with the device's HTTP credentials and parsed by fixed label text and fixed
 * character offsets. LoadSuppliesList runs the base supply load first. It then reads each colour's
 * serial number from the supply status page and its percentage from the device status page, and
 * writes both into the matching toner entries of SuppliesList. LoadCountersList recognises an
 * English and a Portuguese configuration page and adds one basic counter with total, colour and
 * mono counts. Each fetch stores its page in _html. LoadHTML and SendPacket fetch the
 * configuration page over a raw TCP socket instead of HttpInspector.
 */
using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJet2600n : HPStatistics
    {
        /// <summary>
        /// Holds the connection opened by the latest SendPacket call.
        /// </summary>
        private Socket _socket;
        /// <summary>
        /// Holds the most recently fetched page; each fetch overwrites it.
        /// </summary>
        private string _html;
        private HtmlDocument resultat = new HtmlDocument();
        private string _urlCounters;
        private string _urlSupplies;
        private string _urlSuppliesserial;

        public HPLaserJet2600n(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // All three page addresses use plain http, the default port and the resolved IP
            // address.
            _urlCounters = "http://" + printerDevice.IpAddressResolved + "/SSI/configuration_info.htm";
            _urlSupplies = "http://" + printerDevice.IpAddressResolved + "/SSI/device_status_info.htm";
            _urlSuppliesserial = "http://" + printerDevice.IpAddressResolved + "/SSI/supply_status_info.htm";
        }

        public override string GetSerialNumber()
        {
            var http = new HttpInspector(_urlSupplies, _printerDevice.HttpCredential.UserName,
                _printerDevice.HttpCredential.Password);
            _html = http.RequestHTML();
            var result = _html;

            int pos = 0;
            int dot = 0;

            // The skip covers the label plus its closing </font></td>, so pos lands just after
            // that tag, and the value runs to the next </font></td>.
            pos = result.ToLower().IndexOf("rie do produto:") + "rie do produto:</font></td>".Length;
            dot = result.ToLower().IndexOf("</font></td>", pos);

            var temp = result.Substring(pos, dot - pos);

            // Inside that cell, the text after the first "> is the serial. For example, a cell
            // reading <td><font x="y">AB12 gives AB12 after Trim and removal of %.
            pos = temp.ToLower().IndexOf("\">") + "\">".Length;

            return temp.Substring(pos, temp.Length - pos).Trim().Replace("%", "");
        }

        public override void LoadSuppliesList()
        {
            // Runs first. The loop at the end only updates supplies already in SuppliesList,
            // matched by ColorantValue and Type.
            base.LoadSuppliesList();

            var http = new HttpInspector(_urlSupplies, _printerDevice.HttpCredential.UserName,
                _printerDevice.HttpCredential.Password);
            _html = http.RequestHTML();
            var result = _html;

            int pos = 0;
            int dot = 0;
            string blacklevel = "";
            string cyanlevel = "";
            string yellowlevel = "";
            string magentalevel = "";

            // Despite their names, the four *level strings become each toner's SerialNumber below.
            // A parse failure is rethrown unchanged, so the method ends before the status page is
            // read.
            try
            {
                HttpInspector http2 = new HttpInspector(_urlSuppliesserial, _printerDevice.HttpCredential.UserName,
                    _printerDevice.HttpCredential.Password);
                string HTML2 = http2.RequestHTML();

                /**********Black********/

                pos = HTML2.ToLower().IndexOf("em preto");
                // Each colour's block runs from its label to the first "impressas com este
                // suprimento:" after it, and the serial sits inside that block.
                dot = HTML2.ToLower().IndexOf("impressas com este suprimento:", pos);
                var HTMLcolor2 = HTML2.Substring(pos, dot - pos);

                // Only the prefix "mero de s" is searched for, but the skip is the length of "mero
                // de série:</font></p>", 25 characters, so pos lands after that closing tag.
                pos = HTMLcolor2.ToLower().IndexOf("mero de s") + "mero de série:</font></p>".Length;
                dot = HTMLcolor2.ToLower().IndexOf("</font></p>", pos);
                var levelHtml = HTMLcolor2.Substring(pos, dot - pos);

                // The 16-character skip, the length of font class="if">, only lands on the value
                // when the class attribute value is two characters long. The rest, trimmed and
                // stripped of %, is the serial.
                pos = levelHtml.ToLower().IndexOf("font class=") + "font class=\"if\">".Length;
                blacklevel = levelHtml.Substring(pos, levelHtml.Length - pos).Trim().Replace("%", "");

                /**********Yellow********/

                pos = HTML2.ToLower().IndexOf("em amarelo");
                // Searching from the yellow label keeps the end marker inside yellow's own block.
                // Cyan and magenta then repeat the same steps with their own labels.
                dot = HTML2.ToLower().IndexOf("impressas com este suprimento:", pos);
                HTMLcolor2 = HTML2.Substring(pos, dot - pos);

                pos = HTMLcolor2.ToLower().IndexOf("mero de s") + "mero de série:</font></p>".Length;
                dot = HTMLcolor2.ToLower().IndexOf("</font></p>", pos);
                levelHtml = HTMLcolor2.Substring(pos, dot - pos);

                pos = levelHtml.ToLower().IndexOf("font class=") + "font class=\"if\">".Length;
                yellowlevel = levelHtml.Substring(pos, levelHtml.Length - pos).Trim().Replace("%", "");

                /******Cyan********/

                pos = HTML2.ToLower().IndexOf("em ciano");
                dot = HTML2.ToLower().IndexOf("impressas com este suprimento:", pos);
                HTMLcolor2 = HTML2.Substring(pos, dot - pos);

                pos = HTMLcolor2.ToLower().IndexOf("mero de s") + "mero de série:</font></p>".Length;
                dot = HTMLcolor2.ToLower().IndexOf("</font></p>", pos);
                levelHtml = HTMLcolor2.Substring(pos, dot - pos);

                pos = levelHtml.ToLower().IndexOf("font class=") + "font class=\"if\">".Length;
                cyanlevel = levelHtml.Substring(pos, levelHtml.Length - pos).Trim().Replace("%", "");
                /*****Magenta******/

                pos = HTML2.ToLower().IndexOf("em magenta");
                dot = HTML2.ToLower().IndexOf("impressas com este suprimento:", pos);
                HTMLcolor2 = HTML2.Substring(pos, dot - pos);

                pos = HTMLcolor2.ToLower().IndexOf("mero de s") + "mero de série:</font></p>".Length;
                dot = HTMLcolor2.ToLower().IndexOf("</font></p>", pos);
                levelHtml = HTMLcolor2.Substring(pos, dot - pos);

                pos = levelHtml.ToLower().IndexOf("font class=") + "font class=\"if\">".Length;
                magentalevel = levelHtml.Substring(pos, levelHtml.Length - pos).Trim().Replace("%", "");
            }
            catch (Exception)
            {
                throw;
            }

            try
            {
                // The status table is bounded by the "suprimentos" and "rede" headings. Each
                // colour label is followed by five &nbsp; entities before the percentage.
                pos = result.ToLower().IndexOf("suprimentos");
                // "rede" is searched only from pos onward, so an earlier occurrence cannot cut the
                // table short.
                dot = result.ToLower().IndexOf("rede", pos);

                var temp = result.Substring(pos, dot - pos);

                // With "preto" at index 200 in temp, pos becomes 235: 5 characters for the label
                // plus 30 for the entities. Text such as " 45%" up to the next </font></td>
                // becomes "45".
                pos = temp.ToLower().IndexOf("preto") + "PRETO&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;".Length;
                dot = temp.ToLower().IndexOf("</font></td>", pos);
                var blackStatus = temp.Substring(pos, dot - pos).Trim().Replace("%", "");

                // Each colour is searched from the start of temp, so the first occurrence of its
                // lower-cased name inside the table is used.
                pos = temp.ToLower().IndexOf("ciano") + "CIANO&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;".Length;
                dot = temp.ToLower().IndexOf("</font></td>", pos);
                var cyanStatus = temp.Substring(pos, dot - pos).Trim().Replace("%", "");

                pos = temp.ToLower().IndexOf("amarelo") + "AMARELO&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;".Length;
                dot = temp.ToLower().IndexOf("</font></td>", pos);
                var yellowStatus = temp.Substring(pos, dot - pos).Trim().Replace("%", "");

                pos = temp.ToLower().IndexOf("magenta") + "MAGENTA&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;".Length;
                dot = temp.ToLower().IndexOf("</font></td>", pos);
                var magentaStatus = temp.Substring(pos, dot - pos).Trim().Replace("%", "");

                foreach (Supply supply in _printerDevice.SuppliesList)
                {
                    // ColorantValue is compared without regard to case and must not be null. Only
                    // Toner entries change; other supplies keep what the base load set.
                    if (supply.ColorantValue.ToLower() == "black" && supply.Type == SupplyType.Toner)
                    {
                        supply.MaxCapacity = -2;
                        // StatusRemain and Level both get the page percentage. Convert.ToInt32
                        // throws on non-numeric text, and the catch rethrows it.
                        supply.StatusRemain = Convert.ToInt32(blackStatus);
                        supply.SerialNumber = blacklevel;
                        supply.Level = supply.StatusRemain;
                    }

                    if (supply.ColorantValue.ToLower() == "cyan" && supply.Type == SupplyType.Toner)
                    {
                        supply.MaxCapacity = -2;
                        supply.SerialNumber = cyanlevel;
                        supply.StatusRemain = Convert.ToInt32(cyanStatus);
                        supply.Level = supply.StatusRemain;
                    }

                    if (supply.ColorantValue.ToLower() == "yellow" && supply.Type == SupplyType.Toner)
                    {
                        supply.MaxCapacity = -2;
                        supply.SerialNumber = yellowlevel;
                        supply.StatusRemain = Convert.ToInt32(yellowStatus);
                        supply.Level = supply.StatusRemain;
                    }

                    if (supply.ColorantValue.ToLower() == "magenta" && supply.Type == SupplyType.Toner)
                    {
                        supply.MaxCapacity = -2;
                        supply.SerialNumber = magentalevel;
                        supply.StatusRemain = Convert.ToInt32(magentaStatus);
                        supply.Level = supply.StatusRemain;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override void LoadCountersList()
        {
            var http = new HttpInspector(_urlCounters, _printerDevice.HttpCredential.UserName,
                _printerDevice.HttpCredential.Password);
            _html = http.RequestHTML();
            var result = _html;

            int pos = 0;
            int dot = 0;

            // The English page is tried first, and its branch returns after adding the counter, so
            // the Portuguese branch runs only when "page" is absent. If neither marker is present,
            // no counter is added.
            if (result.ToLower().IndexOf("page") > -1)
            {
                pos = result.ToLower().IndexOf("page");
                dot = result.ToLower().IndexOf("mispicked", pos);

                var temp = result.Substring(pos, dot - pos);

                var totalCounter = new Counter(CounterType.Basic);

                // The skip is the length of the full label and cell markup, plus 1. It lands on
                // the number only if the page has exactly that markup, including the four spaces
                // between the cells.
                pos = temp.ToLower().IndexOf("total pages") +
                      "Total Pages Printed:</font></td>    <td><font size=\"2\" face=\"Helvetica,Arial\">".Length + 1;
                dot = temp.ToLower().IndexOf("</font></td>", pos);

                temp.Substring(pos, dot - pos).Trim();

                totalCounter.Total = Convert.ToInt32(temp.Substring(pos, dot - pos).Trim());

                pos = temp.ToLower().IndexOf("color pages") +
                      "Color Pages Printed:</font></td>    <td><font size=\"2\" face=\"Helvetica,Arial\">".Length + 1;
                dot = temp.ToLower().IndexOf("</font></td>", pos);

                totalCounter.Color = Convert.ToInt32(temp.Substring(pos, dot - pos).Trim());

                temp.Substring(pos, dot - pos).Trim();

                // Mono is derived: a Total of 1200 and a Color of 300 give a Mono of 900.
                totalCounter.Mono = totalCounter.Total - totalCounter.Color;

                Statistic.AddCounter(_printerDevice, totalCounter);
                return;
            }

            if (result.ToLower().IndexOf("inas impressas") > -1)
            {
                // The block starts at the "contagens de p" heading, not at the "inas impressas"
                // marker tested above, and ends at "incorretamente".
                pos = result.ToLower().IndexOf("contagens de p");
                dot = result.ToLower().IndexOf("incorretamente", pos);

                var temp = result.Substring(pos, dot - pos);

                var totalCounter = new Counter(CounterType.Basic);

                // Same offset rule as the English page: the Portuguese label's markup length plus
                // 1.
                pos = temp.ToLower().IndexOf("total de p") +
                      "Total de páginas impressas:</font></td>    <td><font size=\"2\" face=\"Helvetica,Arial\">".Length + 1;
                dot = temp.ToLower().IndexOf("</font></td>", pos);

                temp.Substring(pos, dot - pos).Trim();

                totalCounter.Total = Convert.ToInt32(temp.Substring(pos, dot - pos).Trim());

                pos = temp.ToLower().IndexOf("ginas coloridas") +
                      "ginas coloridas impressas:</font></td>    <td><font size=\"2\" face=\"Helvetica,Arial\">".Length + 1;
                dot = temp.ToLower().IndexOf("</font></td>", pos);

                totalCounter.Color = Convert.ToInt32(temp.Substring(pos, dot - pos).Trim());

                temp.Substring(pos, dot - pos).Trim();

                totalCounter.Mono = totalCounter.Total - totalCounter.Color;

                Statistic.AddCounter(_printerDevice, totalCounter);
            }
        }

        private void LoadHTML()
        {
            // Builds a raw HTTP/1.1 GET for the configuration page byte by byte. Each line is
            // followed by CR LF (13, 10), and the request is sent to port 80.
            byte[] myByteRequest1 = Encoding.UTF8.GetBytes("GET /SSI/configuration_info.htm HTTP/1.1");

            byte[] myByteRequest2 =
                Encoding.UTF8.GetBytes("Accept: image/gif, image/x-xbitmap, image/jpeg, image/pjpeg, */*");

            byte[] myByteRequest3 = Encoding.UTF8.GetBytes("Accept-Language: pt");
            byte[] myByteRequest4 = Encoding.UTF8.GetBytes("UA-CPU: x86");
            byte[] myByteRequest5 = Encoding.UTF8.GetBytes("Accept-Encoding: identity");

            byte[] myByteRequest6 = Encoding.UTF8.GetBytes("User-Agent: Mozilla/4.0 (compatible; MSIE 7.0; " +
                                                           "Windows NT 6.0; SLCC1; .NET CLR 2.0.50727)");

            // HTTP/1.1 requires a Host header; the resolved IP address fills it.
            byte[] myByteRequest7 = Encoding.UTF8.GetBytes("Host: " + _printerDevice.IpAddressResolved);
            byte[] myByteRequest8 = Encoding.UTF8.GetBytes("Connection: Keep-Alive");

            var bl = new List<byte>();

            foreach (byte b in myByteRequest1)
            {
                bl.Add(b);
            }

            bl.Add(13);
            bl.Add(10);

            foreach (byte b in myByteRequest2)
            {
                bl.Add(b);
            }

            bl.Add(13);
            bl.Add(10);

            foreach (byte b in myByteRequest3)
            {
                bl.Add(b);
            }

            bl.Add(13);
            bl.Add(10);

            foreach (byte b in myByteRequest4)
            {
                bl.Add(b);
            }

            bl.Add(13);
            bl.Add(10);

            foreach (byte b in myByteRequest5)
            {
                bl.Add(b);
            }

            bl.Add(13);
            bl.Add(10);

            foreach (byte b in myByteRequest7)
            {
                bl.Add(b);
            }

            bl.Add(13);
            bl.Add(10);

            foreach (byte b in myByteRequest8)
            {
                bl.Add(b);
            }

            // Two CR LF pairs here: the first ends the Connection line, and the second is the
            // empty line that ends the header block, without which the server keeps waiting for
            // headers.
            bl.Add(13);
            bl.Add(10);
            bl.Add(13);
            bl.Add(10);

            // The full response, status line and headers included, replaces _html.
            _html = SendPacket(bl.ToArray(), _printerDevice.IpAddressResolved, 80);
        }

        private string SendPacket(byte[] packet, string ipAddressDestination, int port)
        {
            // A new socket is created for each call and replaces the previous _socket reference.
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.DontFragment = true;

            // IPAddress.Parse needs a literal IP address, so a host name throws FormatException
            // before any connection attempt.
            var iep = new IPEndPoint(IPAddress.Parse(ipAddressDestination), port);

            try
            {
                _socket.Connect(ipAddressDestination, port);
            }
            catch (Exception e)
            {
                // Connection failures are rethrown as a plain Exception whose message carries the
                // host, the port and the original message.
                throw new Exception("Falha ao se conectar ao host " + ipAddressDestination + ":" + port + ". " +
                                    e.Message);
            }

            try
            {
                _socket.SendTo(packet, SocketFlags.None, iep);
                // The 1000 ms receive timeout is set after sending and governs each read in the
                // loop below.
                _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1000);
            }
            catch (Exception exc)
            {
                throw new Exception("Falha ao enviar pacote ao host " + ipAddressDestination + ":" + port + ". " +
                                    exc.Message);
            }

            EndPoint ep = new IPEndPoint(IPAddress.Any, 0);
            var result = "";

            while (true)
            {
                try
                {
                    // Each read gets a fresh 10000-byte buffer, and only the bytes actually
                    // received are decoded and appended.
                    byte[] byteRecived = new byte[10000];
                    int recived = _socket.ReceiveFrom(byteRecived, ref ep);
                    result += Encoding.UTF8.GetString(byteRecived, 0, recived);

                    // A read that returns 0 bytes, as when the server closes the connection,
                    // leaves the fresh buffer's first byte at 0 and ends the loop. A chunk that
                    // starts with a 0 byte ends it too.
                    if (byteRecived[0] == 0x00)
                    {
                        break;
                    }
                }
                catch (Exception exc)
                {
                    if (result != null)
                    {
                        // A failure, such as the timeout expiring on a kept-alive connection,
                        // counts as the end of the response once more than 1500 characters have
                        // arrived; otherwise it is rethrown wrapped.
                        if (result.Length > 1500)
                            break;
                    }

                    throw new Exception("Falha ao receber pacote do host " + ipAddressDestination + ":" + port + ". " +
                                        exc.Message);
                }
            }

            try
            {
                // Errors while closing are ignored, so the collected text is still returned.
                _socket.Close();
            }
            catch
            {
            }

            return result;
        }
    }
}
