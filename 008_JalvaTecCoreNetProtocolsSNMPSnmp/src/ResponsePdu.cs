using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// Classe utilitária para o gerenciamento de dados referente a PDU's utilizadas paraconversas bilaterais
    /// </summary>
    public class ResponsePdu : CommonPDUBase {

    }
}
