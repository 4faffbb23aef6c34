/*
 * Supplies the one-byte SNMP tag values as static getters that OR a class bit (Application or
 * ContextSpecific), a form bit (Primitive or Construct) and a tag number onto the AsnType
 * constants. Value types and the exception markers are primitive, while every PDU tag is
 * constructed, since PDUs hold child elements.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Encoding.Asn;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnType : AsnType
	{
      internal static byte Counter32
      {
          get { return (byte)(AsnType.Application | AsnType.Primitive | 0x01); }
      }
      internal static byte Counter64
      {
          get { return (byte)(AsnType.Application | AsnType.Primitive | 0x06); }
      }
      /// <summary>
      /// EndOfMib, NoSuchInstance and NoSuchObject share the context-specific class with the PDU
      /// tags. For numbers 0 to 2 they differ from GetPDU, GetNextPDU and ResponsePDU by the form
      /// bit alone.
      /// </summary>
      internal static byte EndOfMib
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Primitive | 0x02); }
      }
      internal static byte Gauge32
      {
          get { return (byte)(AsnType.Application | AsnType.Primitive | 0x02); }
      }
      internal static byte GetBulkPDU
      {
          // The nine PDU numbers run 0 to 8 without repeats, so each PDU tag can map to one class
          // in a tag table.
          get { return (byte)(AsnType.ContextSpecific | AsnType.Construct | 0x05); }
      }
      internal static byte GetNextPDU
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Construct | 0x01); }
      }
      internal static byte GetPDU
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Construct | 0x00); }
      }
      internal static byte InformPDU
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Construct | 0x06); }
      }
      /// <summary>
      /// IPAddress ORs in no number, so its tag number is 0.
      /// </summary>
      internal static byte IPAddress
      {
          get { return (byte)(AsnType.Application | AsnType.Primitive); }
      }
      internal static byte NoSuchInstance
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Primitive | 0x01); }
      }
      internal static byte NoSuchObject
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Primitive | 0x00); }
      }
      internal static byte NSAP
      {
          get { return (byte)(AsnType.Application | AsnType.Primitive | 0x05); }
      }
      internal static byte Opaque
      {
          get { return (byte)(AsnType.Application | AsnType.Primitive | 0x04); }
      }
      internal static byte ReportPDU
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Construct | 0x08); }
      }
      internal static byte ResponsePDU
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Construct | 0x02); }
      }
      internal static byte SetPDU
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Construct | 0x03); }
      }
      internal static byte TimerTicks
      {
          get { return (byte)(AsnType.Application | AsnType.Primitive | 0x03); }
      }
      internal static byte TrapVersion1PDU
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Construct | 0x04); }
      }
      internal static byte TrapVersion2PDU
      {
          get { return (byte)(AsnType.ContextSpecific | AsnType.Construct | 0x07); }
      }
      /// <summary>
      /// UnsignedInteger uses number 7, while Counter32, Gauge32, TimerTicks, Opaque, NSAP and
      /// Counter64 take 1 to 6, so every application-class value tag is distinct.
      /// </summary>
      internal static byte UnsignedInteger
      {
          get { return (byte)(AsnType.Application | AsnType.Primitive | 0x07); }
      }
    }
}
