/*
 * Content-free SNMP exception value using the EndOfMib tag; see SnmpAsnExceptionBase.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnEndOfMibView : SnmpAsnExceptionBase
	{
      public SnmpAsnEndOfMibView() : base()
      {
        _tag = SnmpAsnType.EndOfMib;
      }
	}
}
