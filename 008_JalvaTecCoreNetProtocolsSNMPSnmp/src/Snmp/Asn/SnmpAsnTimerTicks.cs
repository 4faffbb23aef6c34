/*
 * An SnmpAsnUnsignedInteger carrying the TimerTicks tag; both constructors overwrite the default
 * tag the base sets.
 */
using System;

namespace JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.Snmp.Asn
{
	class SnmpAsnTimerTicks : SnmpAsnUnsignedInteger
	{
      public SnmpAsnTimerTicks() : base()
      {
        _tag = SnmpAsnType.TimerTicks;
      }

      public SnmpAsnTimerTicks(UInt32 timerticks) : base(timerticks)
      {
        _tag = SnmpAsnType.TimerTicks;
      }
	}
}
