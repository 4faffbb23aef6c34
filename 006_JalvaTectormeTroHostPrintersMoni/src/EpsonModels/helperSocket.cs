using System;
using System.Net.Sockets;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    /// <summary>
    /// Raw socket to an Epson receipt printer (port 9100). Requests are ESC/POS commands; the
    /// printer answers with a '_' header, the text, and a NUL terminator.
    /// </summary>
    public class helperSocket
    {
        private const int Port = 9100;
        private const int TimeOut = 3000;

        private TcpClient _client;

        public helperSocket(string ipAddress)
        {
            _client = new TcpClient();
            _client.ReceiveTimeout = TimeOut;
            _client.SendTimeout = TimeOut;
            _client.Connect(ipAddress, Port);
        }

        /// <summary>
        /// Sends one command and returns the text of the printer's answer.
        /// </summary>
        public string getPrinterInformation(byte[] request)
        {
            NetworkStream stream = _client.GetStream();
            stream.Write(request, 0, request.Length);

            StringBuilder answer = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) > 0)
            {
                // The header byte opens the answer; the terminator ends it.
                if (answer.Length == 0 && b == '_')
                    continue;
                answer.Append((char)b);
            }

            return answer.ToString();
        }

        /// <summary>
        /// Sends a maintenance counter request and returns its value; an answer that is not a
        /// number gives 0.
        /// </summary>
        public int GetCounterValues(byte[] request)
        {
            int value;
            if (int.TryParse(getPrinterInformation(request).Trim(), out value))
                return value;
            return 0;
        }

        public void dispose()
        {
            if (_client != null)
            {
                _client.Close();
                _client = null;
            }
        }
    }
}
