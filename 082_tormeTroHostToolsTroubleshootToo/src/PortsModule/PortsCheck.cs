/*
 * Probes a single IPv4 port over TCP or UDP and reports the outcome as localized text. The
 * constructor applies the culture read by LanguageSetting, so it is in place before the tests read
 * ResourceHelper text. Each test opens its own socket and maps success, error code 10061 and other
 * socket errors to different messages.
 */
using JalvaTec.Core.Globalization;
using tormeTro.Host.Tools.TroubleshootTool.Language;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace tormeTro.Host.Tools.TroubleshootTool.PortsModule
{
    public class PortsCheck
    {
        string _culture;
        public PortsCheck()
        {
            _culture = LanguageSetting.LoadCulture();
            GlobalizationSettings.InitializeCulture(new CultureInfo(_culture), new CultureInfo(_culture));
        }
        /// <summary>
        /// A connected socket gives the "Opened(InUse)" text. An unparsable address throws
        /// FormatException, which is not caught here and reaches the caller.
        /// </summary>
        public string TestTCP(string ipAddress, int portno)
        {
            try
            {
                //cria a string com o IP
                IPAddress ipAdd = IPAddress.Parse(ipAddress);
                //Conecta em um host remoto e outra porta indicados
                Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Blocks until the connect attempt succeeds or raises a SocketException.
                s.Connect(ipAdd, portno);
                if (s.Connected)
                {
                    s.Close();
                    return ResourceHelper.GetString("Opened") + "(" +
                        ResourceHelper.GetString("InUse") + ")";

                }
            }
            catch (SocketException ex)
            {
                if (ex.ErrorCode == 10061)
                {

                    return ResourceHelper.GetString("Closed");
                }
                else
                {
                    return ex.Message;
                }
            }
            // Reached only if Connect returns without Connected being true.
            return "";
        }

        /// <summary>
        /// Same flow as TestTCP with a datagram socket. Success returns "Available", 10061 returns
        /// "NotAvailable", and other socket errors return their message.
        /// </summary>
        public string TestUDP(string ipAddress, int portno)
        {
            try
            {
                //cria a string com o IP
                IPAddress ipAdd = IPAddress.Parse(ipAddress);
                //Conecta em um host remoto e outra porta indicados
                Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                s.Connect(ipAdd, portno);
                if (s.Connected)
                {
                    s.Close();
                    return ResourceHelper.GetString("Available");
                }
            }
            catch (SocketException ex)
            {
                if (ex.ErrorCode == 10061)
                {
                    return ResourceHelper.GetString("NotAvailable");
                    
                }
                else
                {
                    return ex.Message;
                }
            }
            return "";
        }
    }
}
