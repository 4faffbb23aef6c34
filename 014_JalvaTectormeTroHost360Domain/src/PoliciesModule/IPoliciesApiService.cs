/*
 * Fetches the complete policy list, and separately fetches policy member changes since a last sync
 * date in pages of a given size. Both calls take an identity token string.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;

namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    public interface IPoliciesApiService
    {
        List<Policy> GetPolicies(string identityToken);
        ServerChangesReport<PolicyMember, Int32> GetPolicyMembers(DateTime lastSyncDate, Int32 syncPageSize, string identityToken);
    }
}
