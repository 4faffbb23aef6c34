using System.Globalization;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3
{
    /// <summary>
    /// INTEGER value; also the type of the numeric header and PDU fields (engine boots and time,
    /// request id, error status and index).
    /// </summary>
    public sealed class Integer32 : ISnmpData
    {
        private readonly int _value;

        public Integer32(int value)
        {
            _value = value;
        }

        public SnmpType TypeCode
        {
            get { return SnmpType.Integer; }
        }

        public int ToInt32()
        {
            return _value;
        }

        public byte[] ToBytes()
        {
            byte[] tlv = new AsnInteger(_value).Encode();
            byte[] contents = new byte[tlv.Length - 2];
            System.Array.Copy(tlv, 2, contents, 0, contents.Length);
            return contents;
        }

        public override string ToString()
        {
            return _value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
