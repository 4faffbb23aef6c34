/*
 * PDU container carrying the TrapVersion1PDU tag; coding is inherited.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnTrapVersion1PDU : SnmpAsnPDUBase
	{
		public SnmpAsnTrapVersion1PDU() : base()
		{
			_tag = SnmpAsnType.TrapVersion1PDU;
		}
	}
}
