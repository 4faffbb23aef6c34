/*
 * PDU container with the InformPDU tag; all coding is inherited.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnInformPDU : SnmpAsnPDUBase
	{
      public SnmpAsnInformPDU() : base()
      {
        _tag = SnmpAsnType.InformPDU;
      }
	}
}
