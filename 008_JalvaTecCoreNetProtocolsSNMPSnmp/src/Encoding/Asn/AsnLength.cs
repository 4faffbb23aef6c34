/*
 * Reads and writes ASN.1 lengths in short form (one byte up to 127) and long form (a count byte
 * with the high bit set, then big-endian length bytes). Decode also records in a static flag
 * whether the length was indefinite, so the flag reflects the latest call from any caller.
 */
using System;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    public class AsnLength
    {
        #region Fields

        private static bool _indefinate;
        #endregion
	
        #region Properties

        public static bool Indefinate
        {
            get { return _indefinate; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// An empty buffer returns 0 without reading. Example: 82 01 2C has count 2, so the length
        /// is 0x01 shifted left 8 then ORed with 0x2C, which is 300. A count byte of 80 returns 0
        /// with Indefinate set.
        /// </summary>
        public static uint Decode(ByteBuffer buffer)
        {
            _indefinate = false;

            if (buffer.Length <= 0)
            {
                return 0;
            }

            uint length = 0;
            byte tempbyte = buffer.Cut(0, 1)[0];


            // if the first bit of tempbyte is 0 then tempbyte is the length itself
            // otherwise the remaining bits give the number of length bytes that follow
            if ((tempbyte & 0x80) == 0)
            {
                length = tempbyte;
            }
            else
            {
                tempbyte &= 0x7F;
                if (tempbyte > 0)
                {
                    length = (uint)buffer.Cut(0, 1)[0];

                    while (--tempbyte > 0)
                    {
                        length <<= 8;
                        length |= (uint)buffer.Cut(0, 1)[0];
                    }
                }
                else
                {
                    _indefinate = true;
                }
            }

            return length;
        }

        /// <summary>
        /// Writes bytes from low to high and then reverses them; 200 gives 81 C8 and 300 gives 82
        /// 01 2C, while 127 stays the single byte 7F.
        /// </summary>
        public static byte[] Encode(uint length)
        {
            ByteBuffer tempbuffer = new ByteBuffer();

            uint remaining = length;

            if (remaining > 127)
            {
                byte size = 0x80 | 1;

                tempbuffer.Write((byte)(remaining & 0xFF));
                while ((remaining = remaining >> 8) != 0)
                {
                    tempbuffer.Write((byte)(remaining & 0xFF));
                    size++;
                }

                tempbuffer.Write((byte)(size & 0xFF));
            }
            else
            {
                tempbuffer.Write((byte)(remaining & 0xFF));
            }

            byte[] buffer = tempbuffer.Cut(0, tempbuffer.Length);
            Array.Reverse(buffer);

            return buffer;
        }

        public static void Encode(uint length, System.IO.Stream stream)
        {
            byte[] buffer = Encode(length);
            if (buffer != null)
            {
                stream.Write(buffer, 0, buffer.Length);
            }
        }

        #endregion
	
    }
}
