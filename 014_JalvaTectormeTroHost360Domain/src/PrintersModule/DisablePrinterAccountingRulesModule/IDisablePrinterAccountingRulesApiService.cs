/*
 * Contract that returns the whole list of disable-accounting rules for a caller-supplied identity
 * token.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule
{
    public interface IDisablePrinterAccountingRulesApiService
    {
        List<DisablePrinterAccountingRule> GetDisablePrinterAccountingRules(String identityToken);
    }
}
