/*
 * Thrown by the ASN.1 coders on bad data; carries only a message.
 */
using System;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn
{
    public class AsnException : ApplicationException
    {
        public AsnException(string message)
            : base(message)
        {
        }
    }
}
