/*
 * Bit flags for rule kinds; DriverOrPort | ManufacturerOrModel combines to 3.
 */
using System;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule
{
    [Flags]
    public enum DisablePrinterAccountingRuleTypes
    {
        DriverOrPort = 1,
        ManufacturerOrModel = 2
    }
}
