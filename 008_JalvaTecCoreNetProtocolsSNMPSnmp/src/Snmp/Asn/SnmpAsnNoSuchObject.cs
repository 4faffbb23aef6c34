/*
 * SnmpAsnExceptionBase subclass whose only change is the NoSuchObject tag.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnNoSuchObject : SnmpAsnExceptionBase
	{
      public SnmpAsnNoSuchObject() : base()
      {
        _tag = SnmpAsnType.NoSuchObject;
      }
	}
}
