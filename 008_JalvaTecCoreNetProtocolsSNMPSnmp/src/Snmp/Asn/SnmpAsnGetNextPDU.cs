/*
 * SnmpAsnPDUBase subclass whose only change is the GetNextPDU tag.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnGetNextPDU : SnmpAsnPDUBase
	{
      public SnmpAsnGetNextPDU() : base()
      {
        _tag = SnmpAsnType.GetNextPDU;
      }
	}
}
