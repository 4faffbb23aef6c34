/*
 * Runs SnmpManager and the v3 messaging classes against the SnmpAgent fixture, which xUnit starts
 * once for the class and disposes afterward. The community-based tests cover GET, GETNEXT, GETBULK
 * and SET. The v3 tests first discover the agent, then send an authenticated, encrypted GET with
 * each configured user, plus one with a wrong password. The last test checks the exception type
 * and the elapsed time when no one answers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security;
using Xunit;

namespace Snmp.Tests
{
    public class SnmpManagerTests : IClassFixture<SnmpAgent>
    {
        private const string Loopback = "127.0.0.1";
        private readonly SnmpAgent _agent;

        public SnmpManagerTests(SnmpAgent agent)
        {
            _agent = agent;
        }

        private Agent Community(string community)
        {
            // Retries 2 and timeout 2000, the same values the explicit overloads below pass.
            return new Agent(Loopback, community, 2000, 2, _agent.Port);
        }

        [Fact]
        public void Get_ReadsTextCounterAndRawBytes()
        {
            Assert.Equal(SnmpAgent.SysDescr, SnmpManager.GetResponse("1.3.6.1.2.1.1.1.0", Loopback, "public", _agent.Port, 2, 2000));

            // A leading dot is accepted: ".1.3.6..." reads the page counter, and the answers come
            // back in request order.
            List<SnmpVariable> values = SnmpManager.GetResponseArray(new[] { "." + SnmpAgent.PageCounterOid, "1.3.6.1.2.1.1.5.0" }, Community("public"));
            Assert.Equal(12345u, values[0].Value);
            Assert.Equal(SnmpVariableType.Counter32, values[0].Type);
            // ValueByte gives the raw octets of sysName, compared byte for byte with its ASCII
            // encoding.
            Assert.Equal(System.Text.Encoding.ASCII.GetBytes(SnmpAgent.SysName), values[1].ValueByte);
        }

        [Fact]
        public void Get_OfAMissingObject_GivesNull()
        {
            // A v1 agent answers noSuchName and echoes the NULL binding.
            Assert.Null(SnmpManager.GetResponse("1.3.6.1.2.1.1.99.0", Community("public")));
        }

        [Fact]
        public void GetNext_ReturnsTheNextValueAndAdvancesTheOid()
        {
            string oid = "1.3.6.1.2.1.1.1";
            // oid is passed by ref and comes back as the identifier of the object that answered,
            // here the .0 instance.
            object value = SnmpManager.GetNextResponse(ref oid, Loopback, "public", _agent.Port, 2, 2000);

            Assert.Equal(SnmpAgent.SysDescr, value);
            Assert.Equal("1.3.6.1.2.1.1.1.0", oid);
        }

        [Fact]
        public void GetBulk_ReturnsMaxRepetitionsSuccessors()
        {
            // Non-repeaters 0 and max repetitions 3 give the first three objects after the system
            // subtree root: sysDescr, sysObjectID and sysUpTime.
            List<SnmpVariable> values = SnmpManager.GetBulkResponse(new[] { "1.3.6.1.2.1.1" }, 3, 0, Community("public"));

            Assert.Equal(new[] { "1.3.6.1.2.1.1.1.0", "1.3.6.1.2.1.1.2.0", "1.3.6.1.2.1.1.3.0" }, values.ConvertAll(v => v.ObjectIdentifier));
            Assert.Equal(SnmpVariableType.ObjectIdentifier, values[1].Type);
            Assert.Equal(SnmpVariableType.TimeTicks, values[2].Type);
        }

        [Fact]
        public void Set_WritesWithTheWriteCommunity()
        {
            // Written with the read-write community. The echoed value is checked, then read back
            // through the read-only community.
            object echoed = SnmpManager.SetResponse("1.3.6.1.2.1.1.6.0", "Sala 2", SnmpVariableType.OctetString, Loopback, "private", _agent.Port, 2, 2000);

            Assert.Equal("Sala 2", echoed);
            Assert.Equal("Sala 2", SnmpManager.GetResponse("1.3.6.1.2.1.1.6.0", Community("public")));
        }

        /// <summary>
        /// The v3 exchange as the printer monitor runs it: discovery, then a GET built from the
        /// discovery report with the user's authentication and privacy.
        /// </summary>
        private ISnmpMessage V3Get(string oid, string user, IAuthenticationProvider auth, Func<IAuthenticationProvider, IPrivacyProvider> privacy)
        {
            // The discovery report carries the agent's engine data that the v3 request needs; the
            // context name is then set to empty.
            ReportMessage report = Messenger.GetNextDiscovery(SnmpType.GetRequestPdu).GetResponse(2000, _agent.EndPoint, 2);
            report.Scope.ContextName = new OctetString("");
            // The privacy provider is built around the authentication provider, so both the digest
            // and the encryption use the user's keys.
            return new GetRequestMessage(VersionCode.V3, Messenger.NextMessageId, Messenger.NextRequestId, new OctetString(user),
                new List<Variable> { new Variable(new ObjectIdentifier(oid)) }, privacy(auth), Messenger.MaxMessageSize, report)
                .GetResponse(2000, _agent.EndPoint, 2);
        }

        [Fact]
        public void V3Get_WithShaAndAes()
        {
            ISnmpMessage reply = V3Get("1.3.6.1.2.1.1.5.0", "shaaes", new SHA1AuthenticationProvider(new OctetString("shaauthpass")),
                auth => new AESPrivacyProvider(new OctetString("aesprivpass"), auth));

            // Error status 0 means the agent accepted the request.
            Assert.Equal(0, reply.Pdu().ErrorStatus.ToInt32());
            Assert.Equal(SnmpAgent.SysName, reply.Pdu().Variables[0].Data.ToString());
        }

        [Fact]
        public void V3Get_WithMd5AndDes()
        {
            ISnmpMessage reply = V3Get("." + SnmpAgent.PageCounterOid, "md5des", new MD5AuthenticationProvider(new OctetString("md5authpass")),
                auth => new DESPrivacyProvider(new OctetString("desprivpass"), auth));

            Assert.Equal(SnmpType.Counter32, reply.Pdu().Variables[0].Data.TypeCode);
            Assert.Equal("12345", reply.Pdu().Variables[0].Data.ToString());
        }

        [Fact]
        public void V3Get_WithAWrongPassword_IsRefused()
        {
            SnmpException refused = Assert.Throws<SnmpException>(() => V3Get("1.3.6.1.2.1.1.5.0", "shaaes", new SHA1AuthenticationProvider(new OctetString("not-the-password")),
                auth => new AESPrivacyProvider(new OctetString("aesprivpass"), auth)));
            // The SHA password does not match, so the agent's reply is refused with a message
            // containing "wrong digest".
            Assert.Contains("wrong digest", refused.Message);
        }

        [Fact]
        public void Requests_ToAPortNobodyAnswers_TimeOut()
        {
            using (Socket silent = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                silent.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                int port = ((IPEndPoint)silent.LocalEndPoint).Port;

                Stopwatch watch = Stopwatch.StartNew();
                // The timeout is 300 ms with 2 retries, and the call throws SocketException. A
                // lower bound of 550 ms shows that more than one 300 ms wait took place.
                Assert.Throws<SocketException>(() => SnmpManager.GetResponse("1.3.6.1.2.1.1.1.0", Loopback, "public", port, 2, 300));
                Assert.InRange(watch.ElapsedMilliseconds, 550, 5000);

                watch.Restart();
                // Discovery reports the silence as TimeoutException instead; with 1 retry the same
                // 550 ms lower bound applies.
                Assert.Throws<TimeoutException>(() => Messenger.GetNextDiscovery(SnmpType.GetRequestPdu).GetResponse(300, new IPEndPoint(IPAddress.Loopback, port), 1));
                Assert.InRange(watch.ElapsedMilliseconds, 550, 5000);
            }
        }
    }
}
