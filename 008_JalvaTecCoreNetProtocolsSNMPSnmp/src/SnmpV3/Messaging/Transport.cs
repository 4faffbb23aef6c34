using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// One request/reply exchange over UDP.
    /// </summary>
    internal static class Transport
    {
        /// <summary>
        /// Sends request and waits up to timeout ms for a reply from the receiver's address that
        /// carries messageId; other datagrams are dropped. Without one the same bytes are sent
        /// again, retries more times, on the same socket (so a late reply to an earlier send still
        /// counts). A timeout of zero or less waits 300 ms, as the version 1 manager does.
        /// </summary>
        internal static byte[] Exchange(byte[] request, IPEndPoint receiver, int timeout, int retries, int messageId)
        {
            int wait = timeout > 0 ? timeout : 300;
            int attempts = Math.Max(retries, 0) + 1;
            IPAddress any = receiver.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any;

            using (Socket socket = new Socket(receiver.AddressFamily, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Bind(new IPEndPoint(any, 0));
                byte[] buffer = new byte[65536];

                for (int attempt = 0; attempt < attempts; attempt++)
                {
                    socket.SendTo(request, receiver);
                    Stopwatch watch = Stopwatch.StartNew();
                    while (true)
                    {
                        long left = wait - watch.ElapsedMilliseconds;
                        if (left <= 0 || !socket.Poll((int)left * 1000, SelectMode.SelectRead))
                        {
                            break;
                        }

                        EndPoint from = new IPEndPoint(any, 0);
                        int count;
                        try
                        {
                            count = socket.ReceiveFrom(buffer, ref from);
                        }
                        catch (SocketException)
                        {
                            // The system reported the port unreachable: go on to the next send.
                            break;
                        }

                        if (!((IPEndPoint)from).Address.Equals(receiver.Address))
                        {
                            continue;
                        }
                        byte[] reply = new byte[count];
                        Array.Copy(buffer, reply, count);
                        if (MessageCodec.ReadMessageId(reply) == messageId)
                        {
                            return reply;
                        }
                    }
                }
            }

            throw new TimeoutException("No SNMP reply from " + receiver + " after " + attempts + " attempt(s) of " + wait + " ms.");
        }
    }
}
