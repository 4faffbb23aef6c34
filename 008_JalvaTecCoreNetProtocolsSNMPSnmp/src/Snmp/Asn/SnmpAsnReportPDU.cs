/*
 * Gives SnmpAsnPDUBase the ReportPDU tag and nothing else.
 */
namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnReportPDU : SnmpAsnPDUBase
	{
		public SnmpAsnReportPDU() : base()
		{
			_tag = SnmpAsnType.ReportPDU;
		}

	}
}
