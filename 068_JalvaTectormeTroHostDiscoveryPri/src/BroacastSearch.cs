using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System.Diagnostics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business
{
    /// <summary>
    /// Sends one SNMP request per community to a single broadcast address and raises
    /// FoundPrinterDeviceEvent for each reply, using one socket shared by a sender thread and a
    /// receiver thread.
    /// </summary>
    public class BroacastSearch
    {
        private IPBroadcast _ipBroadcast;
        private Socket _socket;
        private EndPoint _endPoint;
        private string[] _communities;

        public BroacastSearch(IPBroadcast ipBroadcast, string[] communities)
        {
            _communities = communities;
            _ipBroadcast = ipBroadcast;
        }

        public delegate void FindPrinterDevice(string ip, string snmpCommunity);
        public event FindPrinterDevice FoundPrinterDeviceEvent;

        public void Start()
        {
            Execute();
        }

        /// <summary>
        /// Setting _socket to null is what ends the send loop and the receive loop, and closing it
        /// makes a blocked ReceiveFrom throw, which the receive loop treats as the end. The socket
        /// is never connected (it sends with SendTo), and Mono refuses to shut down one that is not.
        /// </summary>
        public void Cancel()
        {
            if (_socket != null)
            {
                if (_socket.Connected) _socket.Shutdown(SocketShutdown.Both);
                _socket.Close(0);
            }
            _socket = null;
        }

        private void Execute()
        {
            IPEndPoint serverIEP = new IPEndPoint(IPAddress.Parse(_ipBroadcast.IPAddress), 161);

            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Without it the send to a broadcast address is refused.
            _socket.EnableBroadcast = true;
            // Send and receive timeouts are given in milliseconds, so a receive with no reply
            // after 1000 ms (the wait of the range search's SNMP requests) throws and ends
            // ReceivePackage.
            _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 10);
            _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1000);

            _endPoint = serverIEP;

            IPEndPoint clientIEP = new IPEndPoint(IPAddress.Any, 0);
            // Binding to any local address on an ephemeral port lets replies sent back to that
            // port arrive on this socket.
            _socket.Bind(clientIEP);

            // Execute returns once both threads are started, so Start does not wait for replies to
            // come in.
            Thread thSend = new Thread(new ThreadStart(SendPackage));
            thSend.Start();

            Thread thRev = new Thread(new ThreadStart(ReceivePackage));
            thRev.Start();
        }

        private void SendPackage()
        {
            foreach (string community in _communities)
            {
                if (_socket == null)
                {
                    break;
                }

                try
                {
                    _socket.SendTo(PreparePackage(community), _endPoint);
                }
                catch (SocketException soc)
                {
                    TraceHelper.WriteInEventVwr(string.Format("Error sending broadcast package. Socket error code: {0}\r\n", soc.ErrorCode) + soc.ToString(), EventLogEntryType.Error);
                }
                catch (Exception e)
                {
                    TraceHelper.WriteInEventVwr("Error sending broadcast package. \r\n" + e.ToString(), EventLogEntryType.Error);
                }
            }
        }

        private byte[] PreparePackage(string community)
        {
            // Template packet with the community, length fields and OID left empty, to be filled
            // in by SetVars.
            List<byte> prePacket = new List<byte>(new byte[] { 48, 0x00, 0x02, 0x01, 0x00, 0x04, 0x00, 0xA0, 0x00, 0x02, 0x04, 1, 0, 0, 0, 2, 1, 0, 2, 1, 0, 48, 0x00, 48, 0x00, 6, 0x00, 43, 0x05, 0x00 });

            this.SetVars(prePacket, community, new byte[] { 6, 1, 2, 1, 1 });

            return prePacket.ToArray();
        }

        /// <summary>
        /// Insertion at index 28 is done before the community is inserted at index 7, so that 28
        /// and the offsets counted back from it still refer to the template's positions.
        /// </summary>
        private void SetVars(List<Byte> prePacket, string community, byte[] oidArray)
        {
            prePacket.InsertRange(28, oidArray);
            // Each length byte is worked out from the OID length; with the five-byte OID used here
            // the values are 6, 10, 12 and 27.
            prePacket[28 - 2] = (byte)(oidArray.Length + 1);
            prePacket[28 - 4] = (byte)(oidArray.Length + 5);
            prePacket[28 - 6] = (byte)(oidArray.Length + 6 + 1);
            prePacket[8] = (byte)(oidArray.Length + 6 + 14 + 1);
            prePacket.InsertRange(7, Encoding.ASCII.GetBytes(community));
            prePacket[6] = (byte)(Encoding.ASCII.GetByteCount(community));
            // The outer length excludes the first two bytes; a single length byte only holds
            // values below 128, which is why larger packets are rejected.
            prePacket[1] = (byte)(prePacket.Count - 2);
            if (prePacket.Count > 128)
                throw new Exception("Lógia não completa, essa requisição não irá funcionar corretamente");
        }

        private void ReceivePackage()
        {
            byte[] data = new byte[1024];
            EndPoint senderIEP = new IPEndPoint(IPAddress.Any, 0);
            // The loop runs until Cancel clears _socket or a receive throws, including on timeout,
            // so a single quiet interval of 1000 ms ends it.
            while (_socket != null)
            {
                try
                {
                    _socket.ReceiveFrom(data, ref senderIEP);
                    // The sender address is cut at the first ':' to keep only the IPv4 part and
                    // drop the port.
                    FoundPrinterDeviceEvent(senderIEP.ToString().Split(':').GetValue(0).ToString(), GetCommunityFromSNMPPacket(data));
                }
                catch
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the community string from a reply, assuming its length byte is at offset 6 and the
        /// text begins at offset 7, with a second layout whose length byte is at offset 8.
        /// </summary>
        private string GetCommunityFromSNMPPacket(byte[] pac)
        {
            string ret = null;
            int size = Convert.ToInt32(pac[6]);
            // When the length byte at offset 6 is zero and bytes 2 and 3 are 0 and 0x27, the
            // community length is read from offset 8 and the text begins at offset 9.
            if (size == 0 && pac[2] == 0 && pac[3] == 0x27)
            {
                size = pac[8];
                for (int i = 0; i < size; i++)
                {
                    ret += ((char)pac[9 + i]).ToString();
                }
                return ret;
            }
            else
            {
                for (int i = 0; i < size; i++)
                {
                    ret += ((char)pac[7 + i]).ToString();
                }
            }
            // Returns null when the length is zero.
            return ret;
        }
    }
}
