/*
 * PDU container tagged GetBulkPDU; coding comes from SnmpAsnPDUBase.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnGetBulkPDU : SnmpAsnPDUBase
	{
      public SnmpAsnGetBulkPDU() : base()
      {
        _tag = SnmpAsnType.GetBulkPDU;
      }
	}
}
