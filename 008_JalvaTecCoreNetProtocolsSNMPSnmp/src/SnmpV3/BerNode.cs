using System;
using System.Collections.Generic;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3
{
    /// <summary>
    /// One tag-length-value read in place from a received message, with the position of its
    /// contents, so that the authentication parameters can be found and checked in the bytes as
    /// received. Also writes tag-length-values for the encoder.
    /// </summary>
    internal sealed class BerNode
    {
        private readonly byte[] _data;

        private BerNode(byte[] data, byte tag, int contentOffset, int length)
        {
            _data = data;
            Tag = tag;
            ContentOffset = contentOffset;
            Length = length;
        }

        public byte Tag { get; private set; }

        /// <summary>
        /// Index of the first content octet in the message.
        /// </summary>
        public int ContentOffset { get; private set; }

        public int Length { get; private set; }

        /// <summary>
        /// Reads the tag-length-value that starts at offset; it must end by limit.
        /// </summary>
        public static BerNode Read(byte[] data, int offset, int limit)
        {
            if (offset + 2 > limit)
            {
                throw new SnmpException("SNMP message incomplete.");
            }

            byte tag = data[offset];
            int position = offset + 1;
            int length = data[position++];
            if ((length & 0x80) != 0)
            {
                int octets = length & 0x7F;
                if (octets == 0 || octets > 4 || position + octets > limit)
                {
                    throw new SnmpException("Unexpected SNMP format.");
                }
                length = 0;
                for (int i = 0; i < octets; i++)
                {
                    length = (length << 8) | data[position++];
                }
            }

            if (length < 0 || position + length > limit)
            {
                throw new SnmpException("SNMP message incomplete.");
            }
            return new BerNode(data, tag, position, length);
        }

        /// <summary>
        /// Reads the first tag-length-value of a byte array; octets after it (cipher padding) are
        /// ignored.
        /// </summary>
        public static BerNode Read(byte[] data)
        {
            return Read(data, 0, data.Length);
        }

        /// <summary>
        /// The values inside a constructed value, in order.
        /// </summary>
        public List<BerNode> Children()
        {
            List<BerNode> children = new List<BerNode>();
            int position = ContentOffset;
            int end = ContentOffset + Length;
            while (position < end)
            {
                BerNode child = Read(_data, position, end);
                children.Add(child);
                position = child.ContentOffset + child.Length;
            }
            return children;
        }

        /// <summary>
        /// The values inside, checked to be at least count.
        /// </summary>
        public List<BerNode> Children(byte expectedTag, int count)
        {
            Expect(expectedTag);
            List<BerNode> children = Children();
            if (children.Count < count)
            {
                throw new SnmpException("SNMP message incomplete.");
            }
            return children;
        }

        public void Expect(byte tag)
        {
            if (Tag != tag)
            {
                throw new SnmpException("Unexpected SNMP format.");
            }
        }

        public byte[] Contents()
        {
            byte[] contents = new byte[Length];
            Array.Copy(_data, ContentOffset, contents, 0, Length);
            return contents;
        }

        public int ToInt32()
        {
            Expect(AsnType.Integer);
            return ((Integer32)ScalarData.Create(Tag, Contents())).ToInt32();
        }

        public OctetString ToOctetString()
        {
            Expect(AsnType.OctetString);
            return new OctetString(Contents());
        }

        /// <summary>
        /// Tag, length and contents.
        /// </summary>
        public static byte[] Tlv(byte tag, params byte[][] parts)
        {
            ByteBuffer contents = new ByteBuffer();
            foreach (byte[] part in parts)
            {
                contents.Write(part);
            }

            ByteBuffer buffer = new ByteBuffer();
            buffer.Write(tag);
            buffer.Write(AsnLength.Encode((uint)contents.Length));
            buffer.Write(contents.Cut(0, contents.Length));
            return buffer.Cut(0, buffer.Length);
        }

        public static byte[] Integer(int value)
        {
            return new AsnInteger(value).Encode();
        }
    }
}
