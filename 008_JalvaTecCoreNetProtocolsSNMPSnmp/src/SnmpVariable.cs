using System;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec {
    /// <summary>
    /// One variable binding: an OID and its typed value.
    /// </summary>
    public class SnmpVariable {
        /// <summary>
        /// OID em texto, sem ponto inicial ("1.3.6.1.2.1.1.1.0")
        /// </summary>
        private string _objectIdentifier;
        /// <summary>
        /// Valor: string para OctetString, Opaque, IpAddress e ObjectIdentifier; int para Integer;
        /// uint para Counter32, Gauge32, TimeTicks e Unsigned32; ulong para Counter64; null para
        /// Null e para as excecoes noSuchObject, noSuchInstance e endOfMibView
        /// </summary>
        private object _value;
        /// <summary>
        /// Tipo SNMP do valor
        /// </summary>
        private SnmpVariableType _type;

        /// <summary>
        /// Binding with a NULL value, as a GET, GETNEXT or GETBULK request carries it.
        /// </summary>
        public SnmpVariable(string oid) {
            _objectIdentifier = oid;
            _type = SnmpVariableType.Null;
        }

        /// <summary>
        /// Binding with a value of the given type, as a SET request carries it.
        /// </summary>
        public SnmpVariable(string oid, object value, SnmpVariableType type) {
            _objectIdentifier = oid;
            _value = value;
            _type = type;
        }

        public string ObjectIdentifier {
            get { return _objectIdentifier; }
            set { _objectIdentifier = value; }
        }

        public object Value {
            get { return _value; }
            set { _value = value; }
        }

        public SnmpVariableType Type {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The value's content octets as they go on the wire (no tag or length): the raw octets of
        /// an OctetString, the big-endian bytes of a number.
        /// </summary>
        public byte[] ValueByte {
            get {
                byte[] tlv = EncodeValue().Encode();
                ByteBuffer buffer = new ByteBuffer(tlv, false);
                AsnType.Decode(buffer);
                uint length = AsnLength.Decode(buffer);
                return buffer.Cut(0, (int)length);
            }
        }

        /// <summary>
        /// ASN.1 object for the value, chosen by Type.
        /// </summary>
        internal AsnObjectBase EncodeValue() {
            switch (_type) {
                case SnmpVariableType.Integer:
                    return new AsnInteger(Convert.ToInt32(_value));
                case SnmpVariableType.OctetString:
                    if (_value is byte[])
                        return new AsnOctetString((byte[])_value);
                    return new AsnOctetString(_value == null ? "" : _value.ToString());
                case SnmpVariableType.ObjectIdentifier:
                    return new AsnObjectIdentifier(_value.ToString());
                case SnmpVariableType.IpAddress:
                    return new SnmpAsnIPAddress(_value.ToString());
                case SnmpVariableType.Counter32:
                    return new SnmpAsnCounter32(Convert.ToUInt32(_value));
                case SnmpVariableType.Gauge32:
                    return new SnmpAsnGauge32(Convert.ToUInt32(_value));
                case SnmpVariableType.TimeTicks:
                    return new SnmpAsnTimerTicks(Convert.ToUInt32(_value));
                case SnmpVariableType.Unsigned32:
                    return new SnmpAsnUnsignedInteger(Convert.ToUInt32(_value));
                case SnmpVariableType.Counter64:
                    return new SnmpAsnCounter64(Convert.ToUInt64(_value));
                case SnmpVariableType.Opaque:
                    return new SnmpAsnOpaque(_value == null ? "" : _value.ToString());
                case SnmpVariableType.Nsap:
                    return new SnmpAsnNSAP(_value == null ? "" : _value.ToString());
                case SnmpVariableType.NoSuchObjectException:
                    return new SnmpAsnNoSuchObject();
                case SnmpVariableType.NoSuchInstanceException:
                    return new SnmpAsnNoSuchInstance();
                case SnmpVariableType.EndOfMibViewException:
                    return new SnmpAsnEndOfMibView();
                default:
                    return new AsnNull();
            }
        }

        /// <summary>
        /// Variable for a decoded binding.
        /// </summary>
        internal static SnmpVariable Decode(string oid, AsnObjectBase value) {
            // Derived classes are tested before SnmpAsnUnsignedInteger, their base.
            if (value is AsnInteger)
                return new SnmpVariable(oid, ((AsnInteger)value).Value, SnmpVariableType.Integer);
            if (value is AsnOctetString)
                return new SnmpVariable(oid, ((AsnOctetString)value).Value, SnmpVariableType.OctetString);
            if (value is AsnObjectIdentifier)
                return new SnmpVariable(oid, ((AsnObjectIdentifier)value).Value, SnmpVariableType.ObjectIdentifier);
            if (value is SnmpAsnIPAddress)
                return new SnmpVariable(oid, ((SnmpAsnIPAddress)value).Value, SnmpVariableType.IpAddress);
            if (value is SnmpAsnCounter32)
                return new SnmpVariable(oid, ((SnmpAsnCounter32)value).Value, SnmpVariableType.Counter32);
            if (value is SnmpAsnGauge32)
                return new SnmpVariable(oid, ((SnmpAsnGauge32)value).Value, SnmpVariableType.Gauge32);
            if (value is SnmpAsnTimerTicks)
                return new SnmpVariable(oid, ((SnmpAsnTimerTicks)value).Value, SnmpVariableType.TimeTicks);
            if (value is SnmpAsnUnsignedInteger)
                return new SnmpVariable(oid, ((SnmpAsnUnsignedInteger)value).Value, SnmpVariableType.Unsigned32);
            if (value is SnmpAsnCounter64)
                return new SnmpVariable(oid, ((SnmpAsnCounter64)value).Value, SnmpVariableType.Counter64);
            if (value is SnmpAsnOpaque)
                return new SnmpVariable(oid, ((SnmpAsnOpaque)value).Value, SnmpVariableType.Opaque);
            if (value is SnmpAsnNSAP)
                return new SnmpVariable(oid, ((SnmpAsnNSAP)value).Value, SnmpVariableType.Nsap);
            if (value is SnmpAsnNoSuchObject)
                return new SnmpVariable(oid, null, SnmpVariableType.NoSuchObjectException);
            if (value is SnmpAsnNoSuchInstance)
                return new SnmpVariable(oid, null, SnmpVariableType.NoSuchInstanceException);
            if (value is SnmpAsnEndOfMibView)
                return new SnmpVariable(oid, null, SnmpVariableType.EndOfMibViewException);
            return new SnmpVariable(oid);
        }
    }
}
