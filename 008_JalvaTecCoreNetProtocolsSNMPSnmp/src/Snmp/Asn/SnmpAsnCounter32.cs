/*
 * An unsigned-integer value whose tag is set to Counter32 in each constructor, after the base
 * constructor has run.
 */
using System;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnCounter32 : SnmpAsnUnsignedInteger
	{
      public SnmpAsnCounter32() : base()
      {
        _tag = SnmpAsnType.Counter32;
      }

      public SnmpAsnCounter32(UInt32 counter32) : base(counter32)
      {
        _tag = SnmpAsnType.Counter32;
      }
	}
}
