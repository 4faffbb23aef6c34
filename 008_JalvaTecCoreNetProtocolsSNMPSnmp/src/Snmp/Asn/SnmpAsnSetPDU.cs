/*
 * SnmpAsnPDUBase subclass that only sets the SetPDU tag.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnSetPDU : SnmpAsnPDUBase
	{
      public SnmpAsnSetPDU() : base()
      {
        _tag = SnmpAsnType.SetPDU;
      }
	}
}
