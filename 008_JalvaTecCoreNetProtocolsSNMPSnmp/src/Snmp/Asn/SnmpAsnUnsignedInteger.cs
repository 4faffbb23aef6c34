/*
 * Codes a 32-bit unsigned SNMP value as tag, length and big-endian bytes; _tag is protected so
 * subclasses can reuse the coding under their own tags.
 */
using System;

using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnUnsignedInteger : AsnObjectBase
	{
      //===== Fields =====
      protected byte _tag;
      private UInt32 _unsignedinteger;
      
      //===== Constructors =====
      public SnmpAsnUnsignedInteger() : base()
      {
        _tag = SnmpAsnType.UnsignedInteger;
      }

      public SnmpAsnUnsignedInteger(uint usignedinteger) : base()
      {
        _tag = SnmpAsnType.UnsignedInteger;
        _unsignedinteger = usignedinteger;
      }

      // ===== Member Functions =====
      public override void Decode(ByteBuffer buffer)
      {
          // A tag mismatch raises System.Exception here rather than AsnException.
          if (AsnType.Decode(buffer, false) != _tag)
          {
              throw new Exception("The ASN.1 Type Tag does not match the tag for type " + this.GetType().ToString() + "(" + _tag.ToString("X") + ")");
          }

          AsnType.Decode(buffer);
          uint length = AsnLength.Decode(buffer);
          uint value = 0;

          if (length > buffer.Length)
          {
              throw new AsnException("The ASN.1 length exceeds the available data.");
          }

          // Bytes are shifted in big-endian order, so a leading zero byte in five-byte content is
          // shifted out of the uint; zero length gives 0.
          if (length != 0)
          {
              value = (uint)buffer.Cut(0, 1)[0];

              while (--length != 0)
              {
                  value <<= 8;
                  value |= (uint)buffer.Cut(0, 1)[0];
              }
          }
          _unsignedinteger = value;
      }

      public override byte[] Encode()
      {
          byte[] buffer = null;
          ByteBuffer tempbuffer = new ByteBuffer();
          uint remaining = _unsignedinteger;
          byte length = 1;

          tempbuffer.Write((byte)(remaining & 0xFF));

          // Shifting 7 tests whether anything remains from bit 7 of the byte just written upward,
          // then the extra 1 completes the byte step. So 200 gets an extra 00 and encodes as 02 00
          // C8 after the tag, while 300 gives 02 01 2C.
          while ((remaining = remaining >> 7) != 0)
          {
              remaining >>= 1;
              tempbuffer.Write((byte)(remaining & 0xFF));
              length++;
          }

          tempbuffer.Write(length);
          tempbuffer.Write(_tag);

          buffer = tempbuffer.Cut(0, tempbuffer.Length);
          Array.Reverse(buffer);

          return buffer;
      }

      public uint Value
      {
          get
          {
              return _unsignedinteger;
          }
      }
	}
}
