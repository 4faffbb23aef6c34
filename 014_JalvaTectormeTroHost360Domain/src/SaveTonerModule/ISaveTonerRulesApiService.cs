/*
 * Fetches toner-saving rules in full, and fetches their printer and manufacturer-filter members as
 * change reports since a last sync date, given a page size and an identity token.
 */
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule
{
    public interface ISaveTonerRulesApiService
    {
        List<SaveTonerRule> GetRules(String identityToken);
        ServerChangesReport<SaveTonerRulePrinterMember, int> GetPrinterRuleMembers(DateTime lastSyncDate, int syncPageSize, String identityToken);
        ServerChangesReport<SaveTonerRuleManufacturerFilterMember, int> GetManufacturerFilterRuleMembers(DateTime lastSyncDate, int syncPageSize, String identityToken);
    }
}
