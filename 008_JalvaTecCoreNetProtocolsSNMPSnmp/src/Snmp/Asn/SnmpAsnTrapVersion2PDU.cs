/*
 * Sets the TrapVersion2PDU tag on an SnmpAsnPDUBase container.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnTrapVersion2PDU : SnmpAsnPDUBase
	{
		public SnmpAsnTrapVersion2PDU() : base()
		{
			_tag = SnmpAsnType.TrapVersion2PDU;
		}
	}
}
