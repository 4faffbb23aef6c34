/*
 * Builds an SNMP message sequence by hand (an integer, a community string, and the PDU's encoding
 * obtained through the non-public PDUBase.Encode), then decodes it with SnmpVersion1 and checks
 * that it comes back as an InformPdu with the same request ID and variable value.
 */
using System.Reflection;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;
using Xunit;

namespace Snmp.Tests
{
    public class PDUBaseTests
    {
        [Fact]
        public void InformPdu_EncodesAndDecodesBack()
        {
            InformPdu inform = new InformPdu { RequestID = 7 };
            inform.Variables.Add(new SnmpVariable("1.3.6.1.2.1.1.5.0", "Sala 2", SnmpVariableType.OctetString));
            AsnSequence packet = new AsnSequence();
            packet.AsnObjects.Add(new AsnInteger(1));
            packet.AsnObjects.Add(new AsnOctetString("public"));
            packet.AsnObjects.Add((AsnObjectBase)typeof(PDUBase).GetMethod("Encode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(inform, null));

            SnmpVersion1 message = new SnmpVersion1();
            message.Decode(new ByteBuffer(packet.Encode(), false));

            // IsType demands exactly InformPdu, so the decoder must pick the PDU class from the
            // encoded PDU.
            InformPdu decoded = Assert.IsType<InformPdu>(message.PDU);
            Assert.Equal(7, decoded.RequestID);
            Assert.Equal("Sala 2", decoded.Variables[0].Value);
        }
    }
}
