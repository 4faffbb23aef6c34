/*
 * Encodes and decodes a signed 32-bit ASN.1 integer as tag, length and big-endian two's-complement
 * bytes.
 */
using System;
using System.Text;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    public class AsnInteger : AsnObjectBase
    {
        #region Fields

        private int _integer;

        #endregion

        #region Properties

        public int Value
        {
            get { return _integer; }
        }

        #endregion

        #region Constructors

        public AsnInteger() : base()
        {
        }

        public AsnInteger(int integer)
        {
            _integer = integer;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Sign-extends the first content byte and ORs in each following one; for bytes FF 38 this
        /// gives -1, then -256 | 0x38 = -200. A zero length leaves the previous value in place.
        /// </summary>
        public override void Decode(ByteBuffer buffer)
        {
            if (AsnType.Decode(buffer, false) != AsnType.Integer)
            {
                throw new AsnException("Not an ASN.1 Integer type");
            }

            AsnType.Decode(buffer);
            long length = AsnLength.Decode(buffer);

            if (length > buffer.Length)
            {
                throw new AsnException("The ASN.1 length exceeds the available data.");
            }

            if (length > 0)
            {
                int int_integer = (sbyte)buffer.Cut(0, 1)[0];

                while (--length > 0)
                {
                    int_integer <<= 8;
                    int_integer |= (int)buffer.Cut(0, 1)[0];
                }

                _integer = int_integer;
            }
        }



        /// <summary>
        /// Emits bytes from low to high, then the length and tag, and reverses the lot. uintTest
        /// adds a byte while the magnitude still reaches bit 7 of the last byte written, so 128
        /// gives 02 00 80 after the tag and 300 gives 02 01 2C.
        /// </summary>
        public override byte[] Encode()
        {
            byte[] buffer = null;
            ByteBuffer tempbuffer = new ByteBuffer();

            int remaining = _integer;
            byte length = 1;

            uint uintTest = (uint)((remaining < 0 ? -remaining : remaining) >> 7); 

            tempbuffer.Write((byte)(remaining & 0xFF));
            while ((uintTest) != 0)
            {
                remaining >>= 8;
                tempbuffer.Write((byte)(remaining & 0xFF));
                length++;
                uintTest >>= 8;
            }          

            tempbuffer.Write(length);
            tempbuffer.Write(AsnType.Integer);

            buffer = tempbuffer.Cut(0, tempbuffer.Length);
            Array.Reverse(buffer);

            return buffer;
        }

        #endregion
    }
}
