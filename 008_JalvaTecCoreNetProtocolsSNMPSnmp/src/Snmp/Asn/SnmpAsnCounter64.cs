/*
 * Decodes and encodes an SNMP 64-bit counter under the Counter64 tag, splitting the value into
 * high and low 32-bit halves because the byte loops work on uint. Encoding reuses
 * SnmpAsnUnsignedInteger for the high half and then patches its tag and length bytes.
 */
using System;

using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnCounter64 : AsnObjectBase
	{
      private UInt64 _counter64;

      public SnmpAsnCounter64() : base()
      {
      }

      public SnmpAsnCounter64(UInt64 counter64) : base()
      {
          _counter64 = counter64;
      }

      public override void Decode(ByteBuffer buffer)
      {
          if (AsnType.Decode(buffer, false) != SnmpAsnType.Counter64)
          {
              throw new AsnException("The Asn.1 type is not an SNMP Counter64 type.");
          }

          AsnType.Decode(buffer);
          uint length = AsnLength.Decode(buffer);

          if (length > buffer.Length)
          {
              throw new AsnException("The Asn.1 length exceeds the available data.");
          }

          // With more than four content bytes, all but the last four go into the high half and the
          // last four into the low half; shorter content goes entirely into the low half. Example:
          // 01 00 00 00 02 gives high 1 and low 2, so 0x100000002.
          if (length != 0)
          {
              uint value_HighBits, value_LowBits;
              byte BEncodingBytes;

              value_HighBits = (uint)buffer.Cut(0, 1)[0];
              value_LowBits = 0;

              if (length > 4)
              {
                  BEncodingBytes = (byte)(length - 4);
                  length = 4;

                  while (--BEncodingBytes > 0)
                  {
                      value_HighBits <<= 8;
                      value_HighBits |= (uint)buffer.Cut(0, 1)[0];
                  }

                  value_LowBits = (uint)buffer.Cut(0, 1)[0];
              }
              else
              {
                  value_LowBits = value_HighBits;
                  value_HighBits = 0;
              }

              // Reads the rest of the low half; length is at most 4 here and counts the byte
              // already taken.
              while (--length != 0)
              {
                  value_LowBits <<= 8;
                  value_LowBits |= (uint)buffer.Cut(0, 1)[0];
              }

              UInt64 unsigned;

              unsigned = value_HighBits;
              unsigned <<= 32;
              unsigned |= value_LowBits;

              _counter64 = unsigned;
          }
          else
          {
              _counter64 = 0;
          }
      }

      public override byte[] Encode()
      {
          ByteBuffer buffer = new ByteBuffer();

          uint value_HighBits = (uint)((_counter64 & 0xFFFFFFFF00000000) >> 32);
          uint value_LowBits = (uint)_counter64 & 0xFFFFFFFF;

          // With a high half, the unsigned-integer encoding of that half is followed by the four
          // low bytes, and the length byte at index 1 is raised by 4. For 0x100000002 the result
          // is tag, 05, 01, 00, 00, 00, 02, and the length stays below 128, so it is one byte.
          if (value_HighBits != 0)
          {
              buffer.Write(new SnmpAsnUnsignedInteger(value_HighBits).Encode());
              uint mask = 0xff000000;
              byte shift = 0;

              for (int i = 1; i <= 4; i++)
              {
                  shift = (byte)((value_LowBits & mask) >> (8 * (4 - i)));
                  mask >>= 8;
                  buffer.Write(shift);
              }

              buffer[1] += 4;
          }
          else
          {
              buffer.Write(new SnmpAsnUnsignedInteger(value_LowBits).Encode());
          }

          buffer[0] = SnmpAsnType.Counter64;

          return buffer.Cut(0, buffer.Length);
      }

      public UInt64 Value                
      {
          get
          {
              return _counter64;
          }
      }
	}
}
