using System;
using System.Text;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3
{
    /// <summary>
    /// OCTET STRING value (also user names, passwords, engine ids and context names). Text maps
    /// one character to one octet (ISO-8859-1), as in the version 1 encoder.
    /// </summary>
    public sealed class OctetString : ISnmpData
    {
        private readonly byte[] _raw;

        public OctetString(string text)
        {
            _raw = AsnOctetString.TextEncoding.GetBytes(text ?? "");
        }

        public OctetString(byte[] raw)
        {
            _raw = raw ?? new byte[0];
        }

        public SnmpType TypeCode
        {
            get { return SnmpType.OctetString; }
        }

        public byte[] GetRaw()
        {
            return _raw;
        }

        public byte[] ToBytes()
        {
            return (byte[])_raw.Clone();
        }

        /// <summary>
        /// The text, or, when the octets hold control codes (binary data such as a MAC address),
        /// the octets in hex separated by spaces ("00 1A 2B 3C 4D 5E"). Trailing zero octets that
        /// end a text do not count as binary.
        /// </summary>
        public override string ToString()
        {
            int end = _raw.Length;
            while (end > 0 && _raw[end - 1] == 0)
            {
                end--;
            }

            for (int i = 0; i < end; i++)
            {
                byte octet = _raw[i];
                bool control = (octet < 0x20 && octet != 0x09 && octet != 0x0A && octet != 0x0D) || (octet >= 0x7F && octet <= 0x9F);
                if (control)
                {
                    return BitConverter.ToString(_raw).Replace('-', ' ');
                }
            }

            return AsnOctetString.TextEncoding.GetString(_raw);
        }
    }
}
