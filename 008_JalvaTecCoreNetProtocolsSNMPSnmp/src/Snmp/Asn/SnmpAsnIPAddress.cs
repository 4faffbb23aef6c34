/*
 * Holds an IPv4 address as a dotted string and converts it to and from four content bytes under
 * the IPAddress tag.
 */
using System;

using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnIPAddress : AsnObjectBase
	{
      private string _ipaddress;

      //===== Constructors =====
      public SnmpAsnIPAddress() : base()
      {
          _ipaddress = "";
      }

      public SnmpAsnIPAddress(string ipaddress)
      {
          _ipaddress = "";
          _ipaddress = ipaddress;
      }

      // ===== Member Functions =====
      public override void Decode(ByteBuffer buffer)
      {
          if (AsnType.Decode(buffer, false) != SnmpAsnType.IPAddress)
          {
              throw new AsnException("The Asn.1 type is not an SNMP IPAddress type.");
          }

          AsnType.Decode(buffer);
          // The length is read but not used: exactly four bytes are always taken, each printed in
          // decimal, so 0A 00 00 01 becomes 10.0.0.1.
          AsnLength.Decode(buffer);

          string ip = "";
          for (int i = 1; i <= 4; i++)
          {
              ip += buffer.Cut(0, 1)[0].ToString();

              if (i != 4)
              {
                  ip += ".";
              }
          }
          _ipaddress = ip;
      }

      public override byte[] Encode()
      {
          ByteBuffer buffer = new ByteBuffer();
          // Encoding needs exactly four dot-separated parts, each parsed by byte.Parse into 0 to
          // 255, so the empty default value has one part and throws. Any parse failure is rethrown
          // as AsnException, and the output is the tag, 04, then the four bytes.
          string[] split = _ipaddress.Split('.');

          if (split.Length == 4)
          {
              //TAG
              buffer.Write(SnmpAsnType.IPAddress);

              //LENGTH
              buffer.Write(AsnLength.Encode(4));

              //VALUE
              try
              {
                  foreach (string part in split)
                  {
                      buffer.Write(byte.Parse(part));
                  }
                  return buffer.Cut(0, buffer.Length);
              }
              catch
              {
                  throw new AsnException("Invalid IP Address format");
              }
          }
          else
              throw new AsnException("Invalid IP Address format");
      }

       public string Value                
       {
           get
           {
              return _ipaddress;
           }
       }
	}
}
