/*
 * PDU container tagged ResponsePDU; decoding and encoding are inherited.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnResponsePDU : SnmpAsnPDUBase
	{
      public SnmpAsnResponsePDU() : base()
      {
        _tag = SnmpAsnType.ResponsePDU;
      }
	}
}
