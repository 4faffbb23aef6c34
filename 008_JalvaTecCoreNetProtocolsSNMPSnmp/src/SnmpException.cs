/*
 * Exception type used for SNMP format, address and request id errors.
 */
using System;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    public class SnmpException : ApplicationException {
        public SnmpException(string message) : base(message) { }
    }
}
