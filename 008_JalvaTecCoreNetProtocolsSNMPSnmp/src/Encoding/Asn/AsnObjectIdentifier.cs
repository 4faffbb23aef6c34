using System;
using System.Collections.Generic;
using System.Text;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    /// <summary>
    /// ASN.1 OBJECT IDENTIFIER, kept as dotted text ("1.3.6.1.2.1.1.1.0"). The first two arcs
    /// share one sub-identifier (40 * first + second); every sub-identifier is written in base
    /// 128, high bit set on all octets but the last.
    /// </summary>
    public class AsnObjectIdentifier : AsnObjectBase
    {
        #region Fields

        private string _oid;

        #endregion

        #region Properties

        public string Value
        {
            get { return _oid; }
        }

        #endregion

        #region Constructors

        public AsnObjectIdentifier() : base()
        {
            _oid = "";
        }

        public AsnObjectIdentifier(string oid) : base()
        {
            _oid = oid;
        }

        #endregion

        #region Methods

        public override void Decode(ByteBuffer buffer)
        {
            if (AsnType.Decode(buffer, false) != AsnType.ObjectIdentifier)
            {
                throw new AsnException("Not an ASN.1 ObjectIdentifier type");
            }

            AsnType.Decode(buffer);
            // DecodeLength has already checked the length against the bytes left, so the Cut takes
            // exactly this value's contents and leaves the rest of the buffer for what follows.
            _oid = ToDotted(buffer.Cut(0, (int)DecodeLength(buffer)));
        }

        public override byte[] Encode()
        {
            return EncodeTlv(AsnType.ObjectIdentifier, ToContents(_oid));
        }

        /// <summary>
        /// Dotted text of the sub-identifiers in the contents octets.
        /// </summary>
        internal static string ToDotted(byte[] contents)
        {
            StringBuilder text = new StringBuilder();
            ulong sub = 0;
            bool first = true;

            foreach (byte octet in contents)
            {
                // Each octet adds its low seven bits below the ones collected so far; a set high
                // bit means more octets follow for the same sub-identifier. A final octet with its
                // high bit set leaves an unfinished value that is never appended, and empty
                // contents give "".
                sub = (sub << 7) | (uint)(octet & 0x7F);
                if ((octet & 0x80) != 0)
                {
                    continue;
                }

                if (first)
                {
                    // The first sub-identifier is split back into two arcs: 43 is below 80, so
                    // head is 1 and the text starts "1.3"; 180 gives head 2 and "2.100".
                    ulong head = sub < 40 ? 0UL : (sub < 80 ? 1UL : 2UL);
                    text.Append(head).Append('.').Append(sub - head * 40);
                    first = false;
                }
                else
                {
                    text.Append('.').Append(sub);
                }
                sub = 0;
            }

            return text.ToString();
        }

        /// <summary>
        /// Contents octets for dotted text; a leading dot is ignored.
        /// </summary>
        internal static byte[] ToContents(string oid)
        {
            // " .1.3.6 " becomes "1.3.6". Empty text splits to one part and fails the check below,
            // and so does a single arc such as "1".
            string[] parts = (oid ?? "").Trim().TrimStart('.').Split('.');
            if (parts.Length < 2)
            {
                throw new AsnException("Invalid object identifier: " + oid);
            }

            List<ulong> subs = new List<ulong>();
            try
            {
                subs.Add(ulong.Parse(parts[0]) * 40 + ulong.Parse(parts[1]));
                for (int i = 2; i < parts.Length; i++)
                {
                    subs.Add(ulong.Parse(parts[i]));
                }
            }
            catch (FormatException)
            {
                throw new AsnException("Invalid object identifier: " + oid);
            }
            catch (OverflowException)
            {
                throw new AsnException("Invalid object identifier: " + oid);
            }

            ByteBuffer buffer = new ByteBuffer();
            foreach (ulong sub in subs)
            {
                // Ten seven-bit groups are enough for any 64-bit value, since 10 * 7 = 70 bits.
                byte[] base128 = new byte[10];
                int n = 0;
                ulong rest = sub;
                // The do-while writes at least one group, so a sub-identifier of 0 still produces
                // one octet, 00.
                do
                {
                    base128[n++] = (byte)(rest & 0x7F);
                    rest >>= 7;
                } while (rest != 0);

                // The groups were collected lowest first, so they are written in reverse. Every
                // octet but the last gets 0x80: for example 840 = 6 * 128 + 72 becomes 86 48.
                for (int i = n - 1; i >= 0; i--)
                {
                    buffer.Write((byte)(base128[i] | (i > 0 ? 0x80 : 0)));
                }
            }
            return buffer.Cut(0, buffer.Length);
        }

        #endregion
    }
}
