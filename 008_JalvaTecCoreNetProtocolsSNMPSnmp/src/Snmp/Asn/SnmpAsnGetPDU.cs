/*
 * Sets the GetPDU tag; children are coded by SnmpAsnPDUBase.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnGetPDU : SnmpAsnPDUBase
	{
      public SnmpAsnGetPDU() : base()
      {
        _tag = SnmpAsnType.GetPDU;
      }
	}
}
