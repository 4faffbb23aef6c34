using System;
using System.Globalization;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3
{
    /// <summary>
    /// Every other value type: the unsigned numbers (Counter32, Gauge32, TimeTicks, Unsigned32,
    /// Counter64), IP addresses, Opaque, NULL and the noSuchObject, noSuchInstance and
    /// endOfMibView markers. ToString gives the number, the dotted address, Opaque in hex, and ""
    /// for NULL and the markers.
    /// </summary>
    internal sealed class ScalarData : ISnmpData
    {
        private readonly SnmpType _type;
        private readonly byte[] _contents;

        internal ScalarData(SnmpType type, byte[] contents)
        {
            _type = type;
            _contents = contents ?? new byte[0];
        }

        /// <summary>
        /// The NULL value a request binding carries.
        /// </summary>
        internal static ScalarData Null()
        {
            return new ScalarData(SnmpType.Null, new byte[0]);
        }

        /// <summary>
        /// Data object for a decoded value.
        /// </summary>
        internal static ISnmpData Create(byte tag, byte[] contents)
        {
            switch ((SnmpType)tag)
            {
                case SnmpType.Integer:
                    int value = contents.Length > 0 && (contents[0] & 0x80) != 0 ? -1 : 0;
                    foreach (byte octet in contents)
                    {
                        value = (value << 8) | octet;
                    }
                    return new Integer32(value);
                case SnmpType.OctetString:
                    return new OctetString(contents);
                case SnmpType.ObjectIdentifier:
                    return new ObjectIdentifier(contents);
                default:
                    return new ScalarData((SnmpType)tag, contents);
            }
        }

        public SnmpType TypeCode
        {
            get { return _type; }
        }

        public byte[] ToBytes()
        {
            return (byte[])_contents.Clone();
        }

        public override string ToString()
        {
            switch (_type)
            {
                case SnmpType.Counter32:
                case SnmpType.Gauge32:
                case SnmpType.TimeTicks:
                case SnmpType.Unsigned32:
                case SnmpType.Counter64:
                    ulong number = 0;
                    foreach (byte octet in _contents)
                    {
                        number = (number << 8) | octet;
                    }
                    return number.ToString(CultureInfo.InvariantCulture);
                case SnmpType.Ip:
                    return string.Join(".", Array.ConvertAll(_contents, b => b.ToString(CultureInfo.InvariantCulture)));
                case SnmpType.Null:
                case SnmpType.NoSuchObjectException:
                case SnmpType.NoSuchInstanceException:
                case SnmpType.EndOfMibViewException:
                    return "";
                default:
                    return BitConverter.ToString(_contents).Replace('-', ' ');
            }
        }
    }
}
