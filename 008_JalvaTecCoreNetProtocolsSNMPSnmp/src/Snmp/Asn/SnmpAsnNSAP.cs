/*
 * Stores an SNMP NSAP value as a string by borrowing AsnOctetString coding and swapping the tag
 * byte.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnNSAP : AsnObjectBase
	{
      private string _nsap;

      //===== Constructors =====
      public SnmpAsnNSAP() : base()
      {
        _nsap = "";
      }

      public SnmpAsnNSAP(string nsap)
      {
        _nsap = "";
        _nsap = nsap;
      }

      // ===== Member Functions =====
      public override void Decode(ByteBuffer buffer)
      {
        if (AsnType.Decode(buffer, false) != SnmpAsnType.NSAP)
        {
          throw new AsnException("The Asn.1 type is not an SNMP NSAP type.");
        }

        AsnOctetString os = new AsnOctetString();

        // Overwrites the tag byte at the front of the caller's buffer with the OctetString tag, so
        // AsnOctetString.Decode sees its own tag; the buffer is changed in place.
        buffer[0] = AsnType.OctetString;
        os.Decode(buffer);

        _nsap = os.Value;
      }

      public override byte[] Encode()
      {
        byte[] buffer;

        buffer = new AsnOctetString(_nsap).Encode();
        // The bytes match the octet-string encoding except the first.
        buffer[0] = SnmpAsnType.NSAP;

        return buffer;
      }

       public string Value                
       {
           get
           {
             return _nsap;
           }
       }
	}
}
