/*
 * An SnmpAsnUnsignedInteger with the Gauge32 tag; both constructors set _tag after the base sets
 * its default.
 */
using System;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnGauge32 : SnmpAsnUnsignedInteger
	{
      public SnmpAsnGauge32() : base()
      {
        _tag = SnmpAsnType.Gauge32;
      }

      public SnmpAsnGauge32(UInt32 gauge32) : base(gauge32)
      {
        _tag = SnmpAsnType.Gauge32;
      }
	}
}
