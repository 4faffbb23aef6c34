/*
 * Base for SNMP exception values, which carry no content. Subclasses set _tag, Decode checks the
 * tag and skips it and the length, and Encode writes the tag with a zero length.
 */
using System;

using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	abstract class SnmpAsnExceptionBase : AsnObjectBase
	{
      protected byte _tag;

      protected SnmpAsnExceptionBase() : base()
      {
      }

      public override void Decode(ByteBuffer buffer)
      {
        if (AsnType.Decode(buffer, false) != _tag)
        {
          throw new AsnException("The ASN.1 Type Tag does not match the tag for type " + this.GetType().ToString() + "(" + _tag.ToString("X") + ")");
        }

        AsnType.Decode(buffer);
        // Drops the length byte without reading its value.
        buffer.Cut(0, 1);
      }

      public override byte[] Encode()
      {
        return new byte[] { _tag, 0 };
      }
	}
}
