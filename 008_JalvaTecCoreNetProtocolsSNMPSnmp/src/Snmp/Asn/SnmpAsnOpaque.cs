/*
 * Wraps an SNMP Opaque value as a string, coding it as an octet string whose tag byte is replaced.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnOpaque : AsnObjectBase
	{
      private string _opaque;

      //===== Constructors =====
      public SnmpAsnOpaque() : base()
      {
        _opaque = "";
      }

      public SnmpAsnOpaque(string opaque) : base()
      {
        _opaque = "";
        _opaque = opaque;
      }

      // ===== Member Functions =====
      public override void Decode(ByteBuffer buffer)
      {
        if (AsnType.Decode(buffer, false) != SnmpAsnType.Opaque)
        {
          throw new AsnException("The Asn.1 type is not an SNMP Opaque type.");
        }

        AsnOctetString os = new AsnOctetString();

        // Retags the element in the caller's buffer in place, so AsnOctetString.Decode sees its
        // own tag rather than Opaque.
        buffer[0] = AsnType.OctetString;
        os.Decode(buffer);

        _opaque = os.Value;
      }

      public override byte[] Encode()
      {
        byte[] buffer;

        buffer = new AsnOctetString(_opaque).Encode();
        // Only the tag byte differs from the octet-string encoding.
        buffer[0] = SnmpAsnType.Opaque;

        return buffer;
      }

       public string Value                
       {
           get
           {
             return _opaque;
           }
       }
	}
}
