/*
 * Turns a version 3 message into bytes and back. Encode builds the scoped PDU, encrypts it when
 * the priv flag is set, then assembles the whole message through Build, twice when the auth flag
 * is set: once with twelve zero bytes where the digest goes and once with the digest computed over
 * that result. Decode walks the received bytes with BerNode, whose offsets point into the original
 * array, so the digest is checked by zeroing those same octets in a copy. It then decrypts when
 * needed, parses the scoped PDU and accepts only a Report or a Response PDU.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Security;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// Writes and reads version 3 messages (RFC 3412 section 6, RFC 3414 section 2.4):
    /// SEQUENCE { msgVersion, msgGlobalData { msgID, msgMaxSize, msgFlags, msgSecurityModel },
    /// msgSecurityParameters (the USM sequence inside an OCTET STRING), msgData (the scoped PDU,
    /// or an OCTET STRING holding it encrypted) }.
    /// </summary>
    internal static class MessageCodec
    {
        /// <summary>
        /// msgSecurityModel written into every header; Decode reads the field but does not compare
        /// it with this value.
        /// </summary>
        private const int SecurityModelUsm = 3;
        /// <summary>
        /// Size of the zero placeholder that is hashed; if the provider returns a digest of another
        /// length, the message sent no longer has the same bytes as the one that was hashed.
        /// </summary>
        private const int AuthenticationParametersLength = 12;

        /// <summary>
        /// With neither flag set, the message is built once with empty authentication and privacy
        /// parameters; any privacy parameters returned by Encrypt are reused unchanged in both
        /// builds.
        /// </summary>
        internal static byte[] Encode(SnmpMessage message)
        {
            SecurityParameters parameters = message.Parameters;
            byte[] engineId = parameters.EngineId.GetRaw();
            int engineBoots = parameters.EngineBoots.ToInt32();
            int engineTime = parameters.EngineTime.ToInt32();

            // The scoped PDU is context engine id, context name, then the PDU; this whole sequence
            // is what gets encrypted.
            byte[] scopedPdu = BerNode.Tlv(AsnType.Sequence,
                Octets(message.Scope.ContextEngineId),
                Octets(message.Scope.ContextName),
                EncodePdu(message.Pdu()));

            byte[] privacyParameters = new byte[0];
            byte[] data = scopedPdu;
            // When encrypted, msgData becomes an OCTET STRING holding the cipher text instead of
            // the scoped PDU sequence, and Encrypt hands back the privacy parameters for the USM.
            if ((message.Flags & SnmpMessage.FlagPriv) != 0)
            {
                data = BerNode.Tlv(AsnType.OctetString, message.Privacy.Encrypt(scopedPdu, engineId, engineBoots, engineTime, out privacyParameters));
            }

            if ((message.Flags & SnmpMessage.FlagAuth) == 0)
            {
                return Build(message, new byte[0], privacyParameters, data);
            }

            // The digest is computed over the message with zeros in its own place, then put there.
            byte[] unsigned = Build(message, new byte[AuthenticationParametersLength], privacyParameters, data);
            byte[] digest = message.Privacy.AuthenticationProvider.ComputeHash(unsigned, engineId);
            return Build(message, digest, privacyParameters, data);
        }

        /// <summary>
        /// Encode calls this with only authenticationParameters differing between calls, so every
        /// other part must come out byte for byte the same each time.
        /// </summary>
        private static byte[] Build(SnmpMessage message, byte[] authenticationParameters, byte[] privacyParameters, byte[] data)
        {
            SecurityParameters parameters = message.Parameters;
            // The USM fields form their own sequence, which is then wrapped in an OCTET STRING as
            // msgSecurityParameters.
            byte[] usm = BerNode.Tlv(AsnType.Sequence,
                Octets(parameters.EngineId),
                BerNode.Integer(parameters.EngineBoots.ToInt32()),
                BerNode.Integer(parameters.EngineTime.ToInt32()),
                Octets(parameters.UserName),
                BerNode.Tlv(AsnType.OctetString, authenticationParameters),
                BerNode.Tlv(AsnType.OctetString, privacyParameters));

            return BerNode.Tlv(AsnType.Sequence,
                BerNode.Integer((int)message.Version),
                BerNode.Tlv(AsnType.Sequence,
                    BerNode.Integer(message.MessageId),
                    BerNode.Integer(message.MaxMessageSize),
                    BerNode.Tlv(AsnType.OctetString, new byte[] { message.Flags }),
                    BerNode.Integer(SecurityModelUsm)),
                BerNode.Tlv(AsnType.OctetString, usm),
                data);
        }

        /// <summary>
        /// Each binding is SEQUENCE { OID, value }, with the value tagged by its TypeCode byte
        /// around its ToBytes content; an empty variable list still gives an empty bindings
        /// sequence, as in a discovery.
        /// </summary>
        private static byte[] EncodePdu(SnmpPdu pdu)
        {
            List<byte[]> bindings = new List<byte[]>();
            foreach (Variable variable in pdu.Variables)
            {
                bindings.Add(BerNode.Tlv(AsnType.Sequence,
                    BerNode.Tlv(AsnType.ObjectIdentifier, variable.Id.ToBytes()),
                    BerNode.Tlv((byte)variable.Data.TypeCode, variable.Data.ToBytes())));
            }

            return BerNode.Tlv((byte)pdu.TypeCode,
                BerNode.Integer(pdu.RequestId.ToInt32()),
                BerNode.Integer(pdu.ErrorStatus.ToInt32()),
                BerNode.Integer(pdu.ErrorIndex.ToInt32()),
                BerNode.Tlv(AsnType.Sequence, bindings.ToArray()));
        }

        /// <summary>
        /// A null OctetString is written as an empty OCTET STRING instead of failing.
        /// </summary>
        private static byte[] Octets(OctetString value)
        {
            return BerNode.Tlv(AsnType.OctetString, value == null ? new byte[0] : value.GetRaw());
        }

        /// <summary>
        /// msgID of a received message, or -1 when the bytes are not a version 3 message.
        /// </summary>
        internal static int ReadMessageId(byte[] bytes)
        {
            // Only the header is parsed, so a reply whose digest or encryption is wrong still
            // yields its msgID; any SnmpException from the parse becomes -1.
            try
            {
                List<BerNode> parts = BerNode.Read(bytes).Children(AsnType.Sequence, 4);
                // parts[1] is msgGlobalData; its first element is msgID.
                return parts[1].Children(AsnType.Sequence, 4)[0].ToInt32();
            }
            catch (SnmpException)
            {
                return -1;
            }
        }

        /// <summary>
        /// Reads a received message, checking its digest and decrypting it with the given
        /// protocols when its flags say it is authenticated or encrypted.
        /// </summary>
        internal static SnmpMessage Decode(byte[] bytes, IPrivacyProvider privacy)
        {
            // Children requires at least four elements (version, header, security parameters,
            // data); any elements after them are ignored.
            List<BerNode> parts = BerNode.Read(bytes).Children(AsnType.Sequence, 4);
            int version = parts[0].ToInt32();
            if (version != (int)VersionCode.V3)
            {
                throw new SnmpException("Not an SNMPv3 message.");
            }

            List<BerNode> header = parts[1].Children(AsnType.Sequence, 4);
            int messageId = header[0].ToInt32();
            int maxMessageSize = header[1].ToInt32();
            byte[] flagOctets = header[2].ToOctetString().GetRaw();
            // An empty flags string counts as no flags, so the message is read as neither
            // authenticated nor encrypted.
            byte flags = flagOctets.Length > 0 ? flagOctets[0] : (byte)0;

            BerNode securityOctets = parts[2];
            securityOctets.Expect(AsnType.OctetString);
            // The USM sequence is read inside the OCTET STRING's contents in the same array, so
            // usm[4].ContentOffset indexes the received bytes directly for the digest check.
            List<BerNode> usm = BerNode.Read(bytes, securityOctets.ContentOffset, securityOctets.ContentOffset + securityOctets.Length).Children(AsnType.Sequence, 6);
            SecurityParameters parameters = new SecurityParameters(
                usm[0].ToOctetString(),
                new Integer32(usm[1].ToInt32()),
                new Integer32(usm[2].ToInt32()),
                usm[3].ToOctetString(),
                usm[4].ToOctetString(),
                usm[5].ToOctetString());
            byte[] engineId = parameters.EngineId.GetRaw();

            if ((flags & SnmpMessage.FlagAuth) != 0)
            {
                IAuthenticationProvider auth = privacy.AuthenticationProvider;
                // A discovery sends with DefaultAuthenticationProvider, which cannot check a
                // digest, so an authenticated report to it is refused here.
                if (auth is DefaultAuthenticationProvider)
                {
                    throw new SnmpException("The agent's message is authenticated but no authentication protocol is set.");
                }
                // Cloned so the caller's array keeps the received digest; zeroing those octets
                // rebuilds what the sender hashed, matching the zero placeholder Encode uses.
                byte[] unsigned = (byte[])bytes.Clone();
                Array.Clear(unsigned, usm[4].ContentOffset, usm[4].Length);
                byte[] expected = auth.ComputeHash(unsigned, engineId);
                if (!SameBytes(expected, usm[4].Contents()))
                {
                    throw new SnmpException("Authentication failed: the agent's message has a wrong digest.");
                }
            }

            BerNode scopedPdu = parts[3];
            if ((flags & SnmpMessage.FlagPriv) != 0)
            {
                scopedPdu.Expect(AsnType.OctetString);
                byte[] plain = privacy.Decrypt(scopedPdu.Contents(), engineId, parameters.EngineBoots.ToInt32(), parameters.EngineTime.ToInt32(), usm[5].Contents());
                // Only the first element of the plain text is read, so octets left after the
                // scoped PDU by the cipher are ignored.
                scopedPdu = BerNode.Read(plain);
            }

            List<BerNode> scopeParts = scopedPdu.Children(AsnType.Sequence, 3);
            Scope scope = new Scope(scopeParts[0].ToOctetString(), scopeParts[1].ToOctetString(), DecodePdu(scopeParts[2]));

            // Any other PDU type throws; Discovery also throws when the result is a Response
            // rather than a Report.
            switch (scope.Pdu.TypeCode)
            {
                case SnmpType.ReportPdu:
                    return new ReportMessage((VersionCode)version, messageId, maxMessageSize, flags, parameters, scope, privacy);
                case SnmpType.ResponsePdu:
                    return new ResponseMessage((VersionCode)version, messageId, maxMessageSize, flags, parameters, scope, privacy);
                default:
                    throw new SnmpException("Unexpected PDU in the agent's message: " + scopeParts[2].Tag.ToString("X2"));
            }
        }

        private static SnmpPdu DecodePdu(BerNode node)
        {
            List<BerNode> fields = node.Children();
            if (fields.Count < 4)
            {
                throw new SnmpException("SNMP message incomplete.");
            }

            List<Variable> variables = new List<Variable>();
            // Children with count 0 checks only the sequence tag, so an empty binding list is
            // accepted.
            foreach (BerNode binding in fields[3].Children(AsnType.Sequence, 0))
            {
                List<BerNode> pair = binding.Children(AsnType.Sequence, 2);
                pair[0].Expect(AsnType.ObjectIdentifier);
                // ScalarData.Create builds the value from the raw tag and contents, so the value's
                // type follows the tag the agent sent.
                variables.Add(new Variable(new ObjectIdentifier(pair[0].Contents()), ScalarData.Create(pair[1].Tag, pair[1].Contents())));
            }

            // The PDU tag is cast to SnmpType unchecked; Decode rejects types other than Report
            // and Response afterwards.
            return new SnmpPdu((SnmpType)node.Tag, fields[0].ToInt32(), fields[1].ToInt32(), fields[2].ToInt32(), variables);
        }

        /// <summary>
        /// Unequal lengths return false at once; for equal lengths every byte pair is XORed into
        /// one accumulator that is tested only after the loop, so the loop runs fully even when an
        /// early byte differs. Example: 0x5A against 0x5B leaves difference 0x01, giving false.
        /// </summary>
        private static bool SameBytes(byte[] a, byte[] b)
        {
            if (a.Length != b.Length)
            {
                return false;
            }
            int difference = 0;
            for (int i = 0; i < a.Length; i++)
            {
                difference |= a[i] ^ b[i];
            }
            return difference == 0;
        }
    }
}
