/*
 * Content-free SNMP exception value tagged NoSuchInstance; see SnmpAsnExceptionBase.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnNoSuchInstance : SnmpAsnExceptionBase
	{
      public SnmpAsnNoSuchInstance() : base()
      {
        _tag = SnmpAsnType.NoSuchInstance;
      }
	}
}
