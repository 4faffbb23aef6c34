/*
 * Checks that, with no retries, every SnmpManager request kind throws SocketException when the UDP
 * port is bound but never answers.
 */
using System.Net;
using System.Net.Sockets;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;
using Xunit;

namespace Snmp.Tests
{
    public class SnmpManagerMendTests
    {
        private const string Loopback = "127.0.0.1";

        [Fact]
        public void Requests_WithZeroRetries_ToAPortNobodyAnswers_GiveTheNetworkError()
        {
            // The socket is bound but never read, so the port stays occupied and requests get no
            // answer for as long as the using block lasts.
            using (Socket silent = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                silent.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                // Timeout 300 and retries 0, so each call gives up after a single unanswered
                // attempt.
                Agent agent = new Agent(Loopback, "public", 300, 0, ((IPEndPoint)silent.LocalEndPoint).Port);
                string oid = "1.3.6.1.2.1.1.1";

                Assert.Throws<SocketException>(() => SnmpManager.GetResponse(oid + ".0", agent));
                Assert.Throws<SocketException>(() => SnmpManager.GetNextResponse(ref oid, agent));
                Assert.Throws<SocketException>(() => SnmpManager.GetBulkResponse(new[] { oid }, 3, 0, agent));
                Assert.Throws<SocketException>(() => SnmpManager.GetResponseArray(new[] { oid + ".0" }, agent));
                Assert.Throws<SocketException>(() => SnmpManager.SetResponse(oid + ".6.0", "Sala 2", SnmpVariableType.OctetString, agent));
            }
        }
    }
}
