using System;
using System.Security.Cryptography;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// Classe utilitária para o gerenciamento de dados referente a PDU's utilizadas paraconversas bilaterais
    /// </summary>
    public abstract class CommonPDUBase : PDUBase {

        /// <summary>
        /// Representa o index do erro que atingirá a PDU
        /// </summary>
        private int _errorindex;
        /// <summary>
        /// Representa o codigo de erro que atingirá a PDU
        /// </summary>
        private SnmpErrorStatus _errorstatus;
        /// <summary>
        /// Representa o id da requisição
        /// </summary>
        private int _requestid = NewRequestId();

        /// <summary>
        /// Gera um id de requisicao aleatorio
        /// </summary>
        private static int NewRequestId() {
            // Each new PDU object gets its own random id, so two requests built in a row do not
            // reuse an id.
            byte[] bytes = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider()) {
                rng.GetBytes(bytes);
            }
            // Range is 1..999999998: the modulo yields 0..999999997 and +1 keeps the id positive,
            // always within int range.
            return (int)(BitConverter.ToUInt32(bytes, 0) % 999999998u) + 1;
        }

        /// <summary>
        /// Recupera ou atribui valor ao ErrorIndex
        /// </summary>
        public int ErrorIndex {
            get { return _errorindex; }
            set { _errorindex = value; }
        }
        /// <summary>
        /// Recupera ou atribui valor ao ErrorStatus
        /// </summary>
        public SnmpErrorStatus ErrorStatus {
            // On decode, the raw integer is cast to the enum with no range check, so a value with
            // no named member is kept as a plain number.
            get { return _errorstatus; }
            set { _errorstatus = value; }
        }
        /// <summary>
        /// Recupera ou atribui valor ao RequestID
        /// </summary>
        public int RequestID {
            get { return _requestid; }
            set { _requestid = value; }
        }
    }
}
