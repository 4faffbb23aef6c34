using System.Collections.Generic;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.Messaging
{
    /// <summary>
    /// PDU of a version 3 message. In a GETBULK request the error-status and error-index fields
    /// carry non-repeaters and max-repetitions.
    /// </summary>
    public sealed class SnmpPdu
    {
        internal SnmpPdu(SnmpType typeCode, int requestId, int errorStatus, int errorIndex, IList<Variable> variables)
        {
            TypeCode = typeCode;
            RequestId = new Integer32(requestId);
            ErrorStatus = new Integer32(errorStatus);
            ErrorIndex = new Integer32(errorIndex);
            Variables = variables ?? new List<Variable>();
        }

        public SnmpType TypeCode { get; private set; }

        public Integer32 RequestId { get; private set; }

        public Integer32 ErrorStatus { get; private set; }

        public Integer32 ErrorIndex { get; private set; }

        public IList<Variable> Variables { get; private set; }
    }
}
