using System;
using System.Security.Cryptography;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// Classe utilitária para o gerenciamento de dados referente a PDU's utilizadas paraconversas bilaterais
    /// </summary>
    public abstract class BulkPduBase : PDUBase {
        /// <summary>
        /// Representa o valor máximo de repetições utilizado nas operações da PDU
        /// </summary>
        private int _maxrepetitions;
        /// <summary>
        /// Representa o valor de repetições não repetitivas válidas para operação da PDU
        /// </summary>
        private int _nonrepeaters;
        /// <summary>
        /// Representa o id da requisição
        /// </summary>
        private int _requestid = NewRequestId();

        /// <summary>
        /// Gera um id de requisicao aleatorio
        /// </summary>
        private static int NewRequestId() {
            // Four random bytes give a full 32-bit unsigned value, which is then reduced to a
            // positive int.
            byte[] bytes = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider()) {
                rng.GetBytes(bytes);
            }
            // The modulo maps the value to 0..999999997 and the +1 shifts it to 1..999999998, so
            // the id is never zero or negative. For example, 999999998 % 999999998 = 0, giving an
            // id of 1.
            return (int)(BitConverter.ToUInt32(bytes, 0) % 999999998u) + 1;
        }

        /// <summary>
        /// Recupera ou atribui valor ao MaxRepetition
        /// </summary>
        public int MaxRepetitions {
            // Sent as is; the agent decides how it treats zero or negative values.
            get { return _maxrepetitions; }
            set { _maxrepetitions = value; }
        }
        /// <summary>
        /// Recupera ou atribui valor ao NonRepeaters
        /// </summary>
        public int NonRepeaters {
            get { return _nonrepeaters; }
            set { _nonrepeaters = value; }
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
